/*
 * These tests check the shared date-arithmetic and era-conversion singletons and SplitWareki. They
 * cover month-end clamping, day differences across midnight, and weekday names. They also verify
 * that each Try* method returns false with DateTime.MinValue instead of throwing. The era tests
 * convert between Japanese, alphabetic and numeric forms and back. They also pin down how a
 * failure is wrapped in an exception.
 */
using System;
using Xunit;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;
using ZenvoLin.EnumCommon;

namespace ZenvoLin.Tests
{
    public class DateJobTests
    {
        /// <summary>
        /// ConvDate wraps its failure, so the underlying message is found by walking to the deepest
        /// InnerException.
        /// </summary>
        private static string Innermost(Exception ex)
        {
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }

        [Fact]
        public void DateCalc_RunsThroughTheScript()
        {
            var calc = STClsCommonDateCalc.GetInstance();
            // Jan 31 plus one month clamps to Feb 29 in the leap year 2024.
            Assert.Equal(new DateTime(2024, 2, 29), calc.DateAdd(DateInterval.MONTH, 1, new DateTime(2024, 1, 31)));
            // Counts day boundaries, not elapsed time, so two minutes across midnight gives 1.
            Assert.Equal(1, calc.DateDiff(DateInterval.DAY, new DateTime(2024, 3, 1, 23, 59, 0), new DateTime(2024, 3, 2, 0, 1, 0)));
            // 2024/06/01 is a Saturday.
            Assert.Equal("土", calc.WeekdayName(new DateTime(2024, 6, 1), true));
            // Without the flag the full weekday name is returned.
            Assert.True(calc.TryWeekdayName(out string name, new DateTime(2024, 6, 2)));
            Assert.Equal("日曜日", name);
            // Year 12024 is past the last date; the failure comes back as false.
            Assert.False(calc.TryDateAdd(DateInterval.YEAR, 10000, out DateTime added, new DateTime(2024, 1, 1)));
            Assert.Equal(DateTime.MinValue, added);
        }

        [Fact]
        public void Wareki_ReiwaFirstYearAndBack()
        {
            var wareki = STClsCommonWareki.GetInstance();
            var date = new DateTime(2019, 5, 1);
            // Year 1 prints as 元. The flag shortens the era name to one character.
            Assert.Equal("令和元年05月01日", wareki.ConvWarekiJapanese(date));
            Assert.Equal("令元年05月01日", wareki.ConvWarekiJapanese(date, true));
            Assert.Equal("令和元年05月", wareki.ConvWarekiJapaneseMonth("R01.05"));
            Assert.Equal("R01.05.01", wareki.ConvWarekiAlphabet(date));
            // Numeric form: era digit, then two-digit year, month and day (5 | 01 | 05 | 01).
            Assert.Equal("5010501", wareki.ConvWarekiNumber(date));
            Assert.Equal(date, wareki.ConvDate("令和元年05月01日"));
            // Unpadded month and day and the short era name parse as well.
            Assert.Equal(date, wareki.ConvDate("令元年5月1日"));
            Assert.Equal(date, wareki.ConvDate("R01.05.01"));
            Assert.Equal(date, wareki.ConvDate("5010501"));
            // Full-width digits are read as half width.
            Assert.True(SClsCommonUtil.SplitWareki("令和２年１２月", out string gengo, out int year, out int month));
            Assert.Equal("令和 2 12", gengo + " " + year + " " + month);
            Assert.Equal(new DateTime(2020, 12, 3), wareki.ConvDate("令和２年１２月３日"));
        }

        [Fact]
        public void Wareki_EraChangeAndUnknownEra()
        {
            var wareki = STClsCommonWareki.GetInstance();
            Assert.Equal("昭和64年01月07日", wareki.ConvWarekiJapanese(new DateTime(1989, 1, 7)));
            // An era's first month begins after the 1st, and its last month ends before the 8th.
            Assert.Equal("昭和元年12月", wareki.ConvWarekiJapaneseMonth("昭和元年12月"));
            // 3 is the Showa digit in numeric form, so 36401 is Showa 64, January.
            Assert.Equal("昭和64年01月", wareki.ConvWarekiJapaneseMonth("36401"));
            Assert.False(wareki.TryConvDate("X01.05.01", out DateTime result));
            var ex = Assert.Throws<Exception>(() => wareki.ConvDate("X01.05.01"));
            // The outer message carries a location prefix, and the original text sits innermost.
            Assert.StartsWith("発生場所：", ex.Message);
            Assert.Equal("引数が不正です。", Innermost(ex));
        }
    }
}
