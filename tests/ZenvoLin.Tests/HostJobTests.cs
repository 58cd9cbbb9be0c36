/*
 * Runs the Windows-host helpers of SClsCommonUtil on a Unix-like system, using shell scripts,
 * /proc and chmod. The helpers are pointed at a cmd found in a folder above the test binaries
 * through ComSpec, or at a state folder through an environment variable. Each instance makes a
 * unique temp folder in its constructor and deletes it in Dispose. Failures are checked by joining
 * every message down the inner-exception chain, after asserting that the outer message starts with
 * the library's location prefix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Tests
{
    /// <summary>Jobs 14, 19, 24, 26 (NetTime), 27 and 28: the Windows host parts and their stand-ins.</summary>
    public class HostJobTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" format keeps parallel runs from sharing a folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ZenvoLinHost" + Guid.NewGuid().ToString("N"));

        public HostJobTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        private static string Chain(Exception ex)
        {
            // Every library failure reaches the test wrapped, and the outer message starts with
            // this prefix.
            Assert.StartsWith("発生場所：", ex.Message);
            StringBuilder sb = new StringBuilder();
            // Collects every message from the outermost to the innermost, one per line, so
            // Contains checks can match any level.
            for (; ex != null; ex = ex.InnerException) { sb.AppendLine(ex.Message); }
            return sb.ToString();
        }

        private static string Script(string paramDir, string paramName, string paramBody)
        {
            string strPath = Path.Combine(paramDir, paramName);
            // Writes a shell script with a shebang; chmod is awaited so the script is executable
            // before it is returned.
            File.WriteAllText(strPath, "#!/bin/sh\n" + paramBody + "\n");
            Process.Start("chmod", "+x \"" + strPath + "\"").WaitForExit();
            return strPath;
        }

        private static void WithVariable(string paramName, string paramValue, Action paramAction)
        {
            string strOld = Environment.GetEnvironmentVariable(paramName);
            // The old value is restored in finally even when the action fails; a null old value
            // removes the variable again.
            Environment.SetEnvironmentVariable(paramName, paramValue);
            try { paramAction(); }
            finally { Environment.SetEnvironmentVariable(paramName, strOld); }
        }

        private static void WithComSpec(Action paramAction)
        {
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the base directory until a folder contains stubs; TrimEnd('/') is
            // needed because the base directory ends with a slash, and otherwise GetDirectoryName
            // would return the same folder.
            while (!Directory.Exists(Path.Combine(strDir, "stubs"))) { strDir = Path.GetDirectoryName(strDir.TrimEnd('/')); }
            WithVariable("ComSpec", Path.Combine(strDir, "stubs", "ComSpec", "cmd"), paramAction);
        }

        [Fact]
        public void BatchExecute_ReturnsExitCode_OrMinValueAfterTimeout()
        {
            // A Japanese folder over 260 bytes long: ConvPath's short-path call needs a bigger buffer.
            string strDir = Path.Combine(_dir, "バッチ" + new string('a', 120), "実行" + new string('b', 120));
            Directory.CreateDirectory(strDir);
            // BatchExecute returns the script's exit code, here 3.
            Assert.Equal(3, SClsCommonUtil.BatchExecute(Script(strDir, "exit3.sh", "exit 3"), ProcessWindowStyle.Hidden, 10000));
            // With false, ConvPath returns the existing long folder unchanged.
            Assert.Equal(strDir, SClsCommonUtil.ConvPath(strDir, false));

            // Past the time-out: int.MinValue, and the batch is ended before it writes its file.
            Assert.Equal(int.MinValue, SClsCommonUtil.BatchExecute(Script(strDir, "slow.sh", "sleep 1\necho x > done.txt"), ProcessWindowStyle.Hidden, 200));
            // Waits longer than the script would need, so a script still running would have
            // written done.txt by now.
            System.Threading.Thread.Sleep(1500);
            Assert.False(File.Exists(Path.Combine(strDir, "done.txt")));

            // A missing script file is refused with the argument error.
            Assert.Contains("引数が不正です。", Chain(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.BatchExecute(Path.Combine(strDir, "none.sh")))));
            // ConvPath with its default argument fails on a path that does not exist.
            Assert.Contains("パスの変換に失敗。", Chain(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.ConvPath(Path.Combine(strDir, "none.sh")))));
        }

        [Fact]
        public void MachineLogin_ReadsSessionsOfLocalhost()
        {
            // The stand-in reports the caller's session, which is this process's session.
            string strStat = File.ReadAllText("/proc/self/stat");
            // Parsing starts after the last ')' so spaces in the command name don't shift the
            // fields; the fields then run state, ppid, pgrp, session, so index 3 is the session.
            int intSession = int.Parse(strStat.Substring(strStat.LastIndexOf(')') + 2).Split(' ')[3]);
            WithComSpec(() =>
            {
                Assert.Equal(intSession, SClsCommonUtil.GetMachineActiveId("localhost"));
                Assert.True(SClsCommonUtil.IsMachineLogin("127.0.0.1"));
                // The user name is matched without regard to case.
                Assert.True(SClsCommonUtil.IsMachineLogin("localhost", Environment.UserName.ToUpper()));
                Assert.False(SClsCommonUtil.IsMachineLogin("localhost", "someone-else"));
                // An invalid machine name gives -1, and IsMachineLogin gives false.
                Assert.Equal(-1, SClsCommonUtil.GetMachineActiveId("local host"));
                Assert.False(SClsCommonUtil.IsMachineLogin("local host"));
            });
        }

        [Fact]
        public void NetTime_ReturnsThisMachinesTime()
        {
            WithComSpec(() =>
            {
                // The returned time must be within 5 s of the local clock.
                Assert.InRange(SClsCommonUtil.NetTime(@"\\localhost"), DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(5));
                // A name that can't be a machine is skipped and the address is tried.
                Assert.InRange(SClsCommonUtil.NetTime("no such name", "127.0.0.1"), DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(5));
                // When no name answers, the result is the default DateTime.
                Assert.Equal(new DateTime(), SClsCommonUtil.NetTime("no such name"));
            });
        }

        [Fact]
        public void ServiceControl_StartsAndStopsService()
        {
            string strState = Path.Combine(_dir, "ZenvoSvc");
            // Service state is kept in a file named after the service, in the folder given by
            // ZENVOLIN_SERVICES_DIR.
            File.WriteAllText(strState, "Stopped");
            WithVariable("ZENVOLIN_SERVICES_DIR", _dir, () =>
            {
                // Without the second argument the service is started; with true it is stopped.
                SClsCommonUtil.ServiceControl("ZenvoSvc");
                Assert.Equal("Running", File.ReadAllText(strState));
                SClsCommonUtil.ServiceControl("ZenvoSvc", true);
                Assert.Equal("Stopped", File.ReadAllText(strState));
                // An unknown service name fails, and the message names it.
                Assert.Contains("サービスが存在しません。[NoSvc]", Chain(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.ServiceControl("NoSvc"))));
            });
        }

        [Fact]
        public void CreateShortcut_ForFileAndFolder()
        {
            string strFile = Path.Combine(_dir, "a.txt");
            // A folder path with a trailing separator still produces a link named after the last
            // segment, sub.lnk.
            string strFolder = Path.Combine(_dir, "sub") + Path.DirectorySeparatorChar;
            string strOut = Path.Combine(_dir, "out");
            File.WriteAllText(strFile, "x");
            Directory.CreateDirectory(strFolder);
            Directory.CreateDirectory(strOut);

            string strLink = SClsCommonUtil.CreateShortcut(strFile, strOut);
            // The link is named after the target with .lnk added, and placed in the output folder.
            Assert.Equal(Path.Combine(strOut, "a.txt.lnk"), strLink);
            // The link file records the target on a TargetPath= line.
            Assert.Contains("TargetPath=" + strFile, File.ReadAllText(strLink));

            strLink = SClsCommonUtil.CreateShortcut(strFolder, strOut);
            Assert.Equal(Path.Combine(strOut, "sub.lnk"), strLink);
            Assert.Contains("TargetPath=" + strFolder, File.ReadAllText(strLink));

            // A target that does not exist is refused with the argument error.
            Assert.Contains("引数が不正です。", Chain(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.CreateShortcut(Path.Combine(_dir, "none"), strOut))));
        }

        // Job 14: user32 is the Windows desktop's; here the calls fail and are caught as written.
        [Fact]
        public void WindowCalls_FailQuietlyWithoutWindowsDesktop()
        {
            using (var objForm = new System.Windows.Forms.Form())
            {
                objForm.Show();
                SClsCommonUtil.GetActiveWindowHandle();
                SClsCommonUtil.WindowActive(objForm.Handle);
                SClsCommonUtil.WindowFlash(objForm);
                // A zero handle is passed as well, and it does not throw.
                SClsCommonUtil.WindowFlash(IntPtr.Zero);
            }
            // A null form is the one case that throws.
            Assert.Contains("引数が不正です。", Chain(Assert.ThrowsAny<Exception>(() => SClsCommonUtil.WindowFlash((System.Windows.Forms.Form)null))));
        }
    }
}
