/*
 * Exercises three areas of the library against real files: INI reading and writing through
 * SClsCommonUtil, SQL run by ClsCommonConnectText over a folder of comma- and tab-separated files,
 * and width, kana and case conversion through the STClsCommonString singleton. Each file test
 * makes its own uniquely named temp folder and deletes it in finally. Refusals are checked by
 * AssertParameterError, which inspects both the outer wrapper and the innermost exception.
 */
extern alias ZenvoLinDll;
using System;
using System.IO;
using System.Text;
using Xunit;
using ZenvoLin.Class;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;
using ZenvoLin.StructCommon;
using OleDbParameter = ZenvoLinDll::System.Data.OleDb.OleDbParameter;

namespace ZenvoLin.Tests
{
    /// <summary>Jobs 6, 7 and 8: width/kana conversion, INI files and SQL over a folder.</summary>
    public class OleDbJobTests
    {
        /// <summary>
        /// Code page 932 is Shift_JIS, the encoding used here to write and read back the test files
        /// so that the Japanese text survives byte for byte.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);

        /// <summary>
        /// Assert.Throws requires exactly System.Exception, not a subclass. The check then walks
        /// InnerException to the bottom and requires the parameter-error type with its fixed
        /// message, so both the wrapper and the real cause are verified.
        /// </summary>
        private static void AssertParameterError(Action paramAction)
        {
            Exception ex = Assert.Throws<Exception>(paramAction);
            Assert.StartsWith("発生場所：", ex.Message);
            while (ex.InnerException != null) { ex = ex.InnerException; }
            Assert.IsType<ExCommonParameter>(ex);
            Assert.Equal("引数が不正です。", ex.Message);
        }

