/*
 * Tests the log singleton, ZIP compression and expansion, and the argument checks of the 7-Zip
 * wrapper, using real files in folders under the running program's directory. The log writes in
 * the background, so tests poll the dated log file until the expected line appears, and disposing
 * the singletons starts the log's cleanup of old files. ZIP tests build a small tree with Japanese
 * names and binary data, compress it several ways, expand it and compare every file byte for byte.
 * AssertRefused searches the whole exception chain for the expected message.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Tests
{
    public class ZipLogJobTests
    {
        /// <summary>
        /// Requires exactly System.Exception with the location prefix, then joins every message
        /// down the InnerException chain so the expected text may sit at any depth.
        /// </summary>
        private static void AssertRefused(Action action, string message)
        {
            var ex = Assert.Throws<Exception>(action);
            Assert.StartsWith("発生場所：", ex.Message);
            var messages = "";
            for (Exception e = ex; e != null; e = e.InnerException) messages += e.Message;
            Assert.Contains(message, messages);
        }

        // Waits for the flush timer: the lines of the log file once one ends with text.
        private static string[] WaitForLine(string path, string text)
        {
            // Tries up to 50 times, 100 ms apart, for about five seconds. Sleeping in the loop's
            // iterator means continue still waits before the next try.
            for (var i = 0; i < 50; i++, Thread.Sleep(100))
            {
                if (!File.Exists(path)) continue;
                // FileShare.ReadWrite allows the read while the logger still has the file open for
                // writing.
                using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.GetEncoding(932)))
                {
                    // Splitting on both CR and LF and dropping empty entries gives one element per
                    // line, whatever the line ending.
                    var lines = reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Any(l => l.EndsWith(text))) return lines;
                }
            }
            throw new Exception(text + " not written to " + path);
        }

        // Job 16: a single buffered line reaches Log/yyyyMMdd.log by the timer; empty text is not written.
        [Fact]
        public void Log_TimerWritesBufferedLine()
        {
            var log = STClsCommonLog.GetInstance();
            var path = Path.Combine(SClsCommonDirectory.GetPathRunning(), "Log", DateTime.Now.ToString("yyyyMMdd") + ".log");
            // GUID suffixes keep these lines distinct from anything already in today's file.
            var first = "ログ一" + Guid.NewGuid().ToString("N");
            var second = "ログ二" + Guid.NewGuid().ToString("N");
            log.Output(first);
            // Waiting here means first is already on disk before anything else is written.
            WaitForLine(path, first);
            // If the empty text or the bare line break had produced a line, even a prefix, the
            // second-to-last line would not end with first.
            log.Output("");
            log.Output("\r\n");
            log.Output(second);
            var lines = WaitForLine(path, second);
            Assert.EndsWith(first, lines[lines.Length - 2]);
            Assert.EndsWith(second, lines[lines.Length - 1]);
        }

        // Job 16: on dispose the log keeps the 60 newest dated files and drops empty ones.
        [Fact]
        public void Log_KeepsSixtyFiles()
        {
            // Writing a line makes sure the log singleton exists before the old files are planted.
            STClsCommonLog.GetInstance().Output("保存数");
            var dir = Path.Combine(SClsCommonDirectory.GetPathRunning(), "Log");
            var start = new DateTime(2000, 1, 1);
            // Plants 62 dated files starting 1 Jan 2000, plus an empty file dated the day before,
            // all older than today's file.
            var made = Enumerable.Range(0, 62).Select(i => Path.Combine(dir, start.AddDays(i).ToString("yyyyMMdd") + ".log")).ToList();
            made.ForEach(p => File.WriteAllText(p, "x\n"));
            var empty = Path.Combine(dir, "19991231.log");
            File.WriteAllText(empty, "");
            try
            {
                // The count before disposal includes today's file and any leftovers, and more than
                // 61 shows the cleanup had something to remove.
                var before = Directory.GetFiles(dir, "????????.log").Length;
                SClsCommonUtil.DisposeSingleton();
                Assert.Equal(60, Directory.GetFiles(dir, "????????.log").Length);
                Assert.True(before > 61);
                Assert.False(File.Exists(empty));
                // With only today's file and these 62 present, the 60 kept are today's file and
                // made[3] to made[61], so made[0] goes and made[61] stays.
                Assert.False(File.Exists(made[0]));
                Assert.True(File.Exists(made[61]));
            }
            finally
            {
                // The empty file is added so it is removed if a check failed before the cleanup
                // ran. FileDelete must tolerate files the cleanup already deleted.
                made.Add(empty);
                made.ForEach(p => p.FileDelete(true));
            }
        }

        private static void AssertSameFiles(string src, string[] written)
        {
            Assert.NotNull(written);
            var files = Directory.GetFiles(src, "*", SearchOption.AllDirectories);
            Assert.Equal(files.Length, written.Length);
            foreach (var file in files)
            {
                // The relative name is cut at the parent folder's length, so it keeps the source
                // folder's own name. Each written path must end with exactly one such name.
                var name = file.Substring(Path.GetDirectoryName(src).Length);
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(written.Single(w => w.EndsWith(name))));
            }
        }

        // Job 20: zip with and without a password, a self-extractor, and back.
        [Fact]
        public void Zip_CompressExpand()
        {
            var dir = Path.Combine(SClsCommonDirectory.GetPathRunning(), "ZipJobTest");
            // Deleting the fixed folder first keeps leftovers from an earlier run from satisfying
            // the checks.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            var src = Path.Combine(dir, "データ");
            Directory.CreateDirectory(Path.Combine(src, "下位"));
            File.WriteAllBytes(Path.Combine(src, "テスト.txt"), Encoding.GetEncoding(932).GetBytes("あいう"));
            File.WriteAllBytes(Path.Combine(src, "下位", "値.bin"), new byte[] { 0, 1, 2, 255 });
            // The archive is named from what follows the last '\' (Windows paths; MONO_IOMAP maps them).
            var win = dir.Replace('/', '\\') + "\\";

            Assert.True(SClsCommonUtil.ZipCompress(src, win + "平文.zip"));
            Assert.True(SClsCommonUtil.ZipCompress(src, win + "暗号.zip", "pass"));
            AssertSameFiles(src, SClsCommonUtil.ZipExpand(Path.Combine(dir, "平文.zip"), Path.Combine(dir, "出力1")));
            AssertSameFiles(src, SClsCommonUtil.ZipExpand(Path.Combine(dir, "暗号.zip"), Path.Combine(dir, "出力2"), "pass"));
            // A wrong password gives null rather than an exception.
            Assert.Null(SClsCommonUtil.ZipExpand(Path.Combine(dir, "暗号.zip"), Path.Combine(dir, "出力3"), "wrong"));

            // Without a password (AES was once set regardless, so this failed).
            Assert.True(SClsCommonUtil.ZipCompress(new[] { src }, win + "自己解凍", null, true));
            var exe = Path.Combine(dir, "自己解凍.exe");
            Assert.Equal("MZ", Encoding.ASCII.GetString(File.ReadAllBytes(exe), 0, 2));
            // The self-extractor expands like an ordinary zip.
            AssertSameFiles(src, SClsCommonUtil.ZipExpand(exe, Path.Combine(dir, "出力4")));

            // A missing source or a missing archive is a parameter error. Writing onto the
            // existing 平文.zip with the last flag false is refused with its own message.
            AssertRefused(() => SClsCommonUtil.ZipCompress(Path.Combine(dir, "無い"), win + "無い.zip"), "引数が不正です。");
            AssertRefused(() => SClsCommonUtil.ZipCompress(src, win + "平文.zip", null, false, false), "Zipファイルが存在します。");
            AssertRefused(() => SClsCommonUtil.ZipExpand(Path.Combine(dir, "無い.zip"), Path.Combine(dir, "出力5")), "引数が不正です。");
        }

        // Job 21: 7-Zip needs cmd.exe and the 7-Zip programs; only its checks before the batch run here.
        [Fact]
        public void Zip7_RefusesBadArguments()
        {
            var missing = Path.Combine(SClsCommonDirectory.GetPathRunning(), "無い");
            // The single-argument form and a null destination are refused as parameter errors. A
            // destination given with a missing source reaches the existence check instead, and the
            // root folder is refused on its own.
            AssertRefused(() => SClsCommonUtil.ZipCompress7(missing), "引数が不正です。");
            AssertRefused(() => SClsCommonUtil.ZipCompress7(new[] { missing }, null), "引数が不正です。");
            AssertRefused(() => SClsCommonUtil.ZipCompress7(new[] { missing }, missing.Replace('/', '\\') + ".zip"), "圧縮対象が存在しません。");
            AssertRefused(() => SClsCommonUtil.ZipCompress7("/"), "ルートフォルダの圧縮はできません。");
        }
    }
}
