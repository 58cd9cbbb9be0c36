/*
 * Extracts a zip archive into a private work folder beside the running program, checks every entry
 * name, then copies each extracted file into a caller-chosen output folder while keeping the
 * subfolder layout. The constructor fixes the work folder as the running folder plus the class
 * name and empties it. Execute empties it again before and after each run, and Dispose releases
 * the ZipFile and deletes the folder. One ZipFile object, created with a fixed encoding, is
 * reloaded from the archive path on each Execute. Bad arguments or a disposed instance throw,
 * while failures during extraction or copying are logged and returned as null.
 */
namespace ZenvoLin.Class
{
    using Ionic.Zip;
    using ZenvoLin.Class.Error;
    using ZenvoLin.Class.Singleton;
    using ZenvoLin.Class.Static;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Zip解凍クラス
    /// </summary>
    internal sealed class ClsCommonZipExpand : IDisposable
    {
        #region プライベートフィールド
        /// <summary>
        /// Zipアーカイブ操作クラス
        /// </summary>
        private ZipFile _clsZip;
        /// <summary>
        /// ログクラス
        /// </summary>
        private readonly STClsCommonLog _clsLog;
        /// <summary>
        /// 作業フォルダ
        /// </summary>
        private readonly string _strDir;
        #endregion

        #region プロパティ
        /// <summary>
        /// Zip暗号化パスワード(取得/設定)
        /// </summary>
        internal string Password
        {
            // Can be changed between Execute calls, because each run reads it again just after
            // loading the archive.
            get;
            set;
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ(インスタンス作成)
        /// </summary>
        /// <param name="paramPassword">Zip暗号化パスワード</param>
        internal ClsCommonZipExpand(string paramPassword = null)
        {
            // The work folder path depends only on the running folder and the class name, so two
            // instances in the same running folder share the same folder and wipe it for each
            // other.
            try
            {
                // パスワード
                this.Password = paramPassword;
                // ログ
                this._clsLog = STClsCommonLog.GetInstance();
                // Zip処理
                this._clsZip = new ZipFile(SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);
                // 作業フォルダ
                string strDir = SClsCommonDirectory.GetPathRunning();
                // An unknown or missing running folder throws here, and the catch below wraps it,
                // so construction fails and no instance is returned.
                if (SClsCommonUtil.IsNullValue(strDir) || !SClsCommonDirectory.IsDirectory(strDir))
                {
                    throw new ExCommonSystem("実行フォルダが不明。");
                }
                // 末尾にパス区切りを付ける
                SClsCommonDirectory.PathSeparator(ref strDir, false);
                // The folder name comes from the declaring type by reflection. With a running
                // folder of C:\app\ the path becomes C:\app\ClsCommonZipExpand, which the next
                // call gives a trailing separator.
                this._strDir = strDir + MethodInfo.GetCurrentMethod().DeclaringType.Name;
                // 末尾にパス区切りを付ける
                SClsCommonDirectory.PathSeparator(ref this._strDir, false);
                this._clsLog.Output("★フォルダ作成[{0}]", this._strDir, true);
                // Removes anything left in the folder from an earlier run before the first
                // Execute.
                this.InitializeWorkDir();
            }
            catch (Exception ex)
            {
                // Wraps any error in a new Exception whose message holds the class and method, the
                // trailing line-number fragment of the localized stack trace (an empty line when
                // the trace does not end with one), the original type name, a rule line and the
                // original message. The original exception stays reachable as InnerException.
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 廃棄
        /// </summary>
        public void Dispose()
        {
            // Releases the ZipFile before deleting the work folder and sets the field to null, so
            // a later Execute fails its instance check and a second Dispose skips this step.
            try
            {
                // Zip処理
                if (this._clsZip != null)
                {
                    this._clsZip.Dispose();
                    GC.ReRegisterForFinalize(this._clsZip);
                    this._clsZip = null;
                }
                // The folder is deleted only while it still exists, so a repeated Dispose does not
                // fail on a missing folder.
                if (!SClsCommonUtil.IsNullValue(this._strDir) && SClsCommonDirectory.IsDirectory(this._strDir))
                {
                    // 作業フォルダ削除
                    SClsCommonDirectory.DirectoryDelete(this._strDir, true, false);
                }
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        #endregion

        #region プライベートメソッド(インスタンス用)
        /// <summary>
        /// 作業フォルダ初期化
        /// </summary>
        private void InitializeWorkDir()
        {
            try
            {
                // The path is assigned only in the constructor, so this throws if the method runs
                // before that assignment.
                if (SClsCommonUtil.IsNullValue(this._strDir))
                {
                    throw new ExCommonNullInstance();
                }
                // Deleting and recreating the whole folder also clears nested subfolders left by
                // earlier archives, not just top-level files.
                if (SClsCommonDirectory.IsDirectory(this._strDir))
                {
                    // 作業フォルダ削除
                    SClsCommonDirectory.DirectoryDelete(this._strDir, true, false);
                }
                SClsCommonDirectory.DirectoryCreate(this._strDir, false);
                SClsCommonDirectory.SetAttribute(this._strDir, null, true);
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        #endregion

        #region パブリックメソッド(インスタンス用)
        /// <summary>
        /// 実行
        /// </summary>
        /// <param name="paramZipPath">Zipパス</param>
        /// <param name="paramOutputDir">出力フォルダパス</param>
        /// <param name="paramOverwrite">上書き(true:有 ※false:重複時はエラーにする)</param>
        /// <returns>成功時、解凍したファイルのパスリストを返却する。失敗時、nullを返却する。</returns>
        internal string[] Execute(string paramZipPath, string paramOutputDir, bool paramOverwrite = true)
        {
            // Stays null unless every step succeeds, and the early return in the inner catch also
            // yields null.
            string[] result = null;

            try
            {
                // パラメータ確認
                if (SClsCommonUtil.IsNullValue(paramZipPath) || !SClsCommonFile.IsFile(paramZipPath) || SClsCommonUtil.IsNullValue(paramOutputDir))
                {
                    // A missing zip path, a path that is not an existing file, or an empty output
                    // folder throws here. This check is outside the inner try, so the error
                    // reaches the outer catch and is rethrown wrapped instead of coming back as
                    // null.
                    throw new ExCommonParameter();
                }

                // インスタンス確認
                if (this._clsZip == null || SClsCommonUtil.IsNullValue(this._strDir) || !SClsCommonDirectory.IsDirectory(this._strDir))
                {
                    // Fails after Dispose, because Dispose nulls _clsZip, and also when the work
                    // folder was removed from outside.
                    throw new ExCommonNullInstance();
                }

                // ファイル名取得（拡張子付き）
                string strZipName = SClsCommonFile.GetName(paramZipPath, true);

                // 作業フォルダ初期化
                this.InitializeWorkDir();

                // Holds output paths in copy order and becomes the returned array.
                List<string> listExpandFile = new List<string>();
                // Any exception from here to the end of copying is logged and turned into a null
                // return instead of being thrown. The finally below still empties the work folder.
                try
                {
                    // ログ:Zip解凍開始
                    this._clsLog.Output("[Zip解凍開始][{0}]", strZipName, false);

                    // Zip解凍
                    this._clsZip.Initialize(paramZipPath);
                    // 既存ファイルは上書きする
                    this._clsZip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                    // パスワードの指定
                    if (!SClsCommonUtil.IsNullValue(this.Password))
                    {
                        // Only a password that IsNullValue does not report empty is copied onto
                        // the ZipFile, so clearing Password later leaves the ZipFile holding the
                        // value from an earlier run.
                        this._clsZip.Password = this.Password;
                    }
                    // 解凍先が作業フォルダ内であることを確認
                    string strBaseFullPath = Path.GetFullPath(this._strDir);
                    // The trailing separator makes the prefix test exact. Without it, a base of
                    // C:\app\ClsCommonZipExpand would also accept
                    // C:\app\ClsCommonZipExpandX\a.txt.
                    if (!strBaseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        strBaseFullPath += Path.DirectorySeparatorChar;
                    }
                    // Every entry is checked before ExtractAll writes anything, so one bad name
                    // stops the whole archive and nothing from it reaches the work folder.
                    foreach (ZipEntry entry in this._clsZip)
                    {
                        // GetFullPath resolves .. segments, so with a base of
                        // C:\app\ClsCommonZipExpand\ an entry named ..\a.txt becomes C:\app\a.txt,
                        // fails the case-insensitive prefix test and throws. A rooted entry name
                        // makes Combine return that name alone, which fails the same test.
                        string strEntryFullPath = Path.GetFullPath(Path.Combine(strBaseFullPath, entry.FileName));
                        if (!strEntryFullPath.StartsWith(strBaseFullPath, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new ExCommonSystem("解凍先が作業フォルダ外です。[{0}]", entry.FileName);
                        }
                    }
                    // 解凍
                    this._clsZip.ExtractAll(this._strDir);

                    // 全解凍ファイルを取得
                    string[] strExpandPaths = Directory.GetFiles(this._strDir, "*", SearchOption.AllDirectories);
                    // An archive holding only folders, or nothing at all, yields no files and ends
                    // here with a logged failure and a null return.
                    if (strExpandPaths == null || strExpandPaths.Length < 1)
                    {
                        throw new ExCommonSystem("ファイルが存在しません。");
                    }

                    // 出力フォルダが存在しない場合、作成する。
                    if (!SClsCommonDirectory.IsDirectory(paramOutputDir))
                    {
                        // The output folder is created on demand, including when this is the first
                        // run into it.
                        SClsCommonDirectory.DirectoryCreate(paramOutputDir, false);
                    }
                    // 末尾にパス区切りを付ける
                    SClsCommonDirectory.PathSeparator(ref paramOutputDir, false);
                    // Files are copied one at a time. If a later file fails, the earlier copies
                    // stay in the output folder even though the call returns null and lists none
                    // of them.
                    foreach (string strExpandPath in strExpandPaths)
                    {
                        // 解凍ファイルのディレクトリを取得
                        string strDir = SClsCommonFile.FileDirectory(strExpandPath);
                        // 出力フォルダでのディレクトリ生成
                        string strOutputCheckDir = strDir.Replace(this._strDir, paramOutputDir);
                        // The output path is built by replacing the work folder prefix with the
                        // output folder. For example, C:\app\ClsCommonZipExpand\sub\a.txt with
                        // output D:\out\ gives the folder D:\out\sub and the file
                        // D:\out\sub\a.txt.
                        if (!SClsCommonDirectory.IsDirectory(strOutputCheckDir))
                        {
                            SClsCommonDirectory.DirectoryCreate(strOutputCheckDir, false);
                        }

                        // 出力パス生成
                        string strOutputCheckPath = strExpandPath.Replace(this._strDir, paramOutputDir);
                        // 出力先フォルダに同ファイルが存在し、上書き不可の場合はExceptionを返却する。
                        if (SClsCommonFile.IsFile(strOutputCheckPath) && !paramOverwrite)
                        {
                            // With paramOverwrite false, an existing target file aborts the
                            // remaining copies, and the inner catch turns this into a null return.
                            throw new ExCommonSystem("同ファイルが存在します。");
                        }

                        // ファイルコピー
                        SClsCommonFile.FileCopy(strExpandPath, strOutputCheckPath, true, true);
                        listExpandFile.Add(strOutputCheckPath);
                    }
                }
                catch (Exception ex)
                {
                    // ログ:Zip解凍失敗
                    this._clsLog.Output("[Zip解凍失敗][{0}]", ex.Message, false);
                    GC.ReRegisterForFinalize(ex);
                    ex = null;
                    // Returning here still runs the finally, so the work folder is cleared on
                    // failure as well as on success.
                    return null;
                }

                // 解凍ファイル存在確認
                if (listExpandFile == null || listExpandFile.Count < 1)
                {
                    throw new ExCommonSystem("解凍ファイルが存在しません。");
                }

                // ログ:Zip解凍成功
                this._clsLog.Output("[Zip解凍成功][{0} Files]", listExpandFile.Count.ToString("#,##0"), false);
                // The logged count uses the format #,##0, so 1234 files appear as 1,234.
                result = listExpandFile.ToArray();
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
            finally
            {
                // 作業フォルダ初期化
                this.InitializeWorkDir();
            }

            return result;
        }
        #endregion
    }
}