        [Fact]
        public void IniFile()
        {
            // A GUID in N format has 32 hex digits and no dashes, so every run gets its own
            // folder.
            string strDir = Path.Combine(Path.GetTempPath(), "ZvIni" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            string strIni = Path.Combine(strDir, "app.ini");
            try
            {
                // The file does not exist yet, so the read is refused as a parameter error. A
                // missing key in an existing file gives null instead, as checked below.
                AssertParameterError(() => SClsCommonUtil.GetIniValue(strIni, "Main", "a"));

                // Keys are written b then a, yet GetIniKey below expects a, b, so the key list
                // does not follow the order of these calls.
                SClsCommonUtil.SetIniValue(strIni, "Main", "b", "2");
                SClsCommonUtil.SetIniValue(strIni, "Main", "a", "1");
                // This overload writes several keys at once. The value holds a comma, double
                // quotes and an equals sign, and the read below must return it unchanged.
                SClsCommonUtil.SetIniValue(strIni, "Sub", new[] { new StcCommonIniKeyInfo { strKey = "x", strValue = "値,\"引用\"=1" }, new StcCommonIniKeyInfo { strKey = "y", strValue = "Y" } });
                // This replaces the existing key a rather than adding a second one.
                SClsCommonUtil.SetIniValue(strIni, "Main", "a", "10");

                // Section and key names match without regard to case, so main/A finds Main/a and
                // returns the last value written, 10.
                Assert.Equal("10", SClsCommonUtil.GetIniValue(strIni, "main", "A"));
                Assert.Equal("値,\"引用\"=1", SClsCommonUtil.GetIniValue(strIni, "Sub", "x"));
                Assert.Null(SClsCommonUtil.GetIniValue(strIni, "Sub", "z"));
                Assert.Equal(new[] { "Main", "Sub" }, SClsCommonUtil.GetIniSection(strIni));
                Assert.Equal(new[] { "a", "b" }, SClsCommonUtil.GetIniKey(strIni, "Main"));

                // A null value removes one key, and the overload without a value removes the whole
                // Sub section.
                SClsCommonUtil.SetIniValue(strIni, "Main", "a", null);
                SClsCommonUtil.SetIniValue(strIni, "Sub");
                Assert.Equal(new[] { "Main" }, SClsCommonUtil.GetIniSection(strIni));
                // Carriage returns are stripped so the expected text does not depend on the line
                // ending the writer chose.
                Assert.Equal("[Main]\nb=2\n", File.ReadAllText(strIni, Sjis).Replace("\r", ""));
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void SqlOverFolder()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "ZvSql" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            string strCsv = Path.Combine(strDir, "items.csv");
            // There is a header and three rows. Row 2 has a quoted name with an embedded comma and
            // doubled quotes, and an empty qty.
            File.WriteAllText(strCsv, "code,name,qty\r\n1,りんご,5\r\n2,\"バナナ,\"\"黄\"\"\",\r\n3,Cherry,7\r\n", Sjis);
            File.WriteAllText(Path.Combine(strDir, "notes.txt"), "id\tnote\r\n1\tメモ,一\r\n", Sjis);
            // The connection is declared outside try so that finally can dispose whichever
            // connection is current if an assertion fails.
            ClsCommonConnectText clsConn = null;
            try
            {
                clsConn = new ClsCommonConnectText(strDir);
                Assert.Equal(new[] { "items.csv", "notes.txt" }, clsConn.GetFile());

                // An empty field is NULL and text compares without case.
                ClsCommonRecordset clsRs = clsConn.SQLSelect("SELECT code, name FROM items.csv WHERE qty IS NULL OR name = 'cherry' ORDER BY code DESC");
                // Row 2 matches through its empty qty and row 3 through the name, giving two rows.
                // Descending code puts 3 first.
                Assert.Equal(2, clsRs.RecordCount);
                Assert.Equal("Cherry", clsRs.Value("name"));
                clsRs.MoveNext();
                // The CSV quoting is undone: the outer quotes go and the doubled quotes collapse
                // to one.
                Assert.Equal("バナナ,\"黄\"", clsRs.Value("name"));

                // Inside the caller's transaction the change is seen, and the caller's Rollback undoes it.
                clsConn.StartTransaction();
                clsConn.SQLExecute("DELETE FROM items.csv");
                Assert.True(clsConn.IsTransaction);
                Assert.Equal(0, clsConn.SQLSelect("SELECT * FROM items.csv").RecordCount);
                clsConn.Rollback();
                // All three rows are back, and the bracketed table name resolves to the same file.
                Assert.Equal(3, clsConn.SQLSelect("SELECT * FROM [items.csv]").RecordCount);

                // SQLExecute commits on its own; "?" binds by position and the file is rewritten.
                // OleDbParameter is named by System.Data and (here) by the library, so it is taken through the alias.
                clsConn.SQLExecute("UPDATE items#csv SET qty = ? WHERE code = ?", new[] { new OleDbParameter("qty", "9"), new OleDbParameter("code", "1") });
                // The rewritten file quotes every field, including the header and the now empty
                // qty of row 2, and escapes the quotes in that row's name again.
                Assert.Equal("\"code\",\"name\",\"qty\"\n\"1\",\"りんご\",\"9\"\n\"2\",\"バナナ,\"\"黄\"\"\",\"\"\n\"3\",\"Cherry\",\"7\"\n", File.ReadAllText(strCsv, Sjis).Replace("\r", ""));
                clsConn.Dispose();

                // A tab-separated folder; using removes the generated Schema.ini.
                using (clsConn = new ClsCommonConnectText(strDir, true, true))
                {
                    clsRs = clsConn.SQLSelect("SELECT note FROM notes.txt WHERE id = '1'");
                    // Value also takes a column index. The comma stays inside the field because
                    // tab is the separator.
                    Assert.Equal("メモ,一", clsRs.Value(0));
                }
                Assert.False(File.Exists(Path.Combine(strDir, "Schema.ini")));
            }
            finally
            {
                // After a normal run this is a second Dispose on the connection already closed by
                // using, so repeated disposal must not throw.
                if (clsConn != null) { clsConn.Dispose(); }
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void StringConversion()
        {
            // There is one shared converter instance, and DoDispose in finally releases it even
            // when an assertion fails.
            STClsCommonString clsStr = STClsCommonString.GetInstance();
            try
            {
                // Half-width voiced kana are merged (ｶﾞ becomes ガ, ﾊﾟ becomes パ), and the extra ﾞ
                // with nothing left to join becomes the separate full-width mark ゛.
                Assert.Equal("ＡＢｃ　１２３ガパ゛ー", clsStr.ToWide("ABc 123ｶﾞﾊﾟﾞｰ"));
                // Going back, ガ and パ split into a base plus its mark, and the full-width space
                // and apostrophe become ASCII.
                Assert.Equal("ABc 123ｶﾞﾊﾟｰ O'Neil", clsStr.ToHalf("ＡＢｃ　１２３ガパー　Ｏ＇Ｎｅｉｌ"));
                Assert.Equal("カタカナ・ヴ", clsStr.ToKatakana("かたかな・ゔ"));
                Assert.Equal("ひらがなabc", clsStr.ToHiragana("ヒラガナabc"));
                // Both ASCII and full-width Latin letters are cased, while kana pass through
                // unchanged.
                Assert.Equal("ABC ＡＢＣ あ", clsStr.ToUpper("abc ａｂｃ あ"));
                Assert.Equal("abc ａｂｃ ア", clsStr.ToLower("ABC ＡＢＣ ア"));
                Assert.Equal("Hello World 日本", clsStr.ToProper("hello wORLD 日本"));
                // An empty string is refused rather than returned as it is.
                AssertParameterError(() => clsStr.ToUpper(""));
            }
            finally
            {
                STClsCommonString.DoDispose();
            }
        }
    }
}
