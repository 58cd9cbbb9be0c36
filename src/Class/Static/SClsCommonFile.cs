/*
 * File helpers: existence checks and opening text writers and readers in Shift-JIS or UTF-8. It
 * also deletes, copies and changes attributes of files, reads a file's name, folder, byte size and
 * line count, and searches folders. It can XOR-encode a file in place with a keyword and write
 * .lnk shortcuts through the WshShell COM object. The open methods hand back live streams that the
 * caller owns and must close; on failure they close the FileStream they created. Like the folder
 * helpers, most methods rewrap any exception as a plain Exception carrying the method location.
 * ChangeAttribute and SaveShortcut are internal so SClsCommonDirectory can reuse them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using IWshRuntimeLibrary;
using ZenvoLin.Class.Error;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// 静的クラス(SClsCommonFile)。
    ///     ファイル操作の定義(テキストはShift-JIS)
    /// </summary>
    public static class SClsCommonFile
    {
        #region 判定
        /// <summary>
        /// ファイルが存在するか
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <returns>true:存在する</returns>
        public static bool IsFile(this string paramPath)
        {
            // File is fully qualified because the imported IWshRuntimeLibrary namespace also
            // declares a File type.
            return !SClsCommonUtil.IsNullValue(paramPath) && System.IO.File.Exists(paramPath);
        }
        #endregion

        #region ストリーム
        /// <summary>
        /// 書込ストリームを開く(無ければ作成)
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramAppend">true:追記 false:上書き</param>
        /// <param name="paramShare">true:他からの読み書きを許可</param>
        /// <param name="paramUtf8">true:UTF-8 false:Shift-JIS</param>
        /// <returns>StreamWriter</returns>
        public static StreamWriter FileOpenWrite(this string paramPath, bool paramAppend = false, bool paramShare = false, bool paramUtf8 = false)
        {
            // Declared outside the try so the catch can close a stream that opened before a later
            // step failed.
            FileStream objStream = null;
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath)) { throw new ExCommonParameter(); }
                // Append creates a missing file and writes at its end, while Create truncates an
                // existing one. Sharing Read lets others read during writing, and ReadWrite lets
                // them write as well.
                objStream = new FileStream(paramPath, paramAppend ? FileMode.Append : FileMode.Create, FileAccess.Write, paramShare ? FileShare.ReadWrite : FileShare.Read);
                // The writer takes over the FileStream, so closing the returned writer also closes
                // the file.
                return new StreamWriter(objStream, paramUtf8 ? SClsCommonInfo.GCST_ENCODE_UTF8 : SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);
            }
            catch (Exception ex)
            {
                // Frees the file handle if the writer could not be built after the stream opened.
                SClsCommonUtil.CloseStream(ref objStream);
                string strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                throw new Exception(strException, ex);
            }
        }

        /// <summary>
        /// 読込ストリームを開く
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramShare">true:他からの読み書きを許可</param>
        /// <param name="paramUtf8">true:UTF-8 false:Shift-JIS</param>
        /// <returns>StreamReader</returns>
        public static StreamReader FileOpenRead(string paramPath, bool paramShare = false, bool paramUtf8 = false)
        {
            FileStream objStream = null;
            try
            {
                // Unlike the writer, this requires an existing file and reports a missing one as a
                // parameter error.
                if (!IsFile(paramPath)) { throw new ExCommonParameter(); }
                // The default FileShare.Read admits other readers but blocks writers while the
                // reader is open.
                objStream = new FileStream(paramPath, FileMode.Open, FileAccess.Read, paramShare ? FileShare.ReadWrite : FileShare.Read);
                return new StreamReader(objStream, paramUtf8 ? SClsCommonInfo.GCST_ENCODE_UTF8 : SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);
            }
            catch (Exception ex)
            {
                SClsCommonUtil.CloseStream(ref objStream);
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
        /// ファイルを削除
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramForce">true:読み取り専用でも削除</param>
        public static void FileDelete(this string paramPath, bool paramForce = false)
        {
            try
            {
                // A missing file is silently ignored, whereas FileCopy and GetSize raise an error.
                if (!IsFile(paramPath)) { return; }
                // Resetting to Normal drops read-only and any other flags so Delete is not
                // refused.
                if (paramForce) { System.IO.File.SetAttributes(paramPath, FileAttributes.Normal); }
                System.IO.File.Delete(paramPath);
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
        /// ファイルをコピー
        /// </summary>
        /// <param name="paramSource">コピー元ファイル</param>
        /// <param name="paramDest">コピー先ファイル</param>
        /// <param name="paramForce">true:読み取り専用のコピー先も上書き</param>
        /// <param name="paramOverwrite">true:上書きする</param>
        public static void FileCopy(this string paramSource, string paramDest, bool paramForce = false, bool paramOverwrite = false)
        {
            try
            {
                if (!IsFile(paramSource) || SClsCommonUtil.IsNullValue(paramDest)) { throw new ExCommonParameter(); }
                // Attributes are cleared only when both flags are set and the destination exists.
                // Force without overwrite changes nothing.
                if (paramForce && paramOverwrite && IsFile(paramDest)) { System.IO.File.SetAttributes(paramDest, FileAttributes.Normal); }
                // With paramOverwrite false, an existing destination makes File.Copy throw.
                System.IO.File.Copy(paramSource, paramDest, paramOverwrite);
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
        /// ファイルの属性を設定(nullは変更しない)
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramReadOnly">読み取り専用</param>
        /// <param name="paramHidden">隠し</param>
        public static void SetAttribute(string paramPath, bool? paramReadOnly, bool? paramHidden)
        {
            try
            {
                if (!IsFile(paramPath)) { throw new ExCommonParameter(); }
                System.IO.File.SetAttributes(paramPath, ChangeAttribute(System.IO.File.GetAttributes(paramPath), paramReadOnly, paramHidden));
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
        /// 属性の読み取り専用・隠しを変更(nullは変更しない)
        /// </summary>
        internal static FileAttributes ChangeAttribute(FileAttributes paramAttributes, bool? paramReadOnly, bool? paramHidden)
        {
            // For example, Archive|ReadOnly with paramReadOnly false and paramHidden null becomes
            // Archive. Passing true instead would keep ReadOnly, since OR is idempotent.
            if (paramReadOnly.HasValue) { paramAttributes = paramReadOnly.Value ? paramAttributes | FileAttributes.ReadOnly : paramAttributes & ~FileAttributes.ReadOnly; }
            if (paramHidden.HasValue) { paramAttributes = paramHidden.Value ? paramAttributes | FileAttributes.Hidden : paramAttributes & ~FileAttributes.Hidden; }
            return paramAttributes;
        }
        #endregion

        #region 情報
        /// <summary>
        /// ファイル名を取得
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramExtension">true:拡張子を含む</param>
        /// <returns>ファイル名</returns>
        public static string GetName(string paramPath, bool paramExtension = true)
        {
            if (SClsCommonUtil.IsNullValue(paramPath)) { return null; }
            // Only the last extension is removed, so "b.tar.gz" becomes "b.tar" when
            // paramExtension is false. Null-like input returns null instead of throwing.
            return paramExtension ? Path.GetFileName(paramPath) : Path.GetFileNameWithoutExtension(paramPath);
        }

        /// <summary>
        /// ファイルのあるフォルダを取得
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <returns>フォルダパス</returns>
        public static string FileDirectory(string paramPath)
        {
            if (SClsCommonUtil.IsNullValue(paramPath)) { return null; }
            // The full path is resolved first, so a bare "x.txt" gives the current directory
            // rather than an empty string.
            return Path.GetDirectoryName(Path.GetFullPath(paramPath));
        }

        /// <summary>
        /// ファイルサイズ(バイト)を取得
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <returns>サイズ</returns>
        public static long GetSize(string paramPath)
        {
            try
            {
                if (!IsFile(paramPath)) { throw new ExCommonParameter(); }
                // Length is the size in bytes on disk, not the number of characters.
                return new FileInfo(paramPath).Length;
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
        /// ファイルの行数を取得
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <returns>行数</returns>
        public static long GetRowCount(string paramPath)
        {
            StreamReader objReader = null;
            try
            {
                long lngCount = 0;
                // The file is opened shared so it can be counted while another process writes to
                // it. Shift-JIS decoding does not change where line breaks fall.
                objReader = FileOpenRead(paramPath, true, false);
                // ReadLine splits on CR, LF or CRLF, and a final line ending adds no extra line.
                // So "a\nb\n" gives 2 and an empty file gives 0.
                while (objReader.ReadLine() != null) { lngCount++; }
                return lngCount;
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
            finally
            {
                // Closes the reader on both success and failure. FileOpenRead itself leaves it
                // open.
                SClsCommonUtil.CloseStream(ref objReader);
            }
        }

        /// <summary>
        /// フォルダ内のファイルを検索
        /// </summary>
        /// <param name="paramDir">フォルダパス</param>
        /// <param name="paramPattern">ワイルドカード</param>
        /// <param name="paramRecursive">true:配下のフォルダも検索</param>
        /// <returns>ファイルのフルパス一覧</returns>
        public static string[] FindFile(string paramDir, string paramPattern, bool paramRecursive)
        {
            try
            {
                if (!SClsCommonDirectory.IsDirectory(paramDir) || SClsCommonUtil.IsNullValue(paramPattern)) { throw new ExCommonParameter(); }
                // Returned paths start with paramDir as passed in, so a relative folder gives
                // relative paths. The wildcard follows Directory.GetFiles rules.
                return Directory.GetFiles(paramDir, paramPattern, paramRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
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

        #region 暗号化
        /// <summary>
        /// ファイルをキーワードで暗号化(ファイルを置換)
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramKeyword">キーワード</param>
        public static void FileEncode(string paramPath, string paramKeyword)
        {
            try
            {
                if (!IsFile(paramPath) || SClsCommonUtil.IsNullValue(paramKeyword)) { throw new ExCommonParameter(); }
                // Reads the whole file into memory, XORs it and overwrites it, so the size is
                // unchanged. The same call with the same keyword restores the file.
                System.IO.File.WriteAllBytes(paramPath, ConvKeyword(System.IO.File.ReadAllBytes(paramPath), paramKeyword));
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
        /// FileEncodeしたファイルを復号化(ファイルを置換)
        /// </summary>
        /// <param name="paramPath">ファイルパス</param>
        /// <param name="paramKeyword">キーワード</param>
        /// <param name="paramResult">[0]ファイルパス [1]復号化後のバイト数</param>
        public static void FileDecode(string paramPath, string paramKeyword, ref string[] paramResult)
        {
            try
            {
                if (!IsFile(paramPath) || SClsCommonUtil.IsNullValue(paramKeyword)) { throw new ExCommonParameter(); }
                // The transform is identical to FileEncode. Decoding differs only in also
                // reporting the result.
                byte[] abyteValue = ConvKeyword(System.IO.File.ReadAllBytes(paramPath), paramKeyword);
                System.IO.File.WriteAllBytes(paramPath, abyteValue);
                // Replaces the caller's array with the path and the byte count as text, for
                // example {path, "1024"} for a 1024-byte file. It is set only on success.
                paramResult = new string[] { paramPath, abyteValue.Length.ToString() };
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
        /// キーワードのバイトと排他的論理和(2回で元に戻る)
        /// </summary>
        private static byte[] ConvKeyword(byte[] paramValue, string paramKeyword)
        {
            // The keyword is turned into ASCII bytes. Characters outside ASCII each become the '?'
            // byte.
            byte[] abyteKey = Encoding.ASCII.GetBytes(paramKeyword);
            for (int i = 0; i < paramValue.Length; i++)
            {
                // The key repeats cyclically. Key "ab" on five bytes uses a,b,a,b,a, and XORing
                // twice with the same byte restores the original. The input array is changed in
                // place and then returned.
                paramValue[i] ^= abyteKey[i % abyteKey.Length];
            }
            return paramValue;
        }
        #endregion

        #region ショートカット
        /// <summary>
        /// ファイルのショートカットを作成
        /// </summary>
        /// <param name="paramPathTarget">ターゲットファイル</param>
        /// <param name="paramOutputDir">出力先フォルダ(nullはデスクトップ)</param>
        /// <returns>ショートカットフルパス</returns>
        public static string CreateShortcut(string paramPathTarget, string paramOutputDir = null)
        {
            try
            {
                if (!IsFile(paramPathTarget)) { throw new ExCommonParameter(); }
                // The shortcut keeps the extension in its name, so "report.txt" gives
                // "report.txt.lnk".
                return SaveShortcut(paramPathTarget, GetName(paramPathTarget, true), paramOutputDir);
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
        /// ショートカット(.lnk)を保存
        /// </summary>
        internal static string SaveShortcut(string paramPathTarget, string paramName, string paramOutputDir)
        {
            // A null or empty folder means the current user's desktop.
            if (SClsCommonUtil.IsNullValue(paramOutputDir)) { paramOutputDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
            // Guarantees exactly one trailing separator, so the plain concatenation below forms a
            // valid path.
            SClsCommonDirectory.PathSeparator(ref paramOutputDir, false);
            string strPath = paramOutputDir + paramName + ".lnk";
            // WshShell only creates the shortcut object in memory. Nothing is written until Save.
            IWshShortcut objShortcut = (IWshShortcut)new WshShell().CreateShortcut(strPath);
            objShortcut.TargetPath = Path.GetFullPath(paramPathTarget);
            // The working directory is the target's parent, both for a file and for a folder
            // target.
            objShortcut.WorkingDirectory = Path.GetDirectoryName(objShortcut.TargetPath);
            objShortcut.Save();
            return strPath;
        }
        #endregion
    }
}
