/*
 * Folder helpers built on System.IO: existence and root checks, trailing-separator normalisation,
 * and name, parent and root lookup. It also creates fresh temporary work folders, lists removable
 * drives, and creates, deletes, copies, sets attributes on and makes shortcuts for folders. Most
 * methods check input through SClsCommonUtil.IsNullValue or IsDirectory and throw
 * ExCommonParameter inside their own try. Every such catch rewraps the exception as a plain
 * Exception whose message carries the method location, so callers always receive Exception with
 * the original as InnerException. Attribute bit changes and .lnk writing are handed to the
 * internal helpers of SClsCommonFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// 静的クラス(SClsCommonDirectory)。
    ///     フォルダ操作の定義
    /// </summary>
    public static class SClsCommonDirectory
    {
        #region 判定
        /// <summary>
        /// フォルダが存在するか
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <returns>true:存在する</returns>
        public static bool IsDirectory(this string paramPath)
        {
            // The short circuit keeps null-like values away from Directory.Exists, so they yield
            // false instead of throwing.
            return !SClsCommonUtil.IsNullValue(paramPath) && Directory.Exists(paramPath);
        }

        /// <summary>
        /// ドライブのルートフォルダか
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <returns>true:ルート</returns>
        public static bool IsRoot(string paramPath)
        {
            try
            {
                // The check throws inside the try, so even a bad argument arrives wrapped in the
                // same message format as I/O errors.
                if (SClsCommonUtil.IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                // Only a drive root has no parent. For example, "C:\" gives true and "C:\data"
                // gives false. A relative path is resolved against the current directory first.
                return new DirectoryInfo(paramPath).Parent == null;
            }
            catch (Exception ex)
            {
                // The wrapper message is built from the declaring type and method name, the
                // stack-trace line fragment, the exception type name, a separator line and the
                // original message.
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // Takes only the trailing line-number fragment of the trimmed stack trace, which
                // is the last frame's. When no line information matches, Value is empty and this
                // line of the message is blank.
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                // Keeps the original exception as InnerException, so its type and full stack
                // remain available.
                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region パス
        /// <summary>
        /// パス末の区切り文字を調整
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <param name="paramRemove">true:区切り文字を除く false:区切り文字を付ける</param>
        public static void PathSeparator(ref string paramPath, bool paramRemove = false)
        {
            // Null-like input is left unchanged and raises no error.
            if (SClsCommonUtil.IsNullValue(paramPath)) { return; }
            // Removes all trailing separators of both kinds, so "C:\data\/" becomes "C:\data".
            string strPath = paramPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (paramRemove)
            {
                // ルートは区切り文字を残す
                paramPath = (strPath.Length < 1 || strPath.EndsWith(Path.VolumeSeparatorChar.ToString())) ? paramPath : strPath;
            }
            else
            {
                // Always leaves exactly one primary separator at the end, so "C:\data//" becomes
                // "C:\data\".
                paramPath = strPath + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// フォルダ名を取得(ルートはルートそのもの)
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <returns>フォルダ名</returns>
        public static string GetName(string paramPath)
        {
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                DirectoryInfo objInfo = new DirectoryInfo(paramPath);
                // A root returns its full form, such as "C:\", rather than Name. Any other path
                // returns its last segment, whether or not the folder exists.
                return objInfo.Parent == null ? objInfo.Root.FullName : objInfo.Name;
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// 親フォルダのパスを取得
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <returns>親フォルダパス(ルートはnull)</returns>
        public static string GetPathParent(string paramPath)
        {
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                DirectoryInfo objParent = new DirectoryInfo(paramPath).Parent;
                // A root gives null instead of throwing. Otherwise the parent comes back as an
                // absolute path.
                return objParent == null ? null : objParent.FullName;
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// ルートフォルダのパスを取得
        /// </summary>
        /// <param name="paramPath">パス</param>
        /// <returns>ルートパス</returns>
        public static string GetPathRoot(string paramPath)
        {
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                // GetFullPath runs first, so a relative path takes the current directory's drive.
                // For example, "data\a.txt" with current directory "D:\work" gives "D:\".
                return Path.GetPathRoot(Path.GetFullPath(paramPath));
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// 実行フォルダ(プログラムのあるフォルダ)を取得
        /// </summary>
        /// <returns>実行フォルダパス</returns>
        public static string GetPathRunning()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// 作業フォルダを新規作成して取得(呼出毎に別の空フォルダ、使用後は呼出元で削除)
        /// </summary>
        /// <returns>作業フォルダパス</returns>
        public static string GetPathWork()
        {
            try
            {
                // The GUID in "N" format is 32 hex digits without hyphens, so each call gets a new
                // folder under Temp plus the name of the assembly containing this class. The
                // caller owns the folder and must delete it.
                string strPath = Path.Combine(Path.GetTempPath(), Assembly.GetExecutingAssembly().GetName().Name, Guid.NewGuid().ToString("N"));
                // Also creates the shared assembly-name folder above it on first use.
                Directory.CreateDirectory(strPath);
                return strPath;
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// リムーバブルドライブのルート一覧を取得
        /// </summary>
        /// <param name="paramIsReady">true:使用可能なドライブのみ</param>
        /// <returns>ルートパス一覧</returns>
        public static string[] GetDriveRemovable(bool paramIsReady)
        {
            try
            {
                List<string> lstDrive = new List<string>();
                foreach (DriveInfo objDrive in DriveInfo.GetDrives())
                {
                    // When paramIsReady is false, drives that are not ready are listed too, so
                    // their roots may not be accessible.
                    if (objDrive.DriveType == DriveType.Removable && (!paramIsReady || objDrive.IsReady))
                    {
                        // Adds the drive's root path, for example "E:\".
                        lstDrive.Add(objDrive.RootDirectory.FullName);
                    }
                }
                // Returns an empty array, not null, when no removable drive matches.
                return lstDrive.ToArray();
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region 操作
        /// <summary>
        /// フォルダを作成(途中のフォルダも作成)
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <param name="paramExistError">true:既に存在すればエラー</param>
        public static void DirectoryCreate(string paramPath, bool paramExistError)
        {
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                // An existing folder either raises an error, when paramExistError is true, or
                // makes the call a no-op.
                if (IsDirectory(paramPath))
                {
                    if (paramExistError) { throw new ExCommonSystem("フォルダが既に存在します。[{0}]", paramPath); }
                    return;
                }
                // Creates every missing intermediate folder along the path.
                Directory.CreateDirectory(paramPath);
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// フォルダを削除(読み取り専用のファイルも削除)
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <param name="paramRecursive">true:配下も削除</param>
        /// <param name="paramNotExistError">true:存在しなければエラー</param>
        public static void DirectoryDelete(this string paramPath, bool paramRecursive, bool paramNotExistError)
        {
            try
            {
                // A null or empty path counts as missing, so it follows the same error-or-return
                // rule.
                if (!IsDirectory(paramPath))
                {
                    if (paramNotExistError) { throw new ExCommonNotFound("フォルダ"); }
                    return;
                }
                if (paramRecursive)
                {
                    // Sets every file and subfolder under the folder to Normal first, so read-only
                    // entries do not make the recursive delete fail.
                    foreach (string strPath in Directory.GetFileSystemEntries(paramPath, "*", SearchOption.AllDirectories))
                    {
                        File.SetAttributes(strPath, FileAttributes.Normal);
                    }
                }
                // Sets the folder's own attributes to a plain Directory, which clears any
                // read-only or hidden flag on it. Without paramRecursive the delete below still
                // fails if the folder is not empty.
                File.SetAttributes(paramPath, FileAttributes.Directory);
                Directory.Delete(paramPath, paramRecursive);
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// フォルダを配下ごとコピー
        /// </summary>
        /// <param name="paramSource">コピー元フォルダ</param>
        /// <param name="paramDest">コピー先フォルダ</param>
        /// <param name="paramOverwrite">true:上書きする</param>
        public static void DirectoryCopy(string paramSource, string paramDest, bool paramOverwrite)
        {
            try
            {
                // The source must be an existing folder and the destination a non-empty path.
                if (!IsDirectory(paramSource) || SClsCommonUtil.IsNullValue(paramDest)) { throw new ExCommonParameter(); }
                // Does nothing if the destination already exists, so copying into an existing
                // folder merges contents.
                Directory.CreateDirectory(paramDest);
                foreach (string strFile in Directory.GetFiles(paramSource))
                {
                    // With paramOverwrite false, an existing destination file makes File.Copy
                    // throw. Files copied before that point remain.
                    File.Copy(strFile, Path.Combine(paramDest, Path.GetFileName(strFile)), paramOverwrite);
                }
                foreach (string strDir in Directory.GetDirectories(paramSource))
                {
                    // Each recursion level has its own catch, so a failure three levels down
                    // arrives wrapped three extra times. Each wrapper adds its own location
                    // header.
                    DirectoryCopy(strDir, Path.Combine(paramDest, Path.GetFileName(strDir)), paramOverwrite);
                }
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// フォルダの属性を設定(nullは変更しない)
        /// </summary>
        /// <param name="paramPath">フォルダパス</param>
        /// <param name="paramReadOnly">読み取り専用</param>
        /// <param name="paramHidden">隠し</param>
        public static void SetAttribute(string paramPath, bool? paramReadOnly, bool? paramHidden)
        {
            try
            {
                if (!IsDirectory(paramPath)) { throw new ExCommonParameter(); }
                DirectoryInfo objInfo = new DirectoryInfo(paramPath);
                // Only the read-only and hidden bits change, and a null argument leaves that bit
                // as it is. All other attribute bits are written back unchanged.
                objInfo.Attributes = SClsCommonFile.ChangeAttribute(objInfo.Attributes, paramReadOnly, paramHidden);
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// フォルダのショートカットを作成
        /// </summary>
        /// <param name="paramPathTarget">ターゲットフォルダ</param>
        /// <param name="paramOutputDir">出力先フォルダ(nullはデスクトップ)</param>
        /// <returns>ショートカットフルパス</returns>
        public static string CreateShortcut(string paramPathTarget, string paramOutputDir = null)
        {
            try
            {
                if (!IsDirectory(paramPathTarget)) { throw new ExCommonParameter(); }
                // The shortcut is named after the folder with trailing separators and volume
                // separators trimmed. For example, root "C:\" gives "C" and the file "C.lnk", and
                // "D:\data" gives "data.lnk".
                return SClsCommonFile.SaveShortcut(paramPathTarget, GetName(paramPathTarget).TrimEnd(Path.DirectorySeparatorChar, Path.VolumeSeparatorChar), paramOutputDir);
            }
            catch (Exception ex)
            {
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }
        #endregion
    }
}
