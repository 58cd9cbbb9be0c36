/*
 * Static helper methods used across the program: Win32 declarations for path conversion, window
 * flashing and window showing, plus small utilities for repeating strings, testing for empty
 * values, counting encoded bytes, releasing objects, timing, reading version numbers, testing
 * boxed types and computing month boundary dates. Every method wraps its body in the same
 * try/catch, which builds a text header from the current method name, the line marker found at the
 * end of the stack trace and the exception type, then throws a new System.Exception that carries
 * the original as InnerException. A caller therefore never sees the original exception type
 * directly, only through InnerException. Some helpers depend on others: StringRepeat uses
 * IsNullValue, IsNullValue uses IsEmptyDate, and GetFirstDay and GetLastDay fall back to the
 * current-month helpers when given an empty date. None of the methods keep state between calls;
 * the date helpers read DateTime.Now on each call.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.EnumCommon;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// 静的クラス(SClsCommonUtil)。
    ///     非インスタンスクラスの定義
    /// </summary>
    /// <remarks>
    ///     新規作成:2012/08/27
    /// </remarks>
    public static partial class SClsCommonUtil
    {
        #region DllImport

        #region kernel32.dll
        /// <summary>
        /// Win32 call that writes the short form of lpszLongPath into the StringBuilder, whose
        /// capacity must be passed as cchBuffer; it returns the number of characters written
        /// without the terminator, the required buffer size when the buffer is too small, and 0 on
        /// failure. CharSet.Auto picks the Unicode entry point on current Windows.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private extern static uint GetShortPathName(
                [MarshalAs(UnmanagedType.LPTStr)]string lpszLongPath,
                [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath,
                uint cchBuffer);

        /// <summary>
        /// Counterpart that expands the path in lpszLongPath to its long form; the output goes into
        /// the parameter named lpszShortPath, with the same return convention: written length,
        /// required size when too small, 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private extern static uint GetLongPathName(
                [MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath,
                [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath,
                uint cchBuffer);
        #endregion
        #region user32.dll
        /// <summary>
        /// Takes the FLASHWINFO by reference; the struct's cbSize must already hold its marshalled
        /// size or the call does nothing useful.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Either argument may be null to match any class or any title; the result is IntPtr.Zero
        /// when no top-level window matches.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Returns false when Windows declines to move the window to the foreground, so callers
        /// should check the result rather than assume focus changed.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Posts the show request to the thread that owns the window instead of waiting for it, so
        /// it does not block on a window of another process; nCmdShow takes one of the SW_
        /// constants below.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// True while the window is minimized.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// The library name has no extension; the loader appends .dll. The result is the active
        /// window attached to the calling thread's message queue, or IntPtr.Zero when there is
        /// none.
        /// </summary>
        [DllImport("user32")]
        static extern IntPtr GetActiveWindow();
        /// <summary>
        /// Declared as int, so a visible window gives a nonzero value; test against 0 rather than
        /// 1.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int IsWindowVisible(IntPtr hWnd);
        #endregion

        #region FlashWindowシリーズ
        /// <summary>
        /// Bit flags for FLASHWINFO.dwFlags: 0 stops flashing and restores the window, 1 flashes
        /// the caption, 2 flashes the taskbar button, and 3 is the OR of 1 and 2.
        /// </summary>
        private const uint FLASHW_STOP = 0;
        private const uint FLASHW_CAPTION = 1;
        private const uint FLASHW_TRAY = 2;
        private const uint FLASHW_ALL = 3;
        /// <summary>
        /// 4 keeps flashing until a FLASHW_STOP call; 12 contains that 4 bit plus bit 8 and flashes
        /// until the window comes to the foreground. Flags combine with OR, for example 3 | 12 = 15
        /// flashes caption and button until the window is activated.
        /// </summary>
        private const uint FLASHW_TIMER = 4;
        private const uint FLASHW_TIMERNOFG = 12;

        /// <summary>
        /// FlashWindowEx に渡す点滅情報
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            /// <summary>
            /// Must be set to Marshal.SizeOf of this struct before the call; the Sequential layout
            /// keeps the fields in the order the Win32 structure expects.
            /// </summary>
            public uint cbSize;
            /// <summary>
            /// Handle of the window to flash, for example one returned by FindWindow.
            /// </summary>
            public IntPtr hwnd;
            /// <summary>
            /// OR of the FLASHW_ constants above.
            /// </summary>
            public uint dwFlags;
            /// <summary>
            /// Number of times to flash the window.
            /// </summary>
            public uint uCount;
            /// <summary>
            /// Milliseconds between flashes; 0 uses the system cursor blink rate.
            /// </summary>
            public uint dwTimeout;
        }
        #endregion
        #region 表示方法シリーズ
        /// <summary>
        /// Values for the nCmdShow argument of ShowWindowAsync; SW_MAXIMIZE and SW_SHOWMAXIMIZED
        /// share the value 3, so either name gives the same result.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_MAXIMIZE = 3;
        private const int SW_MINIMIZE = 6;
        /// <summary>
        /// Restores a minimized or maximized window to its normal size and position and activates
        /// it, which is the value to use after IsIconic returns true.
        /// </summary>
        private const int SW_RESTORE = 9;
        private const int SW_SHOW = 5;
        private const int SW_SHOWDEFAULT = 10;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWMINIMIZED = 2;
        /// <summary>
        /// This value and SW_SHOWNA and SW_SHOWNOACTIVATE show the window without activating it, so
        /// the current foreground window keeps the focus.
        /// </summary>
        private const int SW_SHOWMINNOACTIVE = 7;
        private const int SW_SHOWNA = 8;
        private const int SW_SHOWNOACTIVATE = 4;
        private const int SW_SHOWNORMAL = 1;
        #endregion

        #endregion

        #region "プライベート変数定義"

        #endregion

        #region "プロパティ定義"

        #endregion

        #region "メソッド定義"

        #region "public"

        /// <summary>
        /// クラスのInstance作成
        /// </summary>
        /// <returns>object</returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
		private static object GetInstance()
        {

#pragma warning disable 219
            ConstructorInfo instConstructor = null;
#pragma warning disable 219

            try
            {
                // GetConstructor with an empty Type array searches for a public parameterless
                // instance constructor of this class.
                instConstructor = typeof(SClsCommonUtil).GetConstructor(new Type[] { });
                // Passing null to Invoke supplies no arguments; the new object comes back typed as
                // object.
                return instConstructor.Invoke(null);
            }
            catch (Exception ex)
            {
                // This catch block is repeated in every method of the class: line one names the
                // class and method, using GetCurrentMethod, which inside the catch returns the
                // method that contains it.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                // The pattern matches the text 行 followed by spaces and digits at the very end of
                // the trimmed stack trace, which is the line marker of the last frame; since the
                // trace stops at the catching frame, that is the line in this method. When no line
                // information is present the match is empty and a blank line is appended instead.
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                // Only the short type name is written, without its namespace.
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                // The dashed line separates the header from the original message so the two parts
                // stay readable when messages are wrapped again by an outer caller.
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                // The original exception is kept as InnerException; code that needs the original
                // type must look there, because the thrown type is always plain System.Exception.
                throw new System.Exception(objErrMsg, ex);
            }
        }

        #region  "SubName"

        #region  "FunctionName"

        /// <summary>
        /// 日付間隔を書式文字に変換
        /// </summary>
        /// <param name="paramEnum"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        private static string ConvDateIntervalToChar(DateInterval paramEnum)
        {
            try
            {
                // Each arm compares the enum value with Equals and returns a fixed pattern string
                // for that interval.
                if (paramEnum.Equals(DateInterval.YEAR))
                {
                    return "yyyy";
                }
                else if (paramEnum.Equals(DateInterval.MONTH))
                {
                    // MONTH maps to "m" and MINUTE to "n", so the two stay distinct; keep these
                    // pairs in step with whatever consumes the returned text.
                    return "m";
                }
                else if (paramEnum.Equals(DateInterval.DAY))
                {
                    return "d";
                }
                else if (paramEnum.Equals(DateInterval.HOUR))
                {
                    return "h";
                }
                else if (paramEnum.Equals(DateInterval.MINUTE))
                {
                    return "n";
                }
                else if (paramEnum.Equals(DateInterval.SECOND))
                {
                    return "s";
                }
                else
                {
                    // Any DateInterval value not listed above ends here; the catch below turns it
                    // into a System.Exception whose InnerException is ExCommonParameter.
                    throw new ExCommonParameter();
                }
            }
            catch (Exception ex)
            {
                // The same header is built as in GetInstance, so a rejected interval reports this
                // method's name and line.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        
        #region 文字列操作

        /// <summary>
        /// 文字列繰り返し
        /// </summary>
        /// <param name="paramCnt"></param>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static string StringRepeat(int paramCnt, string paramValue)
        {
            try
            {
                // A count below 1, a null string or an empty string is rejected; because the
                // argument is a string, IsNullValue here only tests for null or "".
                if (paramCnt < 1 || IsNullValue(paramValue))
                {
                    throw new ExCommonParameter();
                }

                // The result starts empty and grows by one copy per pass.
                string strRetValue = string.Empty;

                // Runs exactly paramCnt times; for paramCnt 3 and "ab" the value goes "ab",
                // "abab", "ababab".
                for (var i = 0; i < paramCnt; i++)
                {
                    strRetValue += paramValue;
                }

                return strRetValue;
            }
            catch (Exception ex)
            {
                // An ExCommonParameter from the guard above reaches the caller as the
                // InnerException of the wrapped exception.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }


        #endregion 

        #region 値操作

        /// <summary>
        /// 値Nullチェック
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsNullValue(this object paramValue)
        {
            try
            {
                // The order of the tests matters: the null test comes first so ToString is never
                // called on null, DBNull.Value.Equals catches database nulls, and the ToString
                // test catches "" and any object whose text is empty. For example 0 gives "0" and
                // " " has length 1, so both count as not null.
                var retIsNull = paramValue == null ||
                                DBNull.Value.Equals(paramValue) ||
                                string.IsNullOrEmpty(paramValue.ToString());

                // Reached as a DateTime check only when none of the tests above matched; a
                // DateTime equal to new DateTime() is also treated as null, so a default date from
                // a record counts as empty.
                if (!retIsNull && paramValue != null && paramValue is DateTime)
                {
                    retIsNull = IsEmptyDate((DateTime)paramValue);
                }

                // Being an extension on object, this can be called as value.IsNullValue() on any
                // value, including a null reference.
                return retIsNull;
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion

        #region 不正値チェック
        
        /// <summary>
        /// 文字列バイト数
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static int StringByte(string paramValue)
        {
            try
            {
                // Counts how many bytes the string takes in the encoding held by
                // SClsCommonInfo.GCST_ENCODE_SHIFT_JIS, which can differ from the character count;
                // a null string makes GetByteCount throw ArgumentNullException, which the catch
                // below wraps.
                return SClsCommonInfo.GCST_ENCODE_SHIFT_JIS.GetByteCount(paramValue);
            }
            catch (Exception ex)
            {
                // The wrapped message names StringByte, so a null argument is traced back to this
                // method.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion

        #region 各インスタンス閉じる
        /// <summary>
        /// 各インスタンス閉じる
        /// </summary>
        /// <param name="prmretDataTable"></param>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static void CloseDataTable(ref DataTable prmretDataTable)
        {
            try
            {
                // A null reference does nothing, so a second call on the same variable returns at
                // once.
                if (!(prmretDataTable == null))
                {
                    // Dispose releases the table's resources first.
                    prmretDataTable.Dispose();
                    // ReRegisterForFinalize puts the object back on the finalization queue, so its
                    // finalizer can run again when it is collected.
                    GC.ReRegisterForFinalize(prmretDataTable);
                    // Because the parameter is passed by ref, this clears the caller's own
                    // variable, not just a local copy.
                    prmretDataTable = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// 各インスタンス閉じる
        /// </summary>
        /// <param name="prmretRecordset"></param>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static void CloseRecordset(ref ClsCommonRecordset prmretRecordset)
        {
            try
            {
                // Same sequence as CloseDataTable: nothing happens for null, otherwise dispose,
                // register again for finalization, and clear the caller's variable.
                if (!(prmretRecordset == null))
                {
                    // Dispose is called on ClsCommonRecordset, so whatever that type releases
                    // there is released here.
                    prmretRecordset.Dispose();
                    GC.ReRegisterForFinalize(prmretRecordset);
                    // After this line the caller's variable is null, so later null checks in the
                    // caller see the recordset as closed.
                    prmretRecordset = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// 各インスタンス閉じる
        /// </summary>
        /// <param name="prmretConverter"></param>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static void CloseConverter(ref ClsCommonDataSourceConvert prmretConverter)
        {
            try
            {
                // Nothing happens for null, so closing an unassigned or already closed converter
                // has no effect.
                if (!(prmretConverter == null))
                {
                    // The converter releases its resources through its own Dispose before the
                    // reference is dropped.
                    prmretConverter.Dispose();
                    GC.ReRegisterForFinalize(prmretConverter);
                    // Clearing the caller's variable through ref is what makes a repeated call a
                    // no-op.
                    prmretConverter = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion 

        /// <summary>
        /// ブートからの経過時間取得
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static int GetBootMilliSecond()
        {
            // TickCount counts milliseconds since boot and wraps to a negative value after about
            // 24.9 days; the mask clears only the sign bit, so for example a tick count of -5
            // becomes 2147483643. The result always lies from 0 to 2147483647, but it still jumps
            // when the counter wraps, so a difference between two readings taken across the wrap
            // is not elapsed time.
            try
            {
                //0x7FFFFFFF = 2147483647
                //0x7FFFFFFFと論理積を取っているのは、桁溢れしてマイナスになるのを防ぐため
                return System.Environment.TickCount & 0x7FFFFFFF;
            }
            catch (Exception ex)
            {
                // The wrapped message names GetBootMilliSecond if the tick count read fails.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }

        }

        #region 時間操作

        /// <summary>
        /// ウエイト処理
        /// </summary>
        /// <param name="paramMilliSecond"></param>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static void Wait(int paramMilliSecond = 1000)
        {
            // The default argument of 1000 gives a one-second pause when called with no argument.
            try
            {
                // 少なくとも0.001秒はWaitしてくれないと。
                if (paramMilliSecond < 1)
                {
                    // Zero and negative values return without sleeping; this also keeps -1 away
                    // from Thread.Sleep, where it means wait forever.
                    return;
                }

                // Blocks the calling thread for the whole time; on a UI thread the forms do not
                // repaint or respond until it returns.
                System.Threading.Thread.Sleep(paramMilliSecond);
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion

        #region 各バージョン

        /// <summary>
        /// 各バージョン
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static string GetBuildVersion()
        {
            try
            {
                // This reports the common language runtime version, not this program's version.
                // The fields are written in the order Major, Minor, Build, Revision.
                return string.Format("{0}.{1}.{2}.{3}",
                                                   Environment.Version.Major.ToString(),
                                                   Environment.Version.Minor.ToString(),
                                                   Environment.Version.Build.ToString(),
                                                   Environment.Version.Revision.ToString());
            }
            catch (Exception ex)
            {
                // The wrapped message names GetBuildVersion if reading the runtime version fails.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
         /// <summary>
        /// システムバージョン
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static string GetSystemVersion()
        {
            try
            {
                // This is the version of the assembly containing this class, the library itself,
                // not the calling executable. The same field order Major, Minor, Build, Revision
                // is used.
                var objAsmName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
                // The version is taken from the AssemblyName of the executing assembly, which is
                // the assembly that contains this class.
                System.Version vLibraryVer = objAsmName.Version;

                // An explicit four-field format is used, so the result always has four
                // dot-separated parts.
                return string.Format("{0}.{1}.{2}.{3}",
                                                    vLibraryVer.Major.ToString(),
                                                    vLibraryVer.Minor.ToString(),
                                                    vLibraryVer.Build.ToString(),
                                                    vLibraryVer.Revision.ToString()
                                                   );
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion

        #region 各型チェック

        #region 時間操作

        /// <summary>
        /// 日時In空チェック
        /// </summary>
        /// <param name="paramDate"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsEmptyDate(this DateTime paramDate)
        {
            try
            {
                // new DateTime() has 0 ticks, the same instant as DateTime.MinValue: midnight at
                // the start of year 1.
                var emptyDate = new DateTime();
                // DateTime.Equals compares ticks only, so the Kind is ignored, and any nonzero
                // time of day on that first day already counts as not empty.
                return paramDate.Equals(emptyDate);
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion 

        #region 文字列

        #region 値タイプ

        /// <summary>
        /// 文字列タイプ
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsTypeOfString(object paramValue)
        {
            try
            {
                // string and String name the same type, so both tests give the same answer; a null
                // argument gives false.
                return paramValue is string || paramValue is String;
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion

        #endregion 

        #region 時間操作

        /// <summary>
        /// 日付タイプ
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsTypeOfDate(this object paramValue)
        {
            try
            {
                // True only for a boxed DateTime; a date held as a string, a DateTimeOffset or
                // null gives false.
                return paramValue is DateTime;
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion 

        #region bool値タイプ

        /// <summary>
        /// bool値タイプ
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsTypeOfBool(this object paramValue)
        {
            try
            {
                // True only for a boxed bool; a string such as "true" or a number such as 1 gives
                // false.
                return paramValue is bool;
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion 

        #region 数字タイプ

        /// <summary>
        /// 数字タイプ
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsTypeOfNumber(object paramValue)
        {
            try
            {
                // Null returns false early; the type tests below would also give false for null.
                if (paramValue == null)
                {
                    return false;
                }

                // Each is test matches the exact boxed type; the list repeats keyword and
                // framework names of the same types, so it accepts short, int, long, ushort, uint,
                // ulong, float, double and decimal. A boxed byte or sbyte is not listed and
                // returns false, while a boxed 1.5 returns true.
                return paramValue is int ||
                          paramValue is long ||
                          paramValue is decimal ||
                          paramValue is double ||
                          paramValue is UInt32 ||
                          paramValue is UInt64 ||
                          paramValue is Decimal ||
                          paramValue is Single ||
                          paramValue is Int16 ||
                          paramValue is Int32 ||
                          paramValue is Int64 ||
                          paramValue is UInt16 ||
                          paramValue is UInt32 ||
                          paramValue is UInt64;
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion 

        #region 少数タイプ

        /// <summary>
        /// 少数タイプ
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static bool IsTypeOfDecimal(object paramValue)
        {
            try
            {
                // Accepts double, float and decimal only, so a boxed int such as 1 returns false
                // here even though IsTypeOfNumber returns true for it.
                return paramValue is double ||
                          paramValue is Single ||
                          paramValue is decimal ||
                          paramValue is Decimal;
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion 

        #endregion 

        #region 各月取得
        #region 今月
        /// <summary>
        /// 月初日時取得
        /// </summary>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetFirstDayThisMonth()
        {
            try
            {
                // Uses local time from DateTime.Now; the result is day 1 at 00:00 with Kind
                // Unspecified.
                return new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion 

        #region 先月

        /// <summary>
        /// 先月月初取得
        /// </summary>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetFirstDayLastMonth()
        {
            try
            {
                // Year and month are read from DateTime.Now separately, then adjusted by hand
                // instead of with AddMonths.
                int lngYear = DateTime.Now.Year;
                int lngMonth = DateTime.Now.Month;
                lngMonth -= 1;
                // When the current month is 1, subtracting 1 gives 0, so the year is decremented
                // and the month set to 12, which yields the first day of the previous year's last
                // month.
                if (lngMonth < 1)
                {
                    lngYear -= 1;
                    lngMonth = 12;
                }

                // The result is day 1 of the computed month at 00:00.
                return new System.DateTime(lngYear, lngMonth, 1);
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion 

        #region 月末

        /// <summary>
        /// 当月月末取得
        /// </summary>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetLastDayThisMonth()
        {
            try
            {
                // DaysInMonth supplies 28, 29, 30 or 31, for example 29 for month 2 of a leap
                // year. The time is 00:00, so a comparison such as value <= this result excludes
                // later times on the last day itself.
                return new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// 先月月末取得
        /// </summary>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetLastDayLastMonth()
        {
            try
            {
                // Same month step as GetFirstDayLastMonth, so the year changes only when the
                // current month is 1.
                int lngYear = DateTime.Now.Year;
                int lngMonth = DateTime.Now.Month;
                lngMonth -= 1;
                // Month 0 means the previous year's month 12.
                if (lngMonth < 1)
                {
                    lngYear -= 1;
                    lngMonth = 12;
                }
                // The last day is taken for the computed year and month, so leap years are
                // handled: month 2 gives 29 in a leap year and 28 otherwise.
                return new System.DateTime(lngYear, lngMonth, DateTime.DaysInMonth(lngYear, lngMonth));
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion 

        #region 来月

        /// <summary>
        /// 来月月初取得
        /// </summary>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetFirstDayNextMonth()
        {
            try
            {
                // Year and month are read from DateTime.Now and stepped forward by one month by
                // hand.
                int lngYear = DateTime.Now.Year;
                int lngMonth = DateTime.Now.Month;
                lngMonth += 1;
                // When the current month is 12, adding 1 gives 13, so the year is incremented and
                // the month set to 1.
                if (lngMonth > 12)
                {
                    lngYear += 1;
                    lngMonth = 1;
                }

                // The result is day 1 of the next month at 00:00.
                return new System.DateTime(lngYear, lngMonth, 1);
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// 来月月末取得
        /// </summary>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetLastDayNextMonth()
        {
            try
            {
                // The same forward step as GetFirstDayNextMonth is repeated here rather than
                // calling it.
                int lngYear = DateTime.Now.Year;
                int lngMonth = DateTime.Now.Month;
                lngMonth += 1;
                // Month 13 becomes month 1 of the following year.
                if (lngMonth > 12)
                {
                    lngYear += 1;
                    lngMonth = 1;
                }

                // DaysInMonth is evaluated for the already adjusted year and month, so a December
                // call returns the last day of the next year's first month.
                return new System.DateTime(lngYear, lngMonth, DateTime.DaysInMonth(lngYear, lngMonth));
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        #endregion

        #region 選択月

        /// <summary>
        /// 指定月の月初を取得
        /// </summary>
        /// <param name="paramDate"></param>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetFirstDay(DateTime paramDate = new DateTime())
        {
            try
            {
                #region パラメータ不正
                // The default argument new DateTime() counts as empty, so calling with no date, or
                // with DateTime.MinValue, falls back to the current month.
                if(IsEmptyDate(paramDate))
                {
                    // The fallback takes its date from DateTime.Now, not from the argument.
                    return GetFirstDayThisMonth();
                }
                #endregion
                #region 正常

                // Only year and month of the argument are kept; its day and time of day are
                // dropped and the Kind becomes Unspecified.
                return new System.DateTime(paramDate.Year, paramDate.Month, 1);

                #endregion
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        /// <summary>
        /// 指定月の月末を取得
        /// </summary>
        /// <param name="paramDate"></param>
        /// <returns>
        /// </returns>
        /// <remarks>
        /// 新規作成 2012/08/27
        /// </remarks>
        public static DateTime GetLastDay(DateTime paramDate = new DateTime())
        {
            try
            {
                #region パラメータ不正
                // As in GetFirstDay, an omitted or minimum date falls back to the current month.
                if (IsEmptyDate(paramDate))
                {
                    // The fallback result is the last day of the current month at 00:00.
                    return GetLastDayThisMonth();
                }
                #endregion
                #region 正常
                // The last day is computed for the argument's own year and month; for example any
                // date in month 2 of a leap year gives day 29 of that month at 00:00.
                return new System.DateTime(paramDate.Year, paramDate.Month, DateTime.DaysInMonth(paramDate.Year, paramDate.Month));

                #endregion
            }
            catch (Exception ex)
            {
                // The wrapped message names GetLastDay when building the date fails.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion


        #endregion 

        /// <summary>
        /// Overload for StreamWriter; like the other Close methods it takes the variable by ref so
        /// it can clear it.
        /// </summary>
        public static void CloseStream(ref StreamWriter prmretStream)
        {
            try
            {
                // A null writer does nothing, so a second call on the same variable has no effect.
                if (!(prmretStream == null))
                {
                    // Close writes any buffered text to the underlying stream before releasing it,
                    // so data written just before this call is not lost.
                    prmretStream.Close();
                    // Close already disposes the writer, so this call finds it closed.
                    prmretStream.Dispose();
                    // Registers the writer for finalization again after it has been disposed.
                    GC.ReRegisterForFinalize(prmretStream);
                    // Clears the caller's variable so later code sees the writer as closed.
                    prmretStream = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// Overload for FileStream, following the same close, dispose, finalization and clear
        /// sequence.
        /// </summary>
        public static void CloseStream(ref FileStream prmretStream)
        {
            try
            {
                // null は何もしない(2回目の呼出も同じ)
                if (!(prmretStream == null))
                {
                    // Close writes the stream's buffered bytes to the file and releases the file
                    // handle, so the file can be opened again afterwards.
                    prmretStream.Close();
                    prmretStream.Dispose();
                    // The object is put back on the finalization queue after being closed.
                    GC.ReRegisterForFinalize(prmretStream);
                    // The caller's variable becomes null through ref.
                    prmretStream = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// Overload for StreamReader with the same sequence as the writer overloads.
        /// </summary>
        public static void CloseStream(ref StreamReader prmretStream)
        {
            try
            {
                // null は何もしない(2回目の呼出も同じ)
                if (!(prmretStream == null))
                {
                    // Closing the reader also closes the stream it reads from, so that stream must
                    // not be used after this call.
                    prmretStream.Close();
                    prmretStream.Dispose();
                    // As in the other overloads, the reader is registered for finalization again.
                    GC.ReRegisterForFinalize(prmretStream);
                    // The caller's variable becomes null, so a repeated call does nothing.
                    prmretStream = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// コレクションを空にして閉じる(null は何もしない)
        /// </summary>
        public static void ClearCollection(ref System.Collections.Hashtable prmretCollection)
        {
            try
            {
                // A null collection is left as it is.
                if (!(prmretCollection == null))
                {
                    // Clear empties the instance itself, so any other reference to the same
                    // Hashtable also sees it empty afterwards.
                    prmretCollection.Clear();
                    // Only the caller's variable is set to null; the emptied Hashtable object is
                    // not disposed.
                    prmretCollection = null;
                }
            }
            catch (Exception ex)
            {
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }

        /// <summary>
        /// コレクションを空にして閉じる(null は何もしない)
        /// </summary>
        public static void ClearCollection(ref System.Collections.Stack prmretCollection)
        {
            try
            {
                // A null stack is left as it is, so repeated calls do nothing.
                if (!(prmretCollection == null))
                {
                    // Clear removes every item from the shared Stack instance, which other
                    // references to it also see.
                    prmretCollection.Clear();
                    // Through ref the caller's variable becomes null, matching the pattern of the
                    // Close methods.
                    prmretCollection = null;
                }
            }
            catch (Exception ex)
            {
                // The wrapped message names ClearCollection; both overloads share that name, so
                // the message does not show which collection type was involved.
                var objErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + System.Environment.NewLine;
                objErrMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                objErrMsg += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                objErrMsg += ("--------------------------------------------------" + System.Environment.NewLine);
                objErrMsg += ex.Message;

                throw new System.Exception(objErrMsg, ex);
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion

    }
}
