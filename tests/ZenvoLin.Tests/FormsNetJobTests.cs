/*
 * Drives Windows Forms controls on shown forms to check list binding, selection by typed key, the
 * control helpers and form capture. It then runs the download helpers against a local HTTP server,
 * and finally checks table sorting, random password lengths and small split pieces. Forms tests
 * show their form so that handles exist, and call Application.DoEvents so binding and messages
 * take effect before the assertions. The network test picks a free port and serves requests from a
 * background thread. It always stops the server and deletes its work folder in finally.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenvoLin.Class;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Tests
{
    public class FormsNetJobTests
    {
        // Job 10: a value/display list bound to a ComboBox and a ListBox; the prefecture list.
        [Fact]
        public void ListBinding()
        {
            using (var frm = new Form())
            {
                var cbo = new ComboBox();
                var lst = new ListBox();
                frm.Controls.Add(cbo);
                frm.Controls.Add(lst);
                // The form is shown before binding so the controls have handles when their data
                // sources are set.
                frm.Show();
                // typeof(int) fixes the value type for every entry; a string value is rejected
                // further down.
                using (var conv = new ClsCommonDataSourceConvert(typeof(int)))
                {
                    conv.Add(1, "一");
                    conv.Add(2, "二");
                    // Adding key 2 again is ignored, so the first text 二 stays, as the combo text
                    // 2:二 shows.
                    conv.Add(2, "重複");
                    conv.Add(3, "三");
                    // Removing key 3 leaves two entries, 1 and 2.
                    conv.Remove(3);
                    // With these arguments, the combo gets an extra first entry (なし), making 3
                    // items, and shows items as key:text; nothing is selected, so SelectedIndex is
                    // -1.
                    conv.SetComboBox(ref cbo, false, true, "(なし)");
                    conv.SetListBox(ref lst);
                    var ex = Assert.Throws<Exception>(() => conv.Add("4", "四"));
                    // The library wraps the error, so the message is read from InnerException; it
                    // names the rejected type.
                    Assert.Equal("値の型が一致しません。[String]", ex.InnerException.Message);
                }
                // The controls keep their items after the converter is disposed.
                Application.DoEvents();
                Assert.Equal(3, cbo.Items.Count);
                Assert.Equal(-1, cbo.SelectedIndex);
                // Index 2 holds key 2, because index 0 is the (なし) entry.
                cbo.SelectedIndex = 2;
                Assert.Equal(2, cbo.SelectedValue);
                Assert.Equal("2:二", cbo.Text);
                lst.SelectedIndex = 0;
                Assert.Equal(1, lst.SelectedValue);
                // The list box shows the text alone, without the key prefix.
                Assert.Equal("一", lst.Text);

                // SetComboPref replaces the items with the 47 prefectures, keyed by string codes.
                SClsCommonUtil.SetComboPref(ref cbo);
                Assert.Equal(47, cbo.Items.Count);
                cbo.SelectedValue = "13";
                Assert.Equal("東京都", cbo.Text);
            }
        }

        // Job 11: typing a value's key on a bound ComboBox selects that entry.
        [Fact]
        public void TypingSelectsEntry()
        {
            using (var frm = new Form())
            {
                var cbo = new ComboBox();
                frm.Controls.Add(cbo);
                frm.Show();
                // With no type argument, the values here are strings, so SelectedValue is compared
                // with "3".
                using (var conv = new ClsCommonDataSourceConvert())
                {
                    conv.Add("1", "札幌");
                    conv.Add("2", "仙台");
                    conv.Add("3", "福岡");
                    conv.SetComboBox(ref cbo);
                }
                // The input support handles typed keys for the form's list controls while it is in
                // scope.
                using (new ClsCommonListControlInputSupport(frm))
                {
                    // A typed character reaches the control as WM_CHAR, as it does from the keyboard.
                    TypeKey(cbo, '3');
                    Assert.Equal("3", cbo.SelectedValue);
                    Assert.Equal("福岡", cbo.Text);
                    // A key with no matching entry leaves the current selection unchanged.
                    TypeKey(cbo, '9');
                    Assert.Equal("3", cbo.SelectedValue);
                }
            }
        }

        private static void TypeKey(Control paramControl, char paramKey)
        {
            // lParam 1 gives a repeat count of one.
            Message msg = Message.Create(paramControl.Handle, 0x0102, (IntPtr)paramKey, (IntPtr)1);
            // The message goes straight to the control's window target, bypassing the message
            // queue; DoEvents then lets the resulting updates run before the assertions.
            paramControl.WindowTarget.OnMessage(ref msg);
            Application.DoEvents();
        }

        // Job 12: helpers over all controls of a form with nested panels.
        [Fact]
        public void ControlHelpers()
        {
            using (var frm = new Form())
            {
                var pnlOuter = new Panel { TabIndex = 0 };
                var txtName = new TextBox { TabIndex = 1, Text = "abc" };
                var chkFlag = new CheckBox { TabIndex = 0, Checked = true };
                var pnlInner = new Panel { TabIndex = 2 };
                var nudCount = new NumericUpDown { TabIndex = 1, Value = 5 };
                var lstKind = new ListBox { TabIndex = 0, SelectionMode = SelectionMode.MultiExtended };
                var txtNote = new TextBox { TabIndex = 1, Text = "note" };
                lstKind.Items.AddRange(new object[] { "a", "b" });
                pnlInner.Controls.AddRange(new Control[] { nudCount, lstKind });
                pnlOuter.Controls.AddRange(new Control[] { txtName, chkFlag, pnlInner });
                // On the form, pnlOuter has TabIndex 0 and txtNote has 1, which is why pnlOuter
                // comes first below.
                frm.Controls.AddRange(new Control[] { txtNote, pnlOuter });
                frm.Show();
                lstKind.SelectedIndex = 1;
                Application.DoEvents();

                // Level first (form children, then their children ...), TabIndex within a level;
                // the NumericUpDown's own parts are not collected.
                Assert.Equal(new Control[] { pnlOuter, txtNote, chkFlag, txtName, pnlInner, lstKind, nudCount },
                             SClsCommonUtil.GetAllControls(frm));
                // The type filter also matches subclasses: TextBoxBase picks up both TextBoxes.
                Assert.Equal(new Control[] { txtNote, txtName }, SClsCommonUtil.GetAllControls(frm, typeof(TextBoxBase)));
                Assert.Equal(new Control[] { pnlOuter, pnlInner }, SClsCommonUtil.GetAllControls(frm, typeof(Panel)));
                // With true, ControlSort gives the reverse of the level-first order: pnlInner's
                // children come first (nudCount with TabIndex 1 before lstKind with 0), then
                // pnlOuter's children by descending TabIndex (pnlInner 2, txtName 1, chkFlag 0).
                Assert.Equal(new Control[] { nudCount, lstKind, pnlInner, txtName, chkFlag },
                             SClsCommonUtil.ControlSort(new Control[] { chkFlag, lstKind, txtName, nudCount, pnlInner }, true));

                Assert.Equal("abc", SClsCommonUtil.InputControlValue(txtName));
                Assert.Equal(true, SClsCommonUtil.InputControlValue(chkFlag));
                // The value type follows the control: string for a TextBox, bool for a CheckBox,
                // decimal for a NumericUpDown, and an array of the selected items for a ListBox.
                Assert.Equal(5m, SClsCommonUtil.InputControlValue(nudCount));
                Assert.Equal(new object[] { "b" }, SClsCommonUtil.InputControlValue(lstKind));
                var ex = Assert.Throws<Exception>(() => SClsCommonUtil.InputControlValue(pnlInner));
                // A Panel holds no input value, so it is refused, and the message names the
                // control type.
                Assert.Equal("部品が未対応です。[Panel]", ex.InnerException.Message);

                // Clearing reaches controls inside nested panels: the text boxes become empty, the
                // check box is unchecked, the NumericUpDown goes to 0 and the list loses its
                // selection.
                SClsCommonUtil.InputControlClear(frm);
                Assert.Equal("", txtName.Text);
                Assert.Equal("", txtNote.Text);
                Assert.False(chkFlag.Checked);
                Assert.Equal(0m, nudCount.Value);
                Assert.Equal(-1, lstKind.SelectedIndex);

                // Disabling affects input controls only; the panels stay enabled, so enabling them
                // later is not needed.
                SClsCommonUtil.InputControlEnabled(frm, false);
                Assert.False(txtName.Enabled || chkFlag.Enabled || nudCount.Enabled || lstKind.Enabled);
                Assert.True(pnlInner.Enabled);
                // With the flag left out, the input controls are enabled again.
                SClsCommonUtil.InputControlEnabled(frm);
                Assert.True(txtName.Enabled && nudCount.Enabled);
            }
        }

        // Job 13: capture of a shown form, image to bytes and back, the halfway colour.
        [Fact]
        public void CaptureAndImages()
        {
            using (var frm = new Form { BackColor = Color.Red, Size = new Size(240, 160) })
            {
                // Capturing a form that has not been shown fails with the argument error.
                var ex = Assert.Throws<Exception>(() => SClsCommonUtil.FormCapture(frm));
                Assert.Equal("引数が不正です。", ex.InnerException.Message);
                frm.Show();
                Application.DoEvents();
                using (Bitmap bmpCapture = SClsCommonUtil.FormCapture(frm))
                {
                    // The capture covers the whole window, so its size equals frm.Size, not
                    // ClientSize.
                    Assert.Equal(frm.Size, bmpCapture.Size);
                    Point ptClient = frm.PointToScreen(new Point(frm.ClientSize.Width / 2, frm.ClientSize.Height / 2));
                    // The client centre is converted to screen coordinates and then made relative
                    // to the form's top-left corner, where the capture begins.
                    Color colCenter = bmpCapture.GetPixel(ptClient.X - frm.Left, ptClient.Y - frm.Top);
                    Assert.Equal(Color.Red.ToArgb(), colCenter.ToArgb());

                    byte[] arrBinary = SClsCommonUtil.ConvImageToBinary(bmpCapture);
                    using (Bitmap bmpBack = SClsCommonUtil.ConvBinaryToImage(arrBinary))
                    {
                        // A round trip through bytes compares equal pixel for pixel, and changing
                        // a single pixel makes BitmapEqual false.
                        Assert.True(SClsCommonUtil.BitmapEqual(bmpCapture, bmpBack));
                        bmpBack.SetPixel(0, 0, Color.Blue);
                        Assert.False(SClsCommonUtil.BitmapEqual(bmpCapture, bmpBack));
                    }
                }
            }
            // Each channel is the midpoint of the two colours: (0+200)/2 = 100, (0+101)/2 halves
            // to 50, and (0+50)/2 = 25; alpha stays 255.
            Assert.Equal(Color.FromArgb(255, 100, 50, 25),
                         SClsCommonUtil.CreateIntermediateColor(Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 200, 101, 50)));
        }

        // Job 26: page source and downloads from a small HTTP server on 127.0.0.1; ping of loopback.
        [Fact]
        public void Network()
        {
            var tcpFree = new TcpListener(IPAddress.Loopback, 0);
            tcpFree.Start();
            int intPort = ((IPEndPoint)tcpFree.LocalEndpoint).Port;
            // Port 0 lets the system choose a free port; the listener is stopped so HttpListener
            // can bind that port next.
            tcpFree.Stop();
            string strUrl = string.Format("http://127.0.0.1:{0}/", intPort);
            var listener = new HttpListener();
            listener.Prefixes.Add(strUrl);
            listener.Start();
            var thServer = new Thread(() =>
            {
                // Bounded: at most 20 requests, and Stop() at the end ends GetContext.
                for (int i = 0; i < 20; i++)
                {
                    HttpListenerContext ctx;
                    // Once the listener is stopped, GetContext throws, and the thread returns.
                    try { ctx = listener.GetContext(); } catch { return; }
                    string strName = ctx.Request.Url.AbsolutePath.TrimStart('/');
                    // Paths starting with "missing" answer 404, which the batch download below
                    // counts as a failure.
                    ctx.Response.StatusCode = strName.StartsWith("missing") ? 404 : 200;
                    // The body is UTF-8 with Japanese text and is sent without a charset header.
                    byte[] arrBody = Encoding.UTF8.GetBytes("<p>" + strName + "：日本語</p>");
                    ctx.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true };
            thServer.Start();
            string strDir = SClsCommonDirectory.GetPathWork();
            try
            {
                // The page comes back as the original UTF-8 text.
                Assert.Equal("<p>index.html：日本語</p>", SClsCommonUtil.GetHTMLSource(strUrl + "index.html"));

                // The output name keeps its folder and name; the extension becomes the download's.
                SClsCommonUtil.GetHTMLDownload(strUrl + "page.txt", strDir + "\\saved.dat");
                Assert.Equal("<p>page.txt：日本語</p>", File.ReadAllText(Path.Combine(strDir, "saved.txt")));
                // The download's extension is what follows its last dot.
                SClsCommonUtil.GetHTMLDownload(strUrl + "pkg-1.2.zip", strDir + "\\pkg.zip");
                Assert.True(File.Exists(Path.Combine(strDir, "pkg.zip")));
                // A URL whose name has no dot has no extension, so the single download fails.
                var ex = Assert.Throws<Exception>(() => SClsCommonUtil.GetHTMLDownload(strUrl + "noext", strDir + "\\x.dat"));
                Assert.Equal("ダウンロードファイル拡張子が不明。", ex.InnerException.Message);

                string strOut = Path.Combine(strDir, "out");
                Directory.CreateDirectory(strOut);
                // A failed download and a URL without a file name are skipped by default.
                Assert.Equal(2, SClsCommonUtil.GetHTMLDownload(new[] { strUrl + "a.csv", strUrl + "missing.txt", strUrl + "noext", strUrl + "b.txt" }, strOut));
                Assert.Equal(new[] { "a.csv", "b.txt" }, Directory.GetFiles(strOut).Select(Path.GetFileName).OrderBy(x => x).ToArray());
                // With these flags, the URL without a file name throws instead of being skipped.
                ex = Assert.Throws<Exception>(() => SClsCommonUtil.GetHTMLDownload(new[] { strUrl + "noext" }, strOut, true, false));
                Assert.Equal("ダウンロードファイル名が不明。", ex.InnerException.Message);

                Assert.True(SClsCommonUtil.Ping("127.0.0.1"));
            }
            finally
            {
                // Stop unblocks GetContext on the server thread; the join is bounded at 5 s before
                // the listener is closed.
                listener.Stop();
                thServer.Join(5000);
                listener.Close();
                Directory.Delete(strDir, true);
            }
        }

        // Mended slips: a second sort of one table, random password lengths, small split pieces.
        [Fact]
        public void SortPasswordAndSplit()
        {
            var dtb = new DataTable();
            dtb.Columns.Add("ID", typeof(int));
            foreach (int intId in new[] { 2, 3, 1 }) { dtb.Rows.Add(intId); }
            // The same table is sorted twice in opposite orders, and each result follows its own
            // order; the table's DefaultView still has all 3 rows afterwards.
            Assert.Equal(new[] { 3, 2, 1 }, SClsCommonUtil.DataTableSort(dtb, "ID DESC").Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
            Assert.Equal(new[] { 1, 2, 3 }, SClsCommonUtil.DataTableSort(dtb, "ID").Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
            Assert.Equal(3, dtb.DefaultView.Count);

            for (int i = 0; i < 100; i++)
            {
                // With minimum 1 and maximum 2, every one of 100 tries gives a length in that
                // range.
                int intLen = SClsCommonUtil.CreateRandomPassword(1, 2).Length;
                Assert.InRange(intLen, 1, 2);
                // This overload gives exactly the requested length.
                Assert.Equal(1, SClsCommonUtil.CreateRandomPassword(1, true).Length);
            }

            string strDir = SClsCommonDirectory.GetPathWork();
            try
            {
                string strFile = Path.Combine(strDir, "data.bin");
                // The remainder goes to the first piece; pieces smaller than the 9216-byte read
                // size, also after a piece that ends on a read boundary.
                foreach (long[] arrPiece in new[] { new long[] { 4, 2, 2, 2 }, new long[] { 9216, 9214, 9214 } })
                {
                    File.WriteAllBytes(strFile, new byte[arrPiece.Sum()]);
                    string strOut = Path.Combine(strDir, "out" + arrPiece.Length);
                    Directory.CreateDirectory(strOut);
                    // Pieces of a file of zeros: 10 bytes in 4 pieces is 2 each with remainder 2,
                    // so the first piece is 4. 27644 bytes in 3 pieces is 9214 each with remainder
                    // 2, so the first piece is 9216, exactly one read.
                    SClsCommonUtil.CreateFileJoinBatchPiece(strFile, strOut, arrPiece.Length);
                    Assert.Equal(arrPiece, Directory.GetFiles(strOut, "data.0*").OrderBy(x => x).Select(x => new FileInfo(x).Length));
                    Assert.Single(Directory.GetFiles(strOut, "*.bat"));
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}
