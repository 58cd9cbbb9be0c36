/*
 * Static helpers for a Windows Forms program. They reset controls, compute a sort key from a
 * control's tab index and nesting depth, cut strings by byte position, return the current time as
 * a number, bring windows forward or flash them through Win32 calls, convert paths, stop
 * processes, run batches, control services, build colours and encode passwords. The methods stand
 * alone; the few links are WindowActive polling GetActiveWindowHandle, Space building on
 * StringRepeat, and PasswordEncode2 building on PasswordEncode and a temporary file. Every method
 * ends in the same catch block, so callers get a plain Exception describing the failure and must
 * read InnerException to find the original type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using ZenvoLin.Class.Error;

namespace ZenvoLin.Class.Static
{
    public static partial class SClsCommonUtil
    {
        #region SResetControl
        /// <summary>
        /// The ref parameter is never reassigned, so the caller's variable still refers to the same
        /// control afterwards.
        /// </summary>
        public static void ClearControl(ref NumericUpDown prmretNumericUpDown)
        {
            try
            {
                // A null control raises ExCommonParameter, which the catch block below then wraps
                // like any other failure.
                if (prmretNumericUpDown == null) { throw new ExCommonParameter(); }
                // Clearing the Text as well as setting Value to 0 keeps the displayed text from
                // lagging behind the value. When 0 lies outside Minimum..Maximum, the nearest
                // bound is set instead.
                prmretNumericUpDown.Text = String.Empty;
                // Worked example: with Minimum 5 and Maximum 10, Max(0, 5) is 5 and Min(5, 10) is
                // 5, so the value becomes 5. With Minimum -10 and Maximum -1, Max(0, -10) is 0 and
                // Min(0, -1) is -1, so the value becomes -1.
                prmretNumericUpDown.Value = Math.Min(Math.Max(0, prmretNumericUpDown.Minimum), prmretNumericUpDown.Maximum);
            }
            catch (Exception ex)
            {
                // Each method in this class builds its error message the same way: the declaring
                // class and method name, the trailing line fragment of the stack trace, the
                // exception type name, a divider and the original message. The combined text is
                // then rethrown.
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                // The pattern only matches when the trimmed stack trace ends in the localized "行
                // N" line marker. Without line information, Match yields an empty Value and that
                // line of the message stays blank.
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                // The original exception is passed as InnerException, so its type and full stack
                // trace stay reachable even though the outer type is always Exception.
                throw new Exception(strExceptionMessage, ex);
            }
        }

        /// <summary>
        /// コンボボックスの項目とデータソースを消去
        /// </summary>
        public static void ClearControl(ref ComboBox prmretComboBox)
        {
            try
            {
                if (prmretComboBox == null) { throw new ExCommonParameter(); }
                // バインド中は Items.Clear できないため、先にデータソースを外す
                prmretComboBox.DataSource = null;
                // Once DataSource is null the Items collection belongs to the control again, so
                // this Clear empties it without the binding refilling it.
                prmretComboBox.Items.Clear();
                // Text is cleared separately, so the edit portion of the box also ends up empty
                // and does not keep the last shown entry.
                prmretComboBox.Text = String.Empty;
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }

        /// <summary>
        /// リストボックスの項目とデータソースを消去
        /// </summary>
        public static void ClearControl(ref ListBox prmretListBox)
        {
            try
            {
                if (prmretListBox == null) { throw new ExCommonParameter(); }
                // バインド中は Items.Clear できないため、先にデータソースを外す
                prmretListBox.DataSource = null;
                // Unlike the ComboBox overload, no Text is reset here; only the bound source and
                // the items are removed.
                prmretListBox.Items.Clear();
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region SGetTabIndex
        /// <summary>
        /// 画面部品のTabIndexと親部品の階層数から並び順の値を返す
        /// </summary>
        /// <param name="paramCtrl"></param>
        /// <returns></returns>
        public static long GetTabIndex(Control paramCtrl)
        {
            try
            {
                if (paramCtrl == null) { throw new ExCommonParameter(); }

                // TabIndex is looked up by reflection on the runtime type, so a subclass that
                // declares its own public TabIndex property is read through that property.
                PropertyInfo pTabIndexProperty = paramCtrl.GetType().GetProperty("TabIndex", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.Public);
                if (pTabIndexProperty == null)
                {
                    // The message includes the control's Name only when one is set, so unnamed
                    // controls are reported by type alone.
                    if (IsNullValue(paramCtrl.Name))
                    {
                        throw new ExCommonSystem("画面部品にTabIndexプロパティが存在しません。[部品:{0}]", paramCtrl.GetType().Name);
                    }
                    else
                    {
                        throw new ExCommonSystem("画面部品にTabIndexプロパティが存在しません。[部品:{0}][部品名:{1}]", paramCtrl.GetType().Name, paramCtrl.Name);
                    }
                }

                // The property value is unboxed to int, so the cast holds only while the found
                // TabIndex property is of type int.
                int intTabIndex = (int)pTabIndexProperty.GetValue(paramCtrl, null);
                // A negative tab index is treated as unknown and raises ExCommonSystem instead of
                // producing a key.
                if (intTabIndex < 0)
                {
                    throw new ExCommonSystem("基本タブインデックスが不明。");
                }

                // Counts how many ancestors lie above the control, up to the top-level parent; the
                // count is the nesting depth used below.
                Control pParent = paramCtrl;
                int intStep = 0;
                while (pParent.Parent != null)
                {
                    pParent = pParent.Parent;
                    intStep++;
                }

                // A control with no parent has depth 0 and gets its plain TabIndex back, without
                // the power-of-ten term.
                if (intStep < 1)
                {
                    return intTabIndex;
                }

                // The depth adds a power of ten in front of the tab index. For example, TabIndex 3
                // inside a panel on a form has depth 2 and gives 10^2 + 3 = 103, while TabIndex 3
                // placed directly on the form gives 10 + 3 = 13.
                return (long)Math.Pow(10, intStep) + intTabIndex;
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region SStringSubstringByte
        /// <summary>
        /// バイトと文字列の位置を指定して文字列を分割
        /// </summary>
        /// <param name="paramValue"></param>
        /// <param name="paramStartIndex"></param>
        /// <param name="paramByte"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string StringSubstringByte(string paramValue, int paramStartIndex = -1, int paramByte = -1)
        {
            try
            {
                // Null or empty input, as IsNullValue judges it, raises ExCommonParameter. It is
                // not returned as is.
                if (IsNullValue(paramValue)) { throw new ExCommonParameter(); }
                // Both arguments below 1 mean no cut at all, which is what the default arguments
                // (-1, -1) give, so the original string comes back unchanged.
                if (paramStartIndex < 1 && paramByte < 1)
                {
                    return paramValue;
                }

                // Positions and lengths are counted in bytes of this encoding rather than in
                // characters, so a character taking two bytes uses up two positions.
                Encoding pEncode = SClsCommonInfo.GCST_ENCODE_SHIFT_JIS;
                byte[] abyteValue = pEncode.GetBytes(paramValue);
                if (abyteValue == null || abyteValue.Length < 1)
                {
                    throw new ExCommonSystem("バイト分割に失敗。");
                }

                int intLength = abyteValue.Length;
                int intLastIndex = intLength - 1;
                // A start position past the last byte is rejected; a start of 0 or below is never
                // rejected because it means "from the beginning".
                if (paramStartIndex > 0 && paramStartIndex > intLastIndex)
                {
                    throw new ExCommonSystem("開始位置が不正。");
                }

                // Start values below 1 are folded to 0, so an explicit start of 0 behaves the same
                // as leaving it unset.
                paramStartIndex = paramStartIndex < 1 ? 0 : paramStartIndex;
                int intByte = -1;
                // When the requested range runs past the end, the length is clipped to the
                // remaining bytes. Example, if each letter takes one byte: "abcdef" has 6 bytes
                // and a last index of 5. Start 2 with length 10 gives 2 + 10 - 1 = 11 > 5, so the
                // length becomes 6 - 2 = 4 and the result is "cdef".
                if (paramStartIndex > 0 && paramByte > 0)
                {
                    if (intLastIndex < paramStartIndex + paramByte - 1)
                    {
                        intByte = intLength - paramStartIndex;
                    }
                    else
                    {
                        intByte = paramByte;
                    }
                }
                else if (paramStartIndex < 1 && paramByte > 0)
                {
                    // With no start given, a length longer than the whole byte array is clipped to
                    // the array length, so "abc" with length 10 returns all of "abc".
                    if (intLength < paramByte)
                    {
                        intByte = intLength;
                    }
                    else
                    {
                        intByte = paramByte;
                    }
                }
                else if (paramStartIndex > 0 && paramByte < 1)
                {
                    // A start with no length takes everything from the start to the end; "abcdef"
                    // with start 2 gives 4 bytes, "cdef".
                    intByte = intLength - paramStartIndex;
                }

                // intByte is always set by one of the three branches above, because the case where
                // both start and length are unset has already returned.
                return pEncode.GetString(abyteValue, paramStartIndex, intByte);
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region SSpace
        /// <summary>
        /// 指定した長さのスペースを返す
        /// </summary>
        /// <param name="paramLen"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string Space(int paramLen)
        {
            try
            {
                // A length of 0 or below raises an exception instead of returning an empty string,
                // so callers must check for 0 themselves.
                if (paramLen < 1) { throw new ExCommonParameter(); }
                // StringRepeat takes the count first and the text second.
                return StringRepeat(paramLen, " ");
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region GetActiveWindowHandle
        /// <summary>
        /// Returns the handle of the active window, or IntPtr.Zero when the call fails. The caller
        /// cannot tell a failure from "no active window".
        /// </summary>
        public static IntPtr GetActiveWindowHandle()
        {
            try
            {
                try
                {
                    return GetActiveWindow();
                }
                catch (Exception ex)
                {
                    // Any exception from the native call is discarded here, so the outer catch is
                    // reached only if this handler itself throws.
                    GC.ReRegisterForFinalize(ex); ex = null;
                    return IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SGetDateTimeValue
        public static long GetDateTimeValue()
        {
            try
            {
                // The "yyyyMMddHHmmss" pattern yields a 14-digit number, so later times compare as
                // larger numbers, which is well within the range of long.
                return long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region SMilliSecond

        /// <summary>
        /// 現在日時をミリ秒までの数値(yyyyMMddHHmmssfff)で返す
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public static long GetMilliSecond()
        {
            try
            {
                // The added "fff" makes a 17-digit value, still below the 19 digits a long can
                // hold. Two calls within the same millisecond return the same number.
                return long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SGetParentForm

        /// <summary>
        /// 引数の画面部品が張り付いている親画面を返す
        /// </summary>
        /// <param name="paramControl"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static Form GetParentForm(Control paramControl)
        {
            try
            {
                if (paramControl == null) { throw new ExCommonParameter(); }

                // The walk starts at the parent, not at the control itself, so passing a Form
                // returns the Form that contains it, or null for a top-level form.
                Control pCtrlParent = paramControl.Parent;
                while (true)
                {
                    if (pCtrlParent == null)
                    {
                        break;
                    }
                    else if (pCtrlParent is Form)
                    {
                        return (Form)pCtrlParent;
                    }
                    pCtrlParent = pCtrlParent.Parent;
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
            // Reached only when the walk finds no Form among the ancestors; a control that is not
            // yet placed on a form gives null here.
            return null;
        }
        #endregion
        #region SIsPathRemovables

        /// <summary>
        /// 引数のパスがリムーバブルパスか
        /// </summary>
        /// <param name="paramPath"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool IsPathRemovables(string paramPath)
        {
            try
            {
                if (IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                // A file path is replaced by its folder, so files and folders are both judged by
                // the drive they sit on.
                if (SClsCommonFile.IsFile(paramPath))
                {
                    paramPath = SClsCommonFile.FileDirectory(paramPath);
                }
                else if (!SClsCommonDirectory.IsDirectory(paramPath))
                {
                    // A path that is neither an existing file nor an existing directory is an
                    // error, not a false result.
                    throw new Exception("引数がファイル、またはディレクトリではありません。");
                }

                // With no removable drives reported, the answer is false without looking at the
                // path root.
                string[] astrDrives = SClsCommonDirectory.GetDriveRemovable(false);
                if (astrDrives == null || astrDrives.Length < 1)
                {
                    return false;
                }

                // An empty root, for example from a path with no drive part, makes the answer
                // false rather than an error.
                string strPathRoot = SClsCommonDirectory.GetPathRoot(paramPath);
                if (IsNullValue(strPathRoot))
                {
                    return false;
                }

                foreach (string strDrive in astrDrives)
                {
                    // The root and the drive names are compared without case, as Windows paths
                    // are, so "e:\" matches "E:\".
                    if (strPathRoot.Equals(strDrive, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }

        /// <summary>
        /// パスを短い形式(8.3形式、cmdへ引用符無しで渡せる形)、または長い形式に変換する
        /// </summary>
        /// <param name="paramPath">ファイル、またはフォルダのパス</param>
        /// <param name="paramShort">true:短い形式 false:長い形式</param>
        /// <returns>変換後のパス</returns>
        public static string ConvPath(string paramPath, bool paramShort = true)
        {
            try
            {
                if (IsNullValue(paramPath)) { throw new ExCommonParameter(); }

                // 260 characters is the initial buffer; longer results are handled by the second
                // call below.
                StringBuilder sbPath = new StringBuilder(260);
                // GetShortPathName and GetLongPathName return the copied length without the
                // terminating null on success, the needed size including the null when the buffer
                // is too small, and 0 on failure.
                uint uintLen = paramShort ? GetShortPathName(paramPath, sbPath, (uint)sbPath.Capacity) : GetLongPathName(paramPath, sbPath, (uint)sbPath.Capacity);
                // バッファ不足の時は必要な文字数(終端含む)が返る
                if (uintLen > sbPath.Capacity)
                {
                    // Example: if the converted path needs 300 characters, the first call returns
                    // 301. The buffer is rebuilt with capacity 301, and the second call returns
                    // 300.
                    sbPath = new StringBuilder((int)uintLen);
                    uintLen = paramShort ? GetShortPathName(paramPath, sbPath, (uint)sbPath.Capacity) : GetLongPathName(paramPath, sbPath, (uint)sbPath.Capacity);
                }
                // 0 means the conversion failed, for example when the path does not exist; a size
                // still above capacity means the second call also did not fit. Both cases raise
                // ExCommonSystem.
                if (uintLen == 0 || uintLen > sbPath.Capacity)
                {
                    throw new ExCommonSystem("パスの変換に失敗。[{0}]", paramPath);
                }
                return sbPath.ToString();
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SWindowActive

        /// <summary>
        /// 引数のハンドルのウインドウをアクティブにする
        /// </summary>
        /// <param name="paramHandle"></param>
        /// <remarks></remarks>
        public static void WindowActive(IntPtr paramHandle)
        {
            try
            {
                try
                {
                    // The window is first restored from the minimized or maximized state, so that
                    // SetForegroundWindow brings it to the front in its normal size.
                    ShowWindowAsync(paramHandle, SW_RESTORE);
                    long lngActiveStart = GetBootMilliSecond();
                    do
                    {
                        // Activation is retried in a loop because SetForegroundWindow does not
                        // always make the window active at once.
                        SetForegroundWindow(paramHandle);
                        IntPtr hWnd = GetActiveWindowHandle();
                        // A zero handle from GetActiveWindowHandle, which also covers a failed
                        // call, just leads to another try.
                        if (!hWnd.Equals(IntPtr.Zero))
                        {
                            if (paramHandle.Equals(hWnd))
                            {
                                return;
                            }
                        }
                        long lngActiveEnd = GetBootMilliSecond();
                        // Tries activation again and again until the window is foreground or about
                        // 5 seconds pass, counted in milliseconds since boot.
                        if (Math.Abs(lngActiveStart - lngActiveEnd) > 5000L)
                        {
                            return;
                        }
                    } while (true);
                }
                catch (Exception ex)
                {
                    // Any failure during activation is discarded, so the method returns quietly
                    // and the caller cannot tell whether the window became active.
                    GC.ReRegisterForFinalize(ex); ex = null;
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SWindowFlash

        /// <summary>
        /// 引数の画面情報のウインドウを点滅させる
        /// </summary>
        /// <param name="paramForm"></param>
        /// <remarks></remarks>
        public static void WindowFlash(Form paramForm)
        {
            try
            {
                if (paramForm == null) { throw new ExCommonParameter(); }

                try
                {
                    // Reading Handle gives the form's native window handle; any failure in the
                    // flash is discarded, so only a null form reaches the outer error path.
                    WindowFlash(paramForm.Handle);
                }
                catch (Exception ex)
                {
                    GC.ReRegisterForFinalize(ex); ex = null;
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        public static void WindowFlash(IntPtr paramHandle)
        {
            try
            {
                // A zero handle returns without flashing and without an error.
                if (paramHandle.Equals(IntPtr.Zero))
                {
                    return;
                }

                try
                {
                    FLASHWINFO pInfo = new FLASHWINFO();
                    // cbSize must hold the size of the structure itself before FlashWindowEx is
                    // called.
                    pInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(pInfo));
                    pInfo.hwnd = paramHandle;
                    // In Win32, FLASHW_ALL flashes both the caption and the taskbar button, and
                    // FLASHW_TIMERNOFG keeps flashing until the window comes to the foreground.
                    pInfo.dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG;
                    // The largest count is used, so the flashing is ended by the window coming to
                    // the foreground rather than by the count running out.
                    pInfo.uCount = uint.MaxValue;
                    // A timeout of 0 makes Windows use the default cursor blink rate between
                    // flashes.
                    pInfo.dwTimeout = 0u;
                    FlashWindowEx(ref pInfo);
                }
                catch (Exception ex)
                {
                    GC.ReRegisterForFinalize(ex); ex = null;
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SProcessKill

        /// <summary>
        /// プロセスに対して強制終了、クローズ、破棄を順に行う
        /// </summary>
        /// <param name="prmretProcess"></param>
        /// <remarks></remarks>
        internal static void ProcessKill(ref Process prmretProcess)
        {
            try
            {
                // A null process is accepted and ignored, so repeated cleanup calls are harmless.
                if (prmretProcess == null)
                {
                    return;
                }

                // The steps Kill, Close and Dispose run in this order, each in its own try, so an
                // exception in one step, such as Kill on a process that has already exited, does
                // not skip the later steps.
                bool blnExec = true;
                int intStep = 0;
                while (blnExec)
                {
                    try
                    {
                        switch (intStep)
                        {
                            case 0:
                                prmretProcess.Kill();
                                break;
                            case 1:
                                prmretProcess.Close();
                                break;
                            case 2:
                                prmretProcess.Dispose();
                                break;
                            default:
                                blnExec = false;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Step failures are discarded and the loop goes on to the next step.
                        GC.ReRegisterForFinalize(ex); ex = null;
                    }
                    // After step 2 the counter reaches 3, the default branch clears blnExec, and
                    // the loop ends.
                    intStep += 1;
                }
                GC.ReRegisterForFinalize(prmretProcess);
                // The caller's variable is cleared through ref, so it no longer refers to the
                // disposed process.
                prmretProcess = null;
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
            finally
            {
                // Clearing the reference again in finally means the caller's variable is null even
                // when the outer catch rethrows.
                prmretProcess = null;
            }

        }

        /// <summary>
        /// バッチを実行して終了コードを返す(タイムアウト時はint.MinValue、プロセスは終了させる)
        /// </summary>
        /// <param name="paramBatchPath">バッチファイルのパス</param>
        /// <param name="paramWindowStyle">ウィンドウの表示状態</param>
        /// <param name="paramTimeoutMilliSecond">タイムアウト(ミリ秒、1未満は無制限)</param>
        /// <returns>終了コード</returns>
        public static int BatchExecute(string paramBatchPath, ProcessWindowStyle paramWindowStyle = ProcessWindowStyle.Hidden, int paramTimeoutMilliSecond = -1)
        {
            // The batch helper is declared outside the try so that finally can dispose it whether
            // Execute returns or throws.
            ClsCommonCallBatch clsBatch = null;
            try
            {
                clsBatch = new ClsCommonCallBatch();
                // The exit code, the window style and the timeout rules are all handled by
                // ClsCommonCallBatch.Execute; this method only adds disposal and the common error
                // wrapping.
                return clsBatch.Execute(paramBatchPath, paramWindowStyle, paramTimeoutMilliSecond);
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
            finally
            {
                // The helper is null only if its constructor threw, in which case there is nothing
                // to dispose.
                if (clsBatch != null)
                {
                    clsBatch.Dispose();
                    clsBatch = null;
                }
            }
        }
        #endregion

        #region SRgb

        /// <summary>
        /// 引数の値から色を取得する
        /// </summary>
        /// <param name="paramRed"></param>
        /// <param name="paramGreen"></param>
        /// <param name="paramBlue"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static Color Rgb(int paramRed, int paramGreen, int paramBlue)
        {
            try
            {
                // Each channel is clamped to 0..255 before Color.FromArgb, which would otherwise
                // reject the value. Example: (-5, 300, 128) becomes (0, 255, 128).
                paramRed = paramRed < 1 ? 0 : paramRed > 255 ? 255 : paramRed;
                paramGreen = paramGreen < 1 ? 0 : paramGreen > 255 ? 255 : paramGreen;
                paramBlue = paramBlue < 1 ? 0 : paramBlue > 255 ? 255 : paramBlue;

                return Color.FromArgb(paramRed, paramGreen, paramBlue);
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }

        /// <summary>
        /// 2色の中間色を取得する
        /// </summary>
        /// <param name="paramColor1"></param>
        /// <param name="paramColor2"></param>
        /// <returns></returns>
        public static Color CreateIntermediateColor(Color paramColor1, Color paramColor2)
        {
            try
            {
                // Each channel, alpha included, is the integer mean with the fraction dropped.
                // Example: red 10 and 11 gives 10, and alpha 255 and 0 gives 127.
                return Color.FromArgb((paramColor1.A + paramColor2.A) / 2,
                                      (paramColor1.R + paramColor2.R) / 2,
                                      (paramColor1.G + paramColor2.G) / 2,
                                      (paramColor1.B + paramColor2.B) / 2);
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SGetFullUserName

        /// <summary>
        /// ドメイン名.ユーザ名の形式でログインユーザ名を返す
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string GetFullUserName()
        {
            try
            {
                // An empty user name is an error; an empty domain only drops the domain part.
                if (IsNullValue(Environment.UserName))
                {
                    throw new ExCommonSystem("ユーザ名が不明。");
                }
                if (IsNullValue(Environment.UserDomainName))
                {
                    return Environment.UserName;
                }
                else
                {
                    // A dot joins domain and user rather than a backslash, so domain WORKGROUP and
                    // user admin give "WORKGROUP.admin".
                    return string.Format("{0}.{1}", Environment.UserDomainName, Environment.UserName);
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion
        #region SServiceControl

        /// <summary>
        /// 指定したサービスを開始/停止する
        /// </summary>
        /// <param name="paramService"></param>
        /// <param name="paramStop"></param>
        /// <remarks></remarks>
        public static void ServiceControl(string paramService, bool paramStop = false)
        {
            // Declared outside the try so that finally can close and dispose the controller on
            // every path.
            ServiceController pController = null;
            try
            {
                if (IsNullValue(paramService)) { throw new ExCommonParameter(); }

                try
                {
                    // Creating the controller does not check the service yet; a missing service
                    // shows up as InvalidOperationException when Status is first read.
                    pController = new ServiceController(paramService);
                    // A running service is stopped only when paramStop is true; if it is asked to
                    // start, nothing happens.
                    if (pController.Status == ServiceControllerStatus.Running)
                    {
                        if (paramStop)
                        {
                            pController.Stop();
                            pController.WaitForStatus(ServiceControllerStatus.Stopped);
                        }
                    }
                    else if (pController.Status == ServiceControllerStatus.Stopped)
                    {
                        // A stopped service is started only when paramStop is false; a stop
                        // request on a stopped service does nothing.
                        if (!paramStop)
                        {
                            pController.Start();
                            pController.WaitForStatus(ServiceControllerStatus.Running);
                        }
                    }
                    else if (pController.Status == ServiceControllerStatus.StartPending)
                    {
                        // A pending start is first allowed to finish, and the service is stopped
                        // afterwards if asked. WaitForStatus has no timeout here, so this blocks
                        // until the state is reached.
                        pController.WaitForStatus(ServiceControllerStatus.Running);
                        if (paramStop)
                        {
                            pController.Stop();
                            pController.WaitForStatus(ServiceControllerStatus.Stopped);
                        }
                    }
                    else if (pController.Status == ServiceControllerStatus.StopPending)
                    {
                        // A pending stop is allowed to finish before any restart, because Start
                        // would fail while the service is still stopping.
                        pController.WaitForStatus(ServiceControllerStatus.Stopped);
                        if (!paramStop)
                        {
                            pController.Start();
                            pController.WaitForStatus(ServiceControllerStatus.Running);
                        }
                    }
                    else
                    {
                        // Any other state, such as paused or pause pending, raises ExCommonSystem
                        // naming the service.
                        throw new ExCommonSystem("サービス状態が不明。[{0}]", paramService);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // Every InvalidOperationException from this block is reported as a missing
                    // service, including ones raised by Start, Stop or WaitForStatus.
                    GC.ReRegisterForFinalize(ex); ex = null;
                    throw new ExCommonSystem("サービスが存在しません。[{0}]", paramService);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
            finally
            {
                if (pController != null)
                {
                    // Close and then Dispose release the controller's handle to the service
                    // control manager on both the success and the failure path.
                    pController.Close();
                    pController.Dispose();
                    GC.ReRegisterForFinalize(pController);
                    pController = null;
                }
            }
        }
        #endregion

        #region SStringsSplit
        /// <summary>
        /// Splits an array into consecutive chunks of at most paramSplitLength items, keeping their
        /// order.
        /// </summary>
        public static string[][] StringsSplit(string[] paramValue, int paramSplitLength)
        {
            try
            {
                // A null or empty array and a chunk length below 1 are all rejected with
                // ExCommonParameter.
                if (paramValue == null || paramValue.Length < 1 || paramSplitLength < 1)
                {
                    throw new ExCommonParameter();
                }

                List<string[]> p分割用List = new List<string[]>();

                // Only arrays longer than the chunk length are copied into new chunks.
                if (paramValue.Length > paramSplitLength)
                {
                    // Example: five items a to e with chunk length 2 give [a, b], [c, d], [e];
                    // only the last chunk may be shorter.
                    for (int intIndexList = 0; intIndexList < paramValue.Length; intIndexList += paramSplitLength)
                    {
                        List<string> p結果用List = new List<string>();
                        // The inner loop stops at the chunk length or at the end of the source,
                        // whichever comes first, which is what makes the last chunk short.
                        for (
                            int intLoopCount = 0, intIndexValue = intIndexList;
                            intIndexValue < paramValue.Length && intLoopCount < paramSplitLength;
                            intLoopCount++, intIndexValue++)
                        {
                            p結果用List.Add(paramValue[intIndexValue]);
                        }
                        p分割用List.Add(p結果用List.ToArray());
                    }
                }
                else
                {
                    // An array no longer than the chunk length is returned as the single chunk
                    // without copying, so changes to that chunk also change the caller's array.
                    p分割用List.Add(paramValue);
                }

                return p分割用List.ToArray();
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region SSetGridColor

        /// <summary>
        /// DataGridViewの全セルの文字色と背景色を指定した色にする
        /// </summary>
        /// <param name="prmretGrid"></param>
        /// <param name="paramForeColor"></param>
        /// <param name="paramBackColor"></param>
        /// <remarks></remarks>
        public static void SetGridColor(ref DataGridView prmretGrid, Color paramForeColor = default(Color), Color paramBackColor = default(Color))
        {
            try
            {
                if (prmretGrid == null) { throw new ExCommonParameter(); }
                // A grid with no rows returns without doing anything; it is not an error.
                if (prmretGrid.Rows == null || prmretGrid.Rows.Count < 1 || prmretGrid.RowCount < 1)
                {
                    return;
                }

                // The defaults for both colours are default(Color), which equals Color.Empty, so
                // an omitted colour falls back to the grid's default cell style.
                Color pForeColor = paramForeColor.Equals(Color.Empty) ? prmretGrid.DefaultCellStyle.ForeColor : paramForeColor;
                Color pBackColor = paramBackColor.Equals(Color.Empty) ? prmretGrid.DefaultCellStyle.BackColor : paramBackColor;
                foreach (DataGridViewRow pRow in prmretGrid.Rows)
                {
                    // Every cell in every row gets its own style colours, which override the
                    // column and grid styles for those cells.
                    if (pRow.Cells != null && pRow.Cells.Count >= 1)
                    {
                        foreach (DataGridViewCell pCell in pRow.Cells)
                        {
                            pCell.Style.ForeColor = pForeColor;
                            pCell.Style.BackColor = pBackColor;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }
        #endregion

        #region SIsPasswordValidChar
        /// <summary>
        /// Checks that a password contains only printable ASCII characters.
        /// </summary>
        public static bool IsPasswordValidChar(string paramPassword)
        {
            try
            {
                if (IsNullValue(paramPassword)) { throw new ExCommonParameter(); }
                // The range 0x21 to 0x7E covers the visible ASCII characters from '!' to '~' but
                // not the space, so "abc!" passes while "ab c" and any full-width character fail.
                return Regex.IsMatch(paramPassword, "^[\\x21-\\x7E]{1,}$");
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
        }

        /// <summary>
        /// Returns digits made from the file-encoded form of PasswordEncode's result, followed by a
        /// check digit.
        /// </summary>
        public static string PasswordEncode2(string paramPassword)
        {
            string strDir = null;
            StreamWriter pWrite = null;
            FileStream pFileIn = null;
            try
            {
                if (IsNullValue(paramPassword)) { throw new ExCommonParameter(); }

                // The first stage comes from PasswordEncode; an empty result raises
                // ExCommonSystem.
                string strValue = PasswordEncode(paramPassword);
                if (IsNullValue(strValue))
                {
                    throw new ExCommonSystem("暗号化に失敗。");
                }

                // The work folder must already exist, because it is used as the place for the
                // temporary file.
                strDir = SClsCommonDirectory.GetPathWork();
                if (IsNullValue(strDir) || !SClsCommonDirectory.IsDirectory(strDir))
                {
                    throw new ExCommonSystem("作業用フォルダが不明。");
                }
                SClsCommonDirectory.PathSeparator(ref strDir, false);
                // The file is named after the current time down to milliseconds, for a name that
                // differs from one call to the next.
                string strFile = strDir + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt";

                pWrite = SClsCommonFile.FileOpenWrite(strFile, false, true, false);
                pWrite.Write(strValue);
                // The writer is closed before FileEncode so that the text is flushed to disk and
                // the file is no longer held open.
                CloseStream(ref pWrite);
                // FileEncode rewrites the file in place using the keyword constant; the bytes read
                // back below are its output.
                SClsCommonFile.FileEncode(strFile, SClsCommonInfo.ICST_USER_PASSWORD_KEYWORD);

                // The whole encoded file is read into memory as raw bytes.
                pFileIn = new FileStream(strFile, FileMode.Open, FileAccess.Read);
                byte[] abyteValue = new byte[pFileIn.Length];
                pFileIn.Read(abyteValue, 0, abyteValue.Length);
                CloseStream(ref pFileIn);

                List<string> p結果用List = new List<string>();
                foreach (byte bValue in abyteValue)
                {
                    // The format width is the digit count of byte.MaxValue, "255", so each byte
                    // becomes exactly three digits: 7 becomes "007" and 200 stays "200". This
                    // fixed width lets the digit string be split back into bytes.
                    p結果用List.Add(bValue.ToString(StringRepeat(byte.MaxValue.ToString("0").Length, "0")));
                }
                string strEncode = string.Join(string.Empty, p結果用List.ToArray());
                // The check digit from GetCheckDigit is appended after all the byte digits.
                string strCheckDigit = GetCheckDigit(strEncode);

                return strEncode + strCheckDigit;
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Empty;

                strExceptionMessage = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + "--------------------------------------------------" + Environment.NewLine;
                strExceptionMessage = strExceptionMessage + ex.Message;
                throw new Exception(strExceptionMessage, ex);
            }
            finally
            {
                CloseStream(ref pFileIn);
                CloseStream(ref pWrite);
                // finally closes both streams again and passes the whole work folder, not just the
                // temporary file, to DirectoryDelete on both the success and the failure path.
                if (!IsNullValue(strDir) && SClsCommonDirectory.IsDirectory(strDir))
                {
                    SClsCommonDirectory.DirectoryDelete(strDir, true, false);
                }
            }
        }
        #endregion
    }
}
