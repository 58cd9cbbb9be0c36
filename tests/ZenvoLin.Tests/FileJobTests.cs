/*
 * Exercises the recordset cursor and its exports, the file-dialog filter builder, per-program XML
 * settings, command-line switch parsing, file splitting with a join batch, and the file and folder
 * helpers. Each test instance gets a fresh work folder from GetPathWork in a field initializer.
 * Every fact writes under that folder, and Dispose deletes it afterwards, so facts never see one
 * another's files. Library helpers are called both as static methods and as string extension
 * methods such as DirectoryDelete, IsDirectory and FileCopy. Most failures are checked by
 * comparing the message that the shared Innermost helper returns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using ZenvoLin.Class;
using ZenvoLin.Class.Abstract;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Tests
{
    /// <summary>Jobs 9, 15, 17, 18, 22 and 23: recordsets, filters, settings, switches, split files, files and folders.</summary>
    public class FileJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so each fact has its own folder;
        /// FilesAndFolders shows that GetPathWork returns a new, existing, empty folder on every
        /// call.
        /// </summary>
        private readonly string _dir = SClsCommonDirectory.GetPathWork();

        public void Dispose()
        {
            // Removes the work folder together with everything written under it once the fact
            // ends.
            _dir.DirectoryDelete(true, false);
        }

        /// <summary>
        /// Library errors arrive wrapped, so tests compare the message that the shared
        /// UtilJobTests.Innermost helper returns for the thrown exception.
        /// </summary>
        private static string Innermost(Exception ex)
        {
            return UtilJobTests.Innermost(ex);
        }

        [Fact]
        public void RecordsetCursorAndExport()
        {
            var table = new DataTable();
            table.Columns.Add("CODE", typeof(string));
            table.Columns.Add("FLAG", typeof(bool));
            table.Rows.Add("A", true);
            table.Rows.Add(" B ", false);
            var rs = new ClsCommonRecordset(table);
            // The table's rows are cleared after the recordset is built, yet RecordCount below is
            // still 2, so the recordset holds its own rows rather than reading the live table.
            table.Rows.Clear();

            Assert.Equal(2, rs.RecordCount);
            // The cursor starts on the first row without any Move call.
            Assert.Equal("A", rs.Value("CODE"));
            rs.MoveNext();
            // Columns can be read by index as well as by name; index 1 is FLAG, and " B " keeps
            // its padding in Value and Values.
            Assert.Equal(false, rs.Value(1));
            Assert.Equal(new object[] { " B ", false }, rs.Values());
            rs.MoveNext();
            // Moving past the last row sets EOF, and a further MoveNext throws instead of staying
            // put; MovePrevious from EOF goes back to the last row.
            Assert.True(rs.EOF);
            Assert.Equal("これ以上データが存在しません。", Innermost(Assert.ThrowsAny<Exception>(() => rs.MoveNext())));
            rs.MovePrevious();
            Assert.Equal(" B ", rs.Value("CODE"));
            rs.MoveFirst();
            Assert.Equal("A", rs.Value(0));
            rs.MoveLast();
            // Index is zero-based, so the last of two rows is 1.
            Assert.Equal(1, rs.Index);
            // An unknown column name throws rather than returning null.
            Assert.ThrowsAny<Exception>(() => rs.Value("NONE"));

            string csv = Path.Combine(_dir, "out.csv");
            rs.OutputCsv(csv);
            // OutputCsv writes a header of column names, quotes every field, writes booleans as
            // True/False and trims " B " to B; the file is read back as Shift_JIS.
            Assert.Equal(new[] { "\"CODE\",\"FLAG\"", "\"A\",\"True\"", "\"B\",\"False\"" }, File.ReadAllLines(csv, SClsCommonInfo.GCST_ENCODE_SHIFT_JIS));
            string txt = Path.Combine(_dir, "out.txt");
            rs.Output(txt);
            // Output writes no header and no quotes, and separates fields with commas by default.
            Assert.Equal(new[] { "A,True", "B,False" }, File.ReadAllLines(txt, SClsCommonInfo.GCST_ENCODE_SHIFT_JIS));
            // With false as the second argument, an existing target file is an error instead of
            // being overwritten.
            Assert.Equal("出力先にファイルが存在します。", Innermost(Assert.ThrowsAny<Exception>(() => rs.Output(txt, false))));
            // With true, the file is overwritten, and the third argument false switches the
            // separator to a tab.
            rs.Output(txt, true, false);
            Assert.Equal(new[] { "A\tTrue", "B\tFalse" }, File.ReadAllLines(txt, SClsCommonInfo.GCST_ENCODE_SHIFT_JIS));

            // CloseRecordset takes the variable by ref and leaves it null.
            SClsCommonUtil.CloseRecordset(ref rs);
            Assert.Null(rs);
        }

        [Fact]
        public void FileDialogFilter()
        {
            // The constructor adds the first entry.
            var filter = new ClsCommonFileDialogFilter("CSV", "*.csv");
            filter.Add("テキスト", "*.txt");
            // This entry is dropped: its pattern differs, but its label CSV repeats, so duplicates
            // are detected by label.
            filter.Add("CSV", "*.dat");
            // Each entry renders as label(pattern)|pattern, and the entries are joined with '|' in
            // insertion order.
            Assert.Equal("CSV(*.csv)|*.csv|テキスト(*.txt)|*.txt", filter.GetFilter());
            // Passing true appends the all-files entry at the end.
            Assert.Equal("CSV(*.csv)|*.csv|テキスト(*.txt)|*.txt|全てのﾌｧｲﾙ(*.*)|*.*", filter.GetFilter(true));
            // An empty label is rejected with the argument error.
            Assert.Equal("引数が不正です。", Innermost(Assert.ThrowsAny<Exception>(() => filter.Add("", "*.x"))));
            filter.Dispose();
            // A filter with no entries still yields the all-files entry without the true argument.
            Assert.Equal("全てのﾌｧｲﾙ(*.*)|*.*", new ClsCommonFileDialogFilter().GetFilter());
        }

        private sealed class TestConfig : AClsCommonConfig
        {
            /// <summary>
            /// The explicit file name given to the base constructor is placed in the running
            /// program's folder, as the assertions below check.
            /// </summary>
            public TestConfig() : base("ZenvoLinTest.config.xml") { }
            /// <summary>
            /// Assigning null removes the value, and it then reads back as null.
            /// </summary>
            public string Port { get { return GetValue(); } set { SetValue(null, value); } }
            public string FilePath { get { return Path; } }
        }

        /// <summary>
        /// No file name is passed here, so the file is named after the class:
        /// DbSettings.config.xml.
        /// </summary>
        private sealed class DbSettings : AClsCommonConfig
        {
            public string Port { get { return GetValue(); } set { SetValue(null, value); } }
            public string FilePath { get { return Path; } }
        }

        [Fact]
        public void PerProgramSettings()
        {
            using (var config = new TestConfig())
            using (var db = new DbSettings())
            {
                config.Port = "8080";
                db.Port = "5432";
                // Two settings objects are open at once but write separate files, so setting
                // db.Port to 5432 leaves config.Port at 8080.
                Assert.EndsWith("ZenvoLinTest.config.xml", config.FilePath);
                Assert.StartsWith(SClsCommonDirectory.GetPathRunning(), config.FilePath);
                Assert.EndsWith(System.IO.Path.DirectorySeparatorChar + "DbSettings.config.xml", db.FilePath);
                Assert.Equal("8080", config.Port);
                // Only the DbSettings file is deleted here; the TestConfig file stays so the
                // second block can read it back.
                SClsCommonFile.FileDelete(db.FilePath, true);
            }
            using (var config = new TestConfig())
            {
                // A fresh instance reads the 8080 written in the first block, so the value was on
                // disk by the time the first instance was disposed.
                Assert.Equal("8080", config.Port);
                config.Port = null;
                Assert.Null(config.Port);
                // Removes the settings file so the next run starts without it.
                SClsCommonFile.FileDelete(config.FilePath, true);
            }
        }

        private sealed class TestCmdParam : AClsCommonCmdParam
        {
            public TestCmdParam(string[] args) : base(args) { }
            /// <summary>
            /// The test expects GetSectionValue without a key to return the value of the /mode
            /// switch.
            /// </summary>
            public string Mode { get { return GetSectionValue(); } }
            public string Get(string key) { return GetSectionValue(key); }
        }

        [Fact]
        public void CommandLineSwitches()
        {
            // "ignored" has no leading '/' and " " is blank; both are passed over without error.
            var param = new TestCmdParam(new[] { "/mode=Test", "ignored", "/Out=C:/x", " " });
            Assert.Equal("Test", param.Mode);
            // OUT matches /Out, so keys are compared without regard to case; the value C:/x comes
            // back as C:, stopping at the '/'.
            Assert.Equal("C:", param.Get("OUT"));
            Assert.Null(param.Get("none"));
            // A null argument array is accepted, and every lookup then gives null.
            Assert.Null(new TestCmdParam(null).Mode);
            // /a and /A count as the same key, so the constructor itself throws; the message ends
            // with [A].
            Assert.Equal("パラメータが重複しています。[A]", Innermost(Assert.ThrowsAny<Exception>(() => new TestCmdParam(new[] { "/a=1", "/A=2" }))));
        }

        [Fact]
        public void SplitFileAndJoinBatch()
        {
            // 2 MiB + 5000 bytes, so with a 1 MiB piece size the split gives two full pieces and a
            // 5000-byte remainder; Random(1) makes the bytes reproducible.
            var data = new byte[2 * 1024 * 1024 + 5000];
            new Random(1).NextBytes(data);
            string source = Path.Combine(_dir, "data.bin");
            File.WriteAllBytes(source, data);
            string outSize = Path.Combine(_dir, "size");
            string outPiece = Path.Combine(_dir, "piece");
            SClsCommonDirectory.DirectoryCreate(outSize, false);
            SClsCommonDirectory.DirectoryCreate(outPiece, false);

            SClsCommonUtil.CreateFileJoinBatchSize(source, outSize, 1024 * 1024);
            // Pieces take the source's base name with a numbered extension, so sorting the names
            // restores their order.
            string[] parts = Directory.GetFiles(outSize, "data.0*").OrderBy(x => x).ToArray();
            Assert.Equal(new long[] { 1024 * 1024, 1024 * 1024, 5000 }, parts.Select(x => new FileInfo(x).Length).ToArray());
            // Concatenating the pieces in name order gives back the exact source bytes.
            Assert.Equal(data, parts.SelectMany(File.ReadAllBytes).ToArray());
            // Exactly one .bat file is written, in Shift_JIS.
            string bat = File.ReadAllText(Directory.GetFiles(outSize, "*.bat").Single(), SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);
            // The batch joins the pieces with COPY /B: the first operand is prefixed with
            // %WORK_DIR%, the later ones are relative to the current folder, and the output takes
            // the source's original name.
            Assert.Contains("COPY /B /V /Y \"%WORK_DIR%\\data.002\"+\".\\data.003\"", bat);
            Assert.Contains("\".\\data.bin\"", bat);

            // Splitting by count instead of by size: three pieces from the same 2 MiB + 5000
            // bytes.
            SClsCommonUtil.CreateFileJoinBatchPiece(source, outPiece, 3);
            parts = Directory.GetFiles(outPiece, "data.0*").OrderBy(x => x).ToArray();
            Assert.Equal(3, parts.Length);
            Assert.Equal(data, parts.SelectMany(File.ReadAllBytes).ToArray());
            Assert.Single(Directory.GetFiles(outPiece, "*.bat"));

            // A piece size under 1 MiB is refused before any file is written.
            Assert.Equal("分割サイズが1MByte未満です。", Innermost(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.CreateFileJoinBatchSize(source, outSize, 1000))));
            // A piece size larger than the source (4 MiB against about 2 MiB) is refused.
            Assert.Equal("分割対象ファイルサイズが分割サイズ未満です。", Innermost(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.CreateFileJoinBatchSize(source, outSize, 4 * 1024 * 1024))));
        }

        [Fact]
        public void FilesAndFolders()
        {
            string work2 = SClsCommonDirectory.GetPathWork();
            Assert.NotEqual(_dir, work2);
            Assert.Empty(Directory.GetFileSystemEntries(work2));
            // Cleans up the extra folder; afterwards it no longer exists.
            work2.DirectoryDelete(true, false);
            Assert.False(work2.IsDirectory());

            string sub = _dir;
            // PathSeparator adds a trailing separator in place through ref, so the plain
            // concatenation below forms a/b under the work folder.
            SClsCommonDirectory.PathSeparator(ref sub);
            Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), sub);
            sub += "a" + Path.DirectorySeparatorChar + "b";
            // Creates the intermediate folder a as well as b.
            SClsCommonDirectory.DirectoryCreate(sub, false);
            Assert.True(sub.IsDirectory());
            Assert.Equal("b", SClsCommonDirectory.GetName(sub));
            // GetPathParent returns the parent without a trailing separator.
            Assert.Equal(Path.Combine(_dir, "a"), SClsCommonDirectory.GetPathParent(sub));
            // The root taken from sub counts as a root, and sub itself does not.
            Assert.True(SClsCommonDirectory.IsRoot(SClsCommonDirectory.GetPathRoot(sub)));
            Assert.False(SClsCommonDirectory.IsRoot(sub));
            Assert.False(SClsCommonUtil.IsPathRemovables(sub));

            string file = Path.Combine(sub, "日本語.txt");
            // FileOpenWrite returns a StreamWriter; the size check below expects Shift_JIS, a
            // one-byte line end and no preamble.
            using (StreamWriter writer = file.FileOpenWrite())
            {
                writer.WriteLine("一行目");
                writer.WriteLine("二行目");
            }
            Assert.Equal(SClsCommonInfo.GCST_ENCODE_SHIFT_JIS.GetBytes("一行目\n二行目\n").Length, SClsCommonFile.GetSize(file));
            // GetRowCount counts the two written lines.
            Assert.Equal(2, SClsCommonFile.GetRowCount(file));
            // With false, GetName drops the extension.
            Assert.Equal("日本語", SClsCommonFile.GetName(file, false));
            Assert.Equal(sub, SClsCommonFile.FileDirectory(file));
            // With true, FindFile searches subfolders; at this point the only .txt file lies two
            // levels down.
            Assert.Equal(new[] { file }, SClsCommonFile.FindFile(_dir, "*.txt", true));
            // With false, only the top folder is searched, and it holds no .txt file yet.
            Assert.Empty(SClsCommonFile.FindFile(_dir, "*.txt", false));

            string copy = Path.Combine(_dir, "copy.txt");
            file.FileCopy(copy);
            // FileCopy without extra arguments refuses to overwrite an existing target.
            Assert.ThrowsAny<Exception>(() => file.FileCopy(copy));
            // Sets the read-only flag on the copy, which is checked through FileInfo.
            SClsCommonFile.SetAttribute(copy, true, null);
            Assert.True(new FileInfo(copy).IsReadOnly);
            // With both extra arguments true, the copy succeeds over the existing read-only
            // target.
            file.FileCopy(copy, true, true);
            copy.FileDelete(true);
            // The copy is gone after FileDelete.
            Assert.False(copy.IsFile());

            byte[] original = File.ReadAllBytes(file);
            SClsCommonFile.FileEncode(file, "key");
            // FileEncode rewrites the file in place, so its bytes differ from the original.
            Assert.NotEqual(original, File.ReadAllBytes(file));
            string[] result = { string.Empty, string.Empty };
            // Decoding with the same key restores the exact original bytes; the result array is
            // passed by ref, and the test does not inspect it.
            SClsCommonFile.FileDecode(file, "key", ref result);
            Assert.Equal(original, File.ReadAllBytes(file));

            string tree = Path.Combine(_dir, "tree");
            // Copies the subtree of a, so b/日本語.txt appears under tree.
            SClsCommonDirectory.DirectoryCopy(Path.Combine(_dir, "a"), tree, false);
            string copied = Path.Combine(tree, "b", "日本語.txt");
            Assert.Equal(original, File.ReadAllBytes(copied));
            SClsCommonFile.SetAttribute(copied, true, true);
            SClsCommonDirectory.SetAttribute(tree, true, null);
            // The copied file and the tree are marked read-only first, so the delete is shown to
            // remove read-only contents.
            tree.DirectoryDelete(true, false);
            Assert.False(tree.IsDirectory());

            // copy was deleted above, so GetSize on it fails with the argument error.
            Assert.Equal("引数が不正です。", Innermost(Assert.ThrowsAny<Exception>(() => SClsCommonFile.GetSize(copy))));
            // tree is already gone, and with true as the second flag, deleting it again throws.
            Assert.ThrowsAny<Exception>(() => tree.DirectoryDelete(true, true));
        }
    }
}
