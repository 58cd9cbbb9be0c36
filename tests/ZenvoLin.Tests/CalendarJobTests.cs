/*
 * These tests open the day and month calendar dialogs through SClsCommonUtil and drive them with a
 * Windows Forms timer that runs on the test's own thread. The Call* methods do not return until
 * the dialog closes, so WhenShown must be registered first. Its ticks then find the visible form
 * by Name and click buttons on it. Failures inside a tick are stored in _error, and NoError
 * rethrows them once the call returns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Tests
{
    /// <summary>Drives the two calendar dialogs as a user does, from a timer on the dialog's thread.</summary>
    public class CalendarJobTests
    {
        /// <summary>
        /// Holds an exception from a Tick handler so it reaches the test instead of the dialog's
        /// message loop.
        /// </summary>
        private Exception _error;

        /// <summary>Runs the action on the dialog once it is shown; on a failure the dialog is closed.</summary>
        private void WhenShown(string formName, Action<Form> action)
        {
            var timer = new Timer { Interval = 200 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == formName && f.Visible);
                // Polls every 200 ms. Because ticks is pre-incremented, the 100th empty tick
                // (about 20 s) falls through and runs the action with a null form. Btn then
                // throws, and that failure is recorded.
                if (form == null && ++ticks < 100) return;
                // Stopping and disposing before the action runs ensures the dialog is driven once,
                // even if the action blocks.
                timer.Stop();
                timer.Dispose();
                try { action(form); }
                catch (Exception ex) { _error = ex; form?.Close(); }
            };
            timer.Start();
        }

        /// <summary>
        /// The recursive Find reaches nested containers. Single makes a missing or duplicated
        /// button name fail the test.
        /// </summary>
        private static Button Btn(Form form, string name) => (Button)form.Controls.Find(name, true).Single();

        private void NoError()
        {
            // Wraps rather than rethrows so the original stack trace stays in InnerException.
            if (_error != null) throw new Exception("driving the dialog failed", _error);
        }

        [Fact]
        public void CallCalendar_ReturnsClickedDay()
        {
            string[] grid = null;
            bool presetMarked = false;
            WhenShown("FrmCommonCalendar", f =>
            {
                // June 2024 starts on a Saturday: day 1 sits in the last column, day 2 opens row 2.
                grid = new[] { Btn(f, "btn71").Text, Btn(f, "btn12").Text, Btn(f, "btn16").Text, Btn(f, "btn73").Text };
                // The preset date 15 is the cell shown in bold.
                presetMarked = Btn(f, "btn73").Font.Bold;
                // Buttons read btn<column><row>, so day = (row−1)·7 + column − 6. For btn72 that
                // is 7 + 7 − 6 = 8.
                Btn(f, "btn72").PerformClick();
            });
            bool picked = SClsCommonUtil.CallCalendar(out DateTime date, new DateTime(2024, 6, 15), null, true, null);
            NoError();
            Assert.Equal(new[] { "01", "02", "30", "15" }, grid);
            Assert.True(presetMarked);
            Assert.True(picked);
            // The clicked day comes back with no time part.
            Assert.Equal(new DateTime(2024, 6, 8), date);
        }

        [Fact]
        public void CallCalendar_ClosedReturnsFalse()
        {
            WhenShown("FrmCommonCalendar", f => Btn(f, "btnClose").PerformClick());
            bool picked = SClsCommonUtil.CallCalendar(out DateTime date, new DateTime(2024, 6, 15), "日付", (Control)null);
            NoError();
            Assert.False(picked);
            // On close the out value is reset to DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, date);
        }

        [Fact]
        public void CallMonthCalendar_ReturnsClickedMonth()
        {
            // Outside 年度 mode, btn05 is month 5.
            WhenShown("FrmCommonMonthlyCalendar", f => Btn(f, "btn05").PerformClick());
            string month = SClsCommonUtil.CallMonthCalendar("2019/04", null, false, false, true, null);
            NoError();
            Assert.Equal("2019/05", month);

            // In 年度 mode the buttons start at April, so the fifth one is August.
            WhenShown("FrmCommonMonthlyCalendar", f => Btn(f, "btn05").PerformClick());
            month = SClsCommonUtil.CallMonthCalendar("2019/04", null, true, true, (Control)null);
            NoError();
            // The result is formatted as an era date, and year 1 is written as 01 here rather than
            // 元.
            Assert.Equal("令和01年08月", month);

            WhenShown("FrmCommonMonthlyCalendar", f => Btn(f, "btnClose").PerformClick());
            // Closing without a pick yields null.
            Assert.Null(SClsCommonUtil.CallMonthCalendar("2019/04", null, false, false, true, null));
            NoError();
        }
    }
}
