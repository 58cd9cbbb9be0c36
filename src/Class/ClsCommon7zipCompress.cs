/*
 * Compresses one or more files or folders into a ZIP archive or a self-extracting EXE by running
 * 7-Zip through a generated batch file. The constructor resolves a batch folder and a work folder
 * and unpacks the 7-Zip tools from resources into the batch folder. Each Execute call resets both
 * folders, copies the targets into the work folder, writes the batch from the Bat7zipCompress
 * resource and runs it. It then copies the archive from the batch folder to the requested path and
 * resets the folders again. Dispose deletes both folders, and every method wraps failures in an
 * Exception naming the failing method.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
using ZenvoLin.Properties;
using Ionic.Zip;

namespace ZenvoLin.Class
{
    /// <summary>
    /// Execute calls on one instance share the same batch and work folders, so they must run one at
    /// a time; the instance should be disposed so that the folders are removed.
    /// </summary>
    internal sealed class ClsCommon7zipCompress : IDisposable
    {
        #region バッチ用文言

        /// <summary>
        /// Rewritten on every Execute call, so it only ever holds the latest command.
        /// </summary>
        private const string PCST_BATCH_NAME = "Bat7zipCompress.bat";

        /// <summary>
        /// File names under which InitializeDirBatch writes the 7-Zip GUI and console SFX modules
        /// and the standalone command-line program into the batch folder.
        /// </summary>
        private const string PCST_7ZIP_SFX_NAME = "7z.sfx";
        private const string PCST_7ZIP_SFX_CON_NAME = "7zCon.sfx";
        private const string PCST_7ZIP_EXE = "7za.exe";

        /// <summary>
        /// Extensions are kept without the dot; the dot is added wherever they are appended to a
        /// path.
        /// </summary>
        private const string PCST_EXTENSION_ZIP = "zip";
        private const string PCST_EXTENSION_SELF = "exe";

        #endregion

        #region メンバ変数

        /// <summary>
        /// Batch folder, passed through PathSeparator; it holds the batch, the 7-Zip tools and,
        /// after the batch runs, the finished archive.
        /// </summary>
        private readonly string _strDirBatch;
        private readonly string _strPathBatch;

        /// <summary>
        /// Folder that receives copies of the targets; its contents are what the batch compresses.
        /// </summary>
        private readonly string _strDirWork;

        #endregion

        #region Constructor＆Destructor

        internal ClsCommon7zipCompress()
        {
            try
            {
                // The folder must already exist; a null value or a missing folder throws
                // ExCommonSystem before anything is written.
                this._strDirBatch = SClsCommonDirectory.GetPathWork();

                if (SClsCommonUtil.IsNullValue(this._strDirBatch)
                 || SClsCommonDirectory.IsDirectory(this._strDirBatch)
                 == false)
                {
                    throw new ExCommonSystem("バッチフォルダ不明。");
                }

                // Applied before the batch name is appended by plain string concatenation.
                SClsCommonDirectory.PathSeparator(ref this._strDirBatch, false);

                this._strPathBatch = this._strDirBatch + PCST_BATCH_NAME;

                // Runs only after _strDirBatch is assigned, since it reads that field; the tools
                // are therefore in place before any Execute call.
                InitializeDirBatch();

                this._strDirWork = SClsCommonDirectory.GetPathWork();

                if (SClsCommonUtil.IsNullValue(this._strDirWork)
                 || SClsCommonDirectory.IsDirectory(this._strDirWork)
                 == false)
                {
                    throw new ExCommonSystem("作業フォルダ不明。");
                }

                SClsCommonDirectory.PathSeparator(ref this._strDirWork, false);
            }
            catch (Exception exception)
            {
                // Builds a message from the method name, the trailing "行 n" line marker of the
                // stack trace (empty when the trace does not end that way), the exception type, a
                // separator line and the original message. It rethrows with the original as inner
                // exception, so nested calls produce nested messages.
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        public void Dispose()
        {
            try
            {
                //------------------------------
                // テンポラリフォルダの削除
                //------------------------------

                string[] straPath = {this._strDirBatch, this._strDirWork};

                // Null paths and folders that are already gone are skipped, so a second Dispose
                // does nothing.
                foreach (string strPath in straPath)
                {
                    if (SClsCommonUtil.IsNullValue(strPath) == false)
                    {
                        if (SClsCommonDirectory.IsDirectory(strPath))
                        {
                            SClsCommonDirectory.DirectoryDelete(strPath, true, false);
                        }
                    }
                }
                //------------------------------
            }
            catch (Exception exception)
            {
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// Empties the batch folder and restores the 7-Zip tools, so an old batch or archive from
        /// an earlier run never stays behind.
        /// </summary>
        private void InitializeDirBatch()
        {
            try
            {
                // The folder must exist beforehand; this method recreates it but never creates it
                // for the first time.
                if (SClsCommonUtil.IsNullValue(this._strDirBatch)
                 || SClsCommonDirectory.IsDirectory(this._strDirBatch)
                 == false)
                {
                    throw new ExCommonNullInstance();
                }

                if (SClsCommonDirectory.IsDirectory(this._strDirBatch))
                {
                    SClsCommonDirectory.DirectoryDelete(this._strDirBatch, true, false);
                }

                SClsCommonDirectory.DirectoryCreate(this._strDirBatch, false);
                SClsCommonDirectory.SetAttribute(this._strDirBatch, null, true);

                // Writes the resource byte arrays to disk under the names the batch folder is
                // expected to contain.
                File.WriteAllBytes(this._strDirBatch + PCST_7ZIP_SFX_NAME, Resources._7z);
                File.WriteAllBytes(this._strDirBatch + PCST_7ZIP_SFX_CON_NAME, Resources._7zCon);
                File.WriteAllBytes(this._strDirBatch + PCST_7ZIP_EXE, Resources._7za);
            }
            catch (Exception exception)
            {
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        /// <summary>
        /// Same reset as InitializeDirBatch without the tools; it discards the copied targets of
        /// the previous run.
        /// </summary>
        private void InitializeDirWork()
        {
            try
            {
                if (SClsCommonUtil.IsNullValue(this._strDirWork)
                 || SClsCommonDirectory.IsDirectory(this._strDirWork)
                 == false)
                {
                    throw new ExCommonNullInstance();
                }

                if (SClsCommonDirectory.IsDirectory(this._strDirWork))
                {
                    SClsCommonDirectory.DirectoryDelete(this._strDirWork, true, false);
                }

                SClsCommonDirectory.DirectoryCreate(this._strDirWork, false);
                SClsCommonDirectory.SetAttribute(this._strDirWork, null, true);
            }
            catch (Exception exception)
            {
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        /// <summary>
        /// Resets the batch folder first, then the work folder; either failure stops the call.
        /// </summary>
        private void InitializeDir()
        {
            try
            {
                InitializeDirBatch();
                InitializeDirWork();
            }
            catch (Exception exception)
            {
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        #endregion

        #region 外部メソッド

        /// <summary>
        /// Single-target overload: it derives a default archive path when none is given and hands
        /// over to the array overload.
        /// </summary>
        internal void Execute(string paramTargetPath, string paramCompressPath = null,
            string paramPassword = null, bool paramSelf = false)
        {
            try
            {
                if (SClsCommonUtil.IsNullValue(paramTargetPath)
                 || ((SClsCommonFile.IsFile(paramTargetPath) == false)
                  && (SClsCommonDirectory.IsDirectory(paramTargetPath) == false)))
                {
                    throw new ExCommonParameter();
                }

                // Example: a folder "C:\data\photos" gives the parent "C:\data" and the name
                // "photos", which becomes "C:\data\photos.zip", or "C:\data\photos.exe" when
                // paramSelf is true.
                if (SClsCommonUtil.IsNullValue(paramCompressPath))
                {
                    string strPathDir = null;
                    string strName = null;

                    if (SClsCommonFile.IsFile(paramTargetPath))
                    {
                        strPathDir = SClsCommonFile.FileDirectory(paramTargetPath);
                        strName = SClsCommonFile.GetName(paramTargetPath, false);
                    }
                    else if (SClsCommonDirectory.IsDirectory(paramTargetPath))
                    {
                        // A root folder has no parent or name to build an archive path from, so it
                        // is rejected here.
                        if (SClsCommonDirectory.IsRoot(paramTargetPath))
                        {
                            throw new ExCommonSystem("ルートフォルダの圧縮はできません。");
                        }

                        strPathDir = SClsCommonDirectory.GetPathParent(paramTargetPath);
                        strName = SClsCommonDirectory.GetName(paramTargetPath);
                    }
                    else
                    {
                        throw new ExCommonParameter();
                    }

                    // A missing parent folder or an empty name throws ExCommonSystem instead of
                    // producing a malformed path.
                    if (SClsCommonUtil.IsNullValue(strPathDir)
                     || SClsCommonDirectory.IsDirectory(strPathDir) == false
                     || SClsCommonUtil.IsNullValue(strName))
                    {
                        throw new ExCommonSystem("圧縮ファイルパス情報が不明。");
                    }

                    // ReSharper disable once AssignNullToNotNullAttribute
                    SClsCommonDirectory.PathSeparator(ref strPathDir, false);

                    // ReSharper disable once PossibleNullReferenceException
                    paramCompressPath = strPathDir +
                                        strName +
                                        (paramSelf ? "." + PCST_EXTENSION_SELF : "." + PCST_EXTENSION_ZIP);
                }

                // Wraps the single path in an array; the extension check and the compression
                // itself happen there.
                Execute(new[] {paramTargetPath}, paramCompressPath, paramPassword, paramSelf);
            }
            catch (Exception exception)
            {
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        /// <summary>
        /// Multi-target overload: it validates the input, resets the folders, copies the targets,
        /// writes and runs the batch, then copies the archive out and resets the folders again.
        /// </summary>
        internal void Execute(string[] paramTargetPath, string paramCompressPath,
            string paramPassword = null, bool paramSelf = false)
        {
            StreamWriter sw = null;

            try
            {
                string strBatch;
                Match match;
                string strFileNameCompress;
                string strCompressName;
                bool blnEffective = false;
                string strFileNameOutput;
                string strDirWork;
                int intBatchExecute;

                try
                {
                    if (SClsCommonUtil.IsNullValue(this._strPathBatch))
                    {
                        throw new ExCommonNullInstance();
                    }

                    if (paramTargetPath == null
                     || paramTargetPath.Length < 1
                     || SClsCommonUtil.IsNullValue(paramCompressPath))
                    {
                        throw new ExCommonParameter();
                    }

                    // The check lowercases the path and tests only the last three letters; for
                    // example "C:\out\data" with paramSelf false becomes "C:\out\data.zip".
                    if (paramCompressPath.ToLower().EndsWith(paramSelf ? PCST_EXTENSION_SELF : PCST_EXTENSION_ZIP)
                        == false)
                    {
                        paramCompressPath += "." + (paramSelf ? PCST_EXTENSION_SELF : PCST_EXTENSION_ZIP);
                    }

                    // Resetting before copying keeps files left by an earlier failed run out of
                    // this archive.
                    InitializeDir();

                    // Needs a backslash before the name and a three-character extension at the
                    // end; "C:\out\data.zip" gives FILENAME "data", while a path with no backslash
                    // throws.
                    match = Regex.Match(paramCompressPath, @"\\(?<FILENAME>[^\\]{1,})\.[^\\]{3}$");

                    if (!match.Success)
                    {
                        throw new ExCommonSystem("圧縮ファイル名が不明。");
                    }

                    strFileNameCompress = match.Groups["FILENAME"].Value;

                    // The copy step expects the batch to leave the archive under this name in the
                    // batch folder.
                    strCompressName = strFileNameCompress + "." +
                                      (paramSelf ? PCST_EXTENSION_SELF : PCST_EXTENSION_ZIP);

                    //------------------------------
                    // コピー作業
                    //------------------------------

                    foreach (string strTargetPath in paramTargetPath)
                    {
                        // Null or empty entries are skipped instead of failing the whole call.
                        if (SClsCommonUtil.IsNullValue(strTargetPath))
                        {
                            continue;
                        }

                        // Files are copied by their name with extension into the top of the work
                        // folder.
                        if (SClsCommonFile.IsFile(strTargetPath))
                        {
                            SClsCommonFile.FileCopy(strTargetPath,
                                this._strDirWork + SClsCommonFile.GetName(strTargetPath, true), false, false);
                            blnEffective = true;
                        }
                        else if (SClsCommonDirectory.IsDirectory(strTargetPath) &&
                            SClsCommonDirectory.IsRoot(strTargetPath) == false)
                        {
                            // Folders are copied whole under their own name; root folders fall
                            // through and are skipped.
                            SClsCommonDirectory.DirectoryCopy(strTargetPath,
                                this._strDirWork + SClsCommonDirectory.GetName(strTargetPath), false);
                            blnEffective = true;
                        }
                    }

                    // Throws when every entry was empty, missing or a root folder, so 7-Zip never
                    // runs on an empty work folder.
                    if (blnEffective == false)
                    {
                        throw new ExCommonSystem("圧縮対象が存在しません。");
                    }

                    //------------------------------


                    strDirWork = SClsCommonUtil.ConvPath(this._strDirWork, true);
                    SClsCommonDirectory.PathSeparator(ref strDirWork, false);

                    // The writer is kept in sw so the finally block can close it if anything below
                    // throws.
                    sw = SClsCommonFile.FileOpenWrite(this._strPathBatch, false, false, false);

                    //------------------------------
                    // バッチ作成
                    //------------------------------

                    // The name and the password are written inside double quotes, where only "%" is
                    // read by cmd, so "%" is doubled and a '"' is written as '""', which keeps the
                    // rest of the text inside the quotes.
                    strBatch = string.Format(Resources.Bat7zipCompress,
                        strDirWork,
                        strFileNameCompress.Replace("%", "%%"),
                        SClsCommonUtil.IsNullValue(paramPassword) ? string.Empty : "\"-p" + paramPassword.Replace("%", "%%").Replace("\"", "\"\"") + "\"",
                        paramSelf ? bool.TrueString : string.Empty);

                    // The batch format fills in the work folder, the escaped archive name, the
                    // quoted "-p" password switch or nothing, and "True" or nothing for the
                    // self-extracting case.
                    sw.WriteLine(strBatch);

                    //------------------------------

                    SClsCommonUtil.CloseStream(ref sw);

                    //------------------------------
                    // バッチ実行
                    //------------------------------

                    intBatchExecute = SClsCommonUtil.BatchExecute(this._strPathBatch, ProcessWindowStyle.Hidden,
                        int.MaxValue);

                    // A nonzero return value from the batch run counts as failure, and no archive
                    // is copied out.
                    if (intBatchExecute != 0)
                    {
                        throw new ExCommonSystem("圧縮に失敗。");
                    }

                    //------------------------------

                    //------------------------------
                    // ファイルコピー
                    //------------------------------

                    strFileNameOutput = this._strDirBatch + strCompressName;

                    // Copies the archive from the batch folder to the requested destination.
                    SClsCommonFile.FileCopy(strFileNameOutput, paramCompressPath, true, true);

                    //------------------------------

                    InitializeDir();
                }
                catch (Exception exception)
                {
                    string strMessage =
                        "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                        System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += exception.Message;

                    throw new Exception(strMessage, exception);
                }
            }
            finally
            {
                // Closes the writer on every exit path, including exceptions thrown before the
                // normal close.
                SClsCommonUtil.CloseStream(ref sw);
            }
        }

        #endregion
    }
}
