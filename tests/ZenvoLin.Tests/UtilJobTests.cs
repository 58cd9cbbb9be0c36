/*
 * Checks the static helpers of SClsCommonUtil with no database or outside program. It covers value
 * and type tests, date arithmetic, string and CSV helpers, password encoding and generation,
 * environment and timing queries, and the helpers that copy, sort and release DataTables, streams
 * and collections. Many helpers are called both statically and as extension methods. Library
 * errors arrive wrapped, so Innermost extracts the message of the real cause, and the wrapper
 * itself is checked only for its location prefix.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using ZenvoLin.Class.Static;
using ZenvoLin.EnumCommon;

namespace ZenvoLin.Tests
{
    /// <summary>Jobs 1, 2, 5, 25, 29 and 30: SClsCommonUtil on plain .NET.</summary>
    public class UtilJobTests
    {
        /// <summary>A library error reaches the caller wrapped; the innermost message tells what was wrong.</summary>
        internal static string Innermost(Exception ex)
        {
            // The loop stops at the first exception with no inner one, so an unwrapped exception
            // returns its own message.
            while (ex.InnerException != null) { ex = ex.InnerException; }
            return ex.Message;
        }

        [Fact]
        public void ValueAndTypeChecks()
        {
            // null, DBNull.Value and the empty string all count as null values.
            Assert.True(SClsCommonUtil.IsNullValue(null));
            Assert.True(SClsCommonUtil.IsNullValue(DBNull.Value));
            Assert.True("".IsNullValue());
            Assert.False("a".IsNullValue());
            // DateTime.MinValue is the value treated as an empty date.
            Assert.True(DateTime.MinValue.IsEmptyDate());
            Assert.False(new DateTime(2020, 1, 1).IsEmptyDate());
            // These type tests go by the runtime type, not by content. The text "123" is not a
            // number, "2024/02/29" is not a date, and the int 1 is not a decimal.
            Assert.True(SClsCommonUtil.IsTypeOfString("x"));
            Assert.False(SClsCommonUtil.IsTypeOfString(1));
            Assert.True(((object)new DateTime(2024, 2, 29)).IsTypeOfDate());
            Assert.False(((object)"2024/02/29").IsTypeOfDate());
            Assert.True(((object)true).IsTypeOfBool());
            Assert.True(SClsCommonUtil.IsTypeOfNumber(123L));
            Assert.False(SClsCommonUtil.IsTypeOfNumber("123"));
            Assert.True(SClsCommonUtil.IsTypeOfDecimal(1.5m));
            Assert.False(SClsCommonUtil.IsTypeOfDecimal(1));
            // ConvBoolean accepts True and any non-zero number text such as -3. The text 0,
            // non-numeric text and null all give false.
            Assert.True(((object)"True").ConvBoolean());
            Assert.True(((object)"-3").ConvBoolean());
            Assert.False(((object)"0").ConvBoolean());
            Assert.False(((object)"abc").ConvBoolean());
            Assert.False(((object)null).ConvBoolean());
        }

        [Fact]
        public void DateArithmetic()
        {
            // A leap-year February date with a time part, so the day and time helpers have
            // something to strip.
            var d = new DateTime(2024, 2, 15, 10, 20, 30);
            Assert.Equal(new DateTime(2024, 2, 1), SClsCommonUtil.GetFirstDay(d));
            // Only the date is compared because the result may keep a time part. 2024 is a leap
            // year, so February ends on the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), SClsCommonUtil.GetLastDay(d).Date);
            // The this, next and last month helpers depend on today, so they are checked against
            // each other. For example, the day after this month's last day is next month's first.
            Assert.Equal(DateTime.Today.AddDays(1 - DateTime.Today.Day), SClsCommonUtil.GetFirstDayThisMonth().Date);
            Assert.Equal(SClsCommonUtil.GetFirstDayNextMonth().Date, SClsCommonUtil.GetLastDayThisMonth().Date.AddDays(1));
            Assert.Equal(SClsCommonUtil.GetFirstDayThisMonth().Date, SClsCommonUtil.GetLastDayLastMonth().Date.AddDays(1));
            Assert.Equal(SClsCommonUtil.GetFirstDayLastMonth().Date.AddMonths(2), SClsCommonUtil.GetFirstDayNextMonth().Date);
            Assert.Equal(SClsCommonUtil.GetFirstDayNextMonth().Date.AddMonths(1).AddDays(-1), SClsCommonUtil.GetLastDayNextMonth().Date);

            // The list is unsorted. The default call returns the latest date, and passing true
            // returns the earliest.
            var dates = new[] { new DateTime(2020, 5, 1), new DateTime(2021, 1, 1), new DateTime(2019, 12, 31) };
            Assert.Equal(new DateTime(2021, 1, 1), SClsCommonUtil.GetDateMaxMin(dates));
            Assert.Equal(new DateTime(2019, 12, 31), SClsCommonUtil.GetDateMaxMin(dates, true));
            // By default the time of day counts, so 10:20:30 is later than midnight and gives 1.
            // With false only dates count and give 0, and a day earlier gives -1.
            Assert.Equal(1, SClsCommonUtil.DateCompare(d, d.Date));
            Assert.Equal(0, SClsCommonUtil.DateCompare(d, d.Date, false));
            Assert.Equal(-1, SClsCommonUtil.DateCompare(d.AddDays(-1), d, false));

            DateTime t = d;
            // The default moves the time to 23:59:59, and any fraction of a second is dropped
            // before comparing. With false the time goes to midnight of the same day.
            SClsCommonUtil.SetDateTimeMinMax(ref t);
            Assert.Equal(new DateTime(2024, 2, 15, 23, 59, 59), new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second));
            SClsCommonUtil.SetDateTimeMinMax(ref t, false);
            Assert.Equal(new DateTime(2024, 2, 15), t);

            // Someone born on 29 Feb 2000 reaches 20 on 29 Feb 2020, while someone born on 1 Mar
            // 2000 is still 19 that day.
            Assert.Equal(20, SClsCommonUtil.CalcAge(new DateTime(2000, 2, 29), new DateTime(2020, 2, 29)));
            Assert.Equal(19, SClsCommonUtil.CalcAge(new DateTime(2000, 3, 1), new DateTime(2020, 2, 29)));
            // 2000 is divisible by 400, so it is a leap year. 1900 is divisible by 100 but not by
            // 400, so it is not. The DateTime overload uses 2024.
            Assert.True(SClsCommonUtil.IsLeapYear(2000));
            Assert.False(SClsCommonUtil.IsLeapYear(1900));
            Assert.True(SClsCommonUtil.IsLeapYear(d));
            // Only the year and month count: January 2023 to February 2024 is 12 + 1 = 13, even
            // though the day goes from 31 to 1.
            Assert.Equal(13, SClsCommonUtil.MonthDiff(new DateTime(2023, 1, 31), new DateTime(2024, 2, 1)));
            Assert.True(SClsCommonUtil.GetMilliSecond() >= 0);
            // The bound is 1 Jan 2000 written as a yyyyMMddHHmmss number, so the value is expected
            // in that 14-digit form.
            Assert.True(SClsCommonUtil.GetDateTimeValue() > 20000101000000L);

            // A null list is refused as a parameter error, wrapped in an outer exception carrying
            // the location prefix.
            var ex = Assert.ThrowsAny<Exception>(() => SClsCommonUtil.GetDateMaxMin(null));
            Assert.StartsWith("発生場所：", ex.Message);
            Assert.Equal("引数が不正です。", Innermost(ex));
        }

        [Fact]
        public void StringUtilities()
        {
            // The count comes first and the text second.
            Assert.Equal("ababab", SClsCommonUtil.StringRepeat(3, "ab"));
            // Length is counted in Shift_JIS bytes: a and ｱ take one each, あ and い two each,
            // 1+2+2+1 = 6.
            Assert.Equal(6, SClsCommonUtil.StringByte("aあいｱ"));
            // Start and length are in bytes. Skipping the one-byte a and taking four bytes gives
            // あい.
            Assert.Equal("あい", SClsCommonUtil.StringSubstringByte("aあいう", 1, 4));
            Assert.Equal("   ", SClsCommonUtil.Space(3));
            // Reversal works per character, so the multibyte あ moves whole to the end.
            Assert.Equal("cbaあ", SClsCommonUtil.StringReverse("あabc"));
            // The last piece holds the remainder, g.
            Assert.Equal(new[] { "abc", "def", "g" }, SClsCommonUtil.StringLengthSplit("abcdefg", 3));
            // Five items in groups of two give lengths 2, 2 and 1.
            var parts = SClsCommonUtil.StringsSplit(new[] { "1", "2", "3", "4", "5" }, 2);
            Assert.Equal(new[] { 2, 2, 1 }, parts.Select(p => p.Length).ToArray());
            string[] sorted = { "b", "c", "a" };
            // The sort happens in place through ref, and true makes it descending.
            SClsCommonUtil.StringsSort(ref sorted);
            Assert.Equal(new[] { "a", "b", "c" }, sorted);
            SClsCommonUtil.StringsSort(ref sorted, true);
            Assert.Equal(new[] { "c", "b", "a" }, sorted);
            // A null element still produces its own empty line, so two newlines sit between a and
            // b.
            Assert.Equal("a" + Environment.NewLine + Environment.NewLine + "b", SClsCommonUtil.StringsNewLineJoin(new[] { "a", null, "b" }));
            string s1 = "x", s2 = "y";
            SClsCommonUtil.StringChange(ref s1, ref s2);
            Assert.Equal("yx", s1 + s2);
            // Only the absence of the forbidden characters is checked, not what replaces them.
            Assert.DoesNotContain(SClsCommonUtil.ConvFileFolderNameValid("a/b:c*d?.txt"), c => "/:*?".IndexOf(c) >= 0);
            // The digits from the right, with every other one doubled and digit-summed, add up to
            // 67, and 10 - 7 gives the check digit 3.
            Assert.Equal("3", SClsCommonUtil.GetCheckDigit("7992739871"));
            // Any non-digit is refused, and the message quotes the input in brackets.
            Assert.Equal("数字以外の文字列です。[12a]", Innermost(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.GetCheckDigit("12a"))));
            Assert.NotEqual(SClsCommonUtil.GID(), SClsCommonUtil.GID());
            // The encoding is guessed from the bytes alone, so the same text as UTF-8 and as
            // Shift_JIS must be told apart.
            Assert.Equal(Encoding.UTF8.CodePage, SClsCommonUtil.GetStringCode(Encoding.UTF8.GetBytes("日本語テキスト")).CodePage);
            Assert.Equal(932, SClsCommonUtil.GetStringCode(SClsCommonInfo.GCST_ENCODE_SHIFT_JIS.GetBytes("日本語テキスト")).CodePage);

            string[] values = { "a,b", "say \"hi\"", "", "日本" };
            // The two calls show the flags: the first picks tab over comma and the second quotes
            // every field. Here the empty value becomes "" and inner quotes are doubled.
            string line = SClsCommonUtil.JoinCsv(values, false, true);
            Assert.Equal("\"a,b\",\"say \"\"hi\"\"\",\"\",\"日本\"", line);
            // SplitCsv reverses the join exactly, including the empty field.
            Assert.Equal(values, SClsCommonUtil.SplitCsv(line));
            Assert.Equal("a\tb", new[] { "a", "b" }.ToList().JoinCsv(true, false));

            // A piece length of zero is refused.
            var ex = Assert.ThrowsAny<Exception>(() => SClsCommonUtil.StringLengthSplit("abc", 0));
            Assert.Equal("引数が不正です。", Innermost(ex));
        }

        [Fact]
        public void Passwords()
        {
            // Only printable ASCII letters, digits and symbols are accepted, so kana fail.
            Assert.True(SClsCommonUtil.IsPasswordValidChar("Abc123!#"));
            Assert.False(SClsCommonUtil.IsPasswordValidChar("パス"));

            // Encoding changes the text and decoding restores it. The second scheme produces
            // digits only.
            string encoded = SClsCommonUtil.PasswordEncode("Abc123!#");
            Assert.NotEqual("Abc123!#", encoded);
            Assert.Equal("Abc123!#", SClsCommonUtil.PasswordDecode(encoded));
            string encoded2 = SClsCommonUtil.PasswordEncode2("Abc123!#");
            Assert.Matches("^\\d+$", encoded2);
            Assert.Equal("Abc123!#", SClsCommonUtil.PasswordDecode2(encoded2));

            // With the NUMBER pattern every character is a digit. The single-argument form draws
            // from the printable ASCII range 0x21 to 0x7E.
            string random = SClsCommonUtil.CreateRandomPassword(16, false, PasswordPattern.NUMBER);
            Assert.Matches("^\\d{16}$", random);
            Assert.Matches("^[\\x21-\\x7E]{20}$", SClsCommonUtil.CreateRandomPassword(20));
            int r = SClsCommonUtil.Random();
            // With no arguments, Random returns a single digit from 0 to 9.
            Assert.InRange(r, 0, 9);

            var ex = Assert.ThrowsAny<Exception>(() => SClsCommonUtil.PasswordEncode("パス"));
            Assert.Equal("半角英数字、記号以外の文字列が含まれています。", Innermost(ex));
            // A string with its first character removed cannot be decoded.
            Assert.ThrowsAny<Exception>(() => SClsCommonUtil.PasswordDecode(encoded.Substring(1)));
        }

        [Fact]
        public void EnvironmentAndTiming()
        {
            Assert.Contains(Environment.UserName, SClsCommonUtil.GetFullUserName());
            // The build version is the runtime's, and the system version is that of the library
            // assembly.
            Assert.Equal(Environment.Version.ToString(), SClsCommonUtil.GetBuildVersion());
            Assert.Equal(typeof(SClsCommonUtil).Assembly.GetName().Version.ToString(), SClsCommonUtil.GetSystemVersion());
            // After a 200 ms wait, both the wall clock and the boot-time counter must advance by
            // at least 150 ms, which leaves room for timer granularity.
            int boot = SClsCommonUtil.GetBootMilliSecond();
            var start = DateTime.Now;
            SClsCommonUtil.Wait(200);
            Assert.True((DateTime.Now - start).TotalMilliseconds >= 150);
            Assert.True(SClsCommonUtil.GetBootMilliSecond() - boot >= 150);
        }

        [Fact]
        public void DataTableAndReleaseHelpers()
        {
            var table = new DataTable("T");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("NAME", typeof(string));
            table.Rows.Add(2, "b");
            table.Rows.Add(1, "a");
            table.Rows.Add(3, "c");

            // The copy holds the rows as well as the schema, and editing it leaves the source
            // unchanged.
            DataTable copy = table.CloneDataTable();
            Assert.NotSame(table, copy);
            Assert.Equal(3, copy.Rows.Count);
            copy.Rows[0]["NAME"] = "changed";
            Assert.Equal("b", table.Rows[0]["NAME"]);

            // The rows were added in the order 2, 1, 3, and the sort expression returns them as 3,
            // 2, 1.
            DataTable sorted = SClsCommonUtil.DataTableSort(table, "ID DESC");
            Assert.Equal(new[] { 3, 2, 1 }, sorted.Rows.Cast<DataRow>().Select(x => (int)x["ID"]).ToArray());

            // Closing through ref sets the variable to null, and a second call on the null value
            // is accepted.
            SClsCommonUtil.CloseDataTable(ref copy);
            Assert.Null(copy);
            SClsCommonUtil.CloseDataTable(ref copy);

            var path = Path.GetTempFileName();
            StreamWriter writer = SClsCommonFile.FileOpenWrite(path);
            writer.Write("x");
            // Closing the writer writes out the x so the reader below can see it. The repeated
            // call on null must not throw.
            SClsCommonUtil.CloseStream(ref writer);
            SClsCommonUtil.CloseStream(ref writer);
            Assert.Null(writer);
            StreamReader reader = SClsCommonFile.FileOpenRead(path);
            Assert.Equal("x", reader.ReadToEnd());
            SClsCommonUtil.CloseStream(ref reader);
            Assert.Null(reader);
            // CloseStream accepts a FileStream as well as readers and writers.
            FileStream stream = File.OpenRead(path);
            SClsCommonUtil.CloseStream(ref stream);
            Assert.Null(stream);
            File.Delete(path);

            var hash = new System.Collections.Hashtable { { "a", 1 } };
            // A Hashtable and a Stack are both released and their variables set to null.
            SClsCommonUtil.ClearCollection(ref hash);
            Assert.Null(hash);
            var stack = new System.Collections.Stack();
            stack.Push(1);
            SClsCommonUtil.ClearCollection(ref stack);
            Assert.Null(stack);

            // Only checks that releasing the library's singletons completes without an error.
            SClsCommonUtil.DisposeSingleton();

            // A null table is refused as a parameter error.
            var ex = Assert.ThrowsAny<Exception>(() => SClsCommonUtil.DataTableSort(null, "ID"));
            Assert.Equal("引数が不正です。", Innermost(ex));
        }
    }
}
