/*
 * Collects files and folders into a pending list and writes them either as a plain zip archive or
 * as a self-extracting executable with Ionic.Zip. The constructor fixes a work folder named after
 * this class under the running folder and resets it. Add records each target path in _listPath and
 * its bare name in _hsName, which rejects any later target whose name matches one already
 * recorded. Execute and ExecuteSelf need at least one recorded target; they rebuild the ZipFile
 * from _listPath, save into the work folder, copy the result to the requested path and reset the
 * work folder again. Save failures come back as false; other failures surface as a plain Exception
 * whose message names the method, line and original type, while Dispose releases the archive and
 * deletes the work folder.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
using Ionic.Zip;
using Ionic.Zlib;
using ZenvoLin.Class.Singleton;

#endregion

namespace ZenvoLin.Class
{
    /// <summary>
    /// 【Ionic.Zipを使用している】
    /// 共通Zip圧縮クラス
    /// </summary>
    internal sealed class ClsCommonZipCompress : IDisposable
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        private ZipFile _clsZip;

        /// <summary>
        /// シングルトン
        /// </summary>
        private readonly STClsCommonLog _clsLog;

        /// <summary>
        /// 一時フォルダパス
        /// </summary>
        private readonly string _strDir;

        /// <summary>
        /// パスリスト
        /// </summary>
        private List<string> _listPath = new List<string>();

        /// <summary>
        /// ファイル名とフォルダ名リスト
        /// </summary>
        private Hashtable _hsName;

        /// <summary>
        /// オーバーロードされたコンストラクタ
        /// 
        /// 暗号化で登録された引数を利用して動作する
        /// </summary>
        internal ClsCommonZipCompress(string paramPassword = null)
        {
            // The order matters: the log is needed for the folder message, and _strDir must be set
            // before InitializeWorkDir, which throws when _strDir is empty.
            try
            {
                // シングルトン
                _clsLog = STClsCommonLog.GetInstance();

                // インスタンスの作成
                _clsZip = new ZipFile(SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);

                // 実行フォルダへのパス
                var strDir = SClsCommonDirectory.GetPathRunning();
                // Without an existing running folder there is nowhere to place the work folder, so
                // construction fails outright.
                if (SClsCommonUtil.IsNullValue(strDir) ||
                    !SClsCommonDirectory.IsDirectory(strDir))
                {
                    throw new ExCommonSystem("実行フォルダが不明。");
                }

                // Later code builds file paths by plain concatenation onto _strDir, so both the
                // running folder and _strDir go through the same separator handling before
                // anything is appended.
                SClsCommonDirectory.PathSeparator(ref strDir, false);

                // 実行フォルダへのパス + 一時フォルダパス
                _strDir = strDir + System.Reflection.MethodBase.GetCurrentMethod()
                                                               .DeclaringType
                                                               .Name;

                // パス区切り文字
                SClsCommonDirectory.PathSeparator(ref _strDir, false);

                // ログ出力
                _clsLog.Output("★フォルダ作成[{0}]", _strDir, true);

                // 一時フォルダの初期化
                this.InitializeWorkDir();

                // 暗号化
                this.Password = paramPassword;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                // Picks the trailing "行 <digits>" token that a Japanese-localized stack trace ends
                // with; on other runtimes the match is empty and this line of the message is
                // blank. In the constructor the method name shown above is ".ctor".
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                // Callers always receive a plain Exception with the original as InnerException, so
                // catching ExCommonParameter or ExCommonSystem by type outside this class does not
                // work; inspect InnerException instead.
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// Disposeされたインスタンス
        /// </summary>
        public void Dispose()
        {
            // Disposes the archive, drops the name table and deletes the whole work folder,
            // including any output left there. _listPath is not cleared here, and any failure is
            // rethrown, so Dispose itself can throw.
            try
            {
                // インスタンスの廃棄
                if (_clsZip != null)
                {
                    // ZipFile is IDisposable; the field is then set to null so the null check
                    // above skips it on a second Dispose call.
                    _clsZip.Dispose();
                    GC.ReRegisterForFinalize(_clsZip);
                    _clsZip = null;
                }

                // コレクションの廃棄
                SClsCommonUtil.ClearCollection(ref _hsName);

                // フォルダの確認
                if (!SClsCommonUtil.IsNullValue(_strDir) &&
                    SClsCommonDirectory.IsDirectory(_strDir))
                {
                    // フォルダの削除
                    SClsCommonDirectory.DirectoryDelete(_strDir, true, false);
                }
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        #region プロパティ

        /// <summary>
        /// 暗号化
        /// 
        /// ※nullで無効
        /// 
        /// ※1つでも暗号化されれば全てのファイル・フォルダが暗号化される
        /// </summary>
        internal string Password { get; set; }
        #endregion

        #region メソッド

        /// <summary>
        /// 一時フォルダの初期化
        /// </summary>
        private void InitializeWorkDir()
        {
            // Deletes and recreates the work folder, so it starts empty. It runs from the
            // constructor, before each save, and in the finally block after each save, which also
            // removes the temporary output once it has been copied out.
            try
            {
                // フォルダの確認
                if (SClsCommonUtil.IsNullValue(_strDir))
                {
                    // _strDir is readonly and assigned only in the constructor, so an empty value
                    // here means construction did not get that far.
                    throw new ExCommonNullInstance();
                }

                // フォルダの確認
                if (SClsCommonDirectory.IsDirectory(_strDir))
                {
                    // フォルダの削除
                    SClsCommonDirectory.DirectoryDelete(_strDir, true, false);
                }

                // フォルダの作成
                SClsCommonDirectory.DirectoryCreate(_strDir, false);

                // 隠し属性の設定
                SClsCommonDirectory.SetAttribute(_strDir, null, true);
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        private void InitializeInstance()
        {
            // Resets both the pending paths and the name table together. Afterwards Execute and
            // ExecuteSelf throw ExCommonNullInstance until Add records a target again, because
            // they require a non-empty _listPath.
            try
            {
                // パスリストのクリア
                _listPath.Clear();

                // ファイル名とフォルダ名リストのクリア
                SClsCommonUtil.ClearCollection(ref _hsName);
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// ファイルに圧縮しようとしているかの判定
        /// </summary>
        private bool IsTarget(string paramTarget)
        {
            // Reduces an existing path to its bare name, because _hsName is keyed by names, not
            // full paths.
            try
            {
                // ファイル
                if (SClsCommonFile.IsFile(paramTarget))
                {
                    // ファイル名
                    paramTarget = SClsCommonFile.GetName(paramTarget, true);
                }
                // フォルダ
                else if (SClsCommonDirectory.IsDirectory(paramTarget))
                {
                    // フォルダ名
                    paramTarget = SClsCommonDirectory.GetName(paramTarget);
                }
                else if (SClsCommonUtil.IsNullValue(paramTarget))
                {
                    // A null or empty value throws; a non-empty value that is neither a file nor a
                    // folder is looked up unchanged.
                    throw new ExCommonParameter();
                }

                // No names recorded yet, so nothing can collide.
                if (_hsName == null ||
                    _hsName.Count < 1)
                {
                    return false;
                }
                
                // Example: after adding C:\a\x.txt the key "x.txt" exists, so C:\b\x.txt reports
                // true here even though it is a different file. A folder and a file with the same
                // bare name also collide.
                return _hsName.ContainsKey(paramTarget);
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// ファイルの追加
        /// </summary>
        private bool AddFile(string paramPath)
        {
            // Only existing files are accepted; anything else throws ExCommonParameter wrapped in
            // a plain Exception.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath) ||
                    !SClsCommonFile.IsFile(paramPath))
                {
                    throw new ExCommonParameter();
                }

                // 圧縮対象かの判定
                if (this.IsTarget(paramPath))
                {
                    // A name already in use is not an error: the path is not recorded and false
                    // tells the caller nothing was added.
                    return false;
                }

                // パスリストに追加
                _listPath.Add(paramPath);

                // ファイル名
                var strName = SClsCommonFile.GetName(paramPath, true);
                // An empty bare name cannot serve as a key in _hsName, so it is treated as a
                // system error.
                if (SClsCommonUtil.IsNullValue(strName))
                {
                    throw new ExCommonSystem("ファイル名が不明。");
                }

                // ファイル名とフォルダ名リスト
                if (_hsName == null ||
                    _hsName.Count < 1)
                {
                    // The table is created lazily; it is also replaced when it exists but is
                    // empty, which loses nothing.
                    _hsName = new Hashtable();
                }

                // The name is both key and value. The IsTarget check above is what keeps
                // Hashtable.Add from throwing on a duplicate key.
                _hsName.Add(strName, strName);
                return true;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// フォルダの追加
        /// </summary>
        private bool AddDirectory(string paramPath)
        {
            // Mirror of AddFile for folders: only existing folders are accepted.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramPath) ||
                    !SClsCommonDirectory.IsDirectory(paramPath))
                {
                    throw new ExCommonParameter();
                }

                // 圧縮対象かの判定
                if (this.IsTarget(paramPath))
                {
                    // A folder whose name is already recorded, whether for a file or a folder, is
                    // skipped with false.
                    return false;
                }

                // パスリストに追加
                _listPath.Add(paramPath);

                // フォルダ名
                var strName = SClsCommonDirectory.GetName(paramPath);
                // An empty folder name cannot serve as a key in _hsName, so it is treated as a
                // system error, as in AddFile.
                if (SClsCommonUtil.IsNullValue(strName))
                {
                    throw new ExCommonSystem("フォルダ名が不明。");
                }

                // Same lazy creation of the name table as in AddFile.
                if (_hsName == null ||
                    _hsName.Count < 1)
                {
                    _hsName = new Hashtable();
                }

                // Stores the folder name as both key and value; the IsTarget check keeps this from
                // throwing on a duplicate.
                _hsName.Add(strName, strName);
                return true;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// ファイル・フォルダの追加
        /// </summary>
        internal bool Add(string paramTarget)
        {
            // Unlike the array overload, a path that does not exist throws here instead of being
            // skipped.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramTarget) ||
                    (!SClsCommonFile.IsFile(paramTarget) &&
                     !SClsCommonDirectory.IsDirectory(paramTarget)))
                {
                    throw new ExCommonParameter();
                }

                // ファイル
                if (SClsCommonFile.IsFile(paramTarget))
                {
                    // ファイルの追加
                    if (!this.AddFile(paramTarget))
                    {
                        // False here only means the bare name was already recorded.
                        return false;
                    }
                }
                // フォルダ
                else if (SClsCommonDirectory.IsDirectory(paramTarget))
                {
                    // フォルダの追加
                    if (!this.AddDirectory(paramTarget))
                    {
                        // Same meaning for folders: the folder name was already recorded.
                        return false;
                    }
                }
                else
                {
                    // Reached only if the path stops being a file or folder between the check
                    // above and this dispatch.
                    throw new ExCommonSystem("指定したパスは圧縮対象にできません。");
                }

                return true;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// オーバーロードされたメソッド
        /// 
        /// ファイル・フォルダの追加
        /// </summary>
        internal int Add(string[] paramTarget)
        {
            // Adds several targets and returns how many were newly recorded; an empty or null
            // array throws.
            try
            {
                if (paramTarget == null ||
                    paramTarget.Length < 1)
                {
                    throw new ExCommonParameter();
                }

                var intAdd = 0;

                foreach (var strTarget in paramTarget)
                {
                    // Null or empty entries are passed over instead of failing the whole batch.
                    if (SClsCommonUtil.IsNullValue(strTarget))
                    {
                        continue;
                    }

                    // Entries that no longer exist are skipped silently, unlike the single-path
                    // Add, which throws for them.
                    if (!SClsCommonFile.IsFile(strTarget) &&
                        !SClsCommonDirectory.IsDirectory(strTarget))
                    {
                        continue;
                    }

                    // Example: { "C:\a\x.txt", null, "C:\missing", "C:\b\x.txt" } returns 1: the
                    // null and missing entries are skipped, and the second x.txt collides by name.
                    intAdd += this.Add(strTarget) ? 1 : 0;
                }

                return intAdd;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }
        
        /// <summary>
        /// 自己解凍形式ファイル生成
        /// </summary>
        internal bool ExecuteSelf(string paramExePath, bool paramOverwrite = true)
        {
            // Writes the recorded targets as a self-extracting executable: the path is normalized
            // to ".exe", the exe is built in the work folder, then copied to the final path.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramExePath))
                {
                    throw new ExCommonParameter();
                }

                // 拡張子（.exe）以外
                if (paramExePath.ToLower()
                                .EndsWith(".zip"))
                {
                    // Replaces a ".zip" suffix, case-insensitively via ToLower: "out.ZIP" becomes
                    // "out", which the next step turns into "out.exe".
                    paramExePath = paramExePath.Substring(0, paramExePath.Length - 4);
                }

                // 拡張子（.exe)でない場合
                if (!paramExePath.ToLower()
                                 .EndsWith(".exe"))
                {
                    // "pkg" becomes "pkg.exe"; "pkg.EXE" is kept as given.
                    paramExePath += ".exe";
                }

                // ファイル存在
                if (SClsCommonFile.IsFile(paramExePath) &&
                    !paramOverwrite)
                {
                    // The existence check uses the normalized path, so for "out.zip" it is
                    // "out.exe" that must not exist when paramOverwrite is false.
                    throw new ExCommonSystem("自己解凍形式ファイルが存在します。");
                }

                if (_clsZip == null ||
                    SClsCommonUtil.IsNullValue(_strDir) ||
                    !SClsCommonDirectory.IsDirectory(_strDir) ||
                    _listPath == null ||
                    _listPath.Count < 1)
                {
                    // Also thrown when nothing has been added yet, since _listPath is empty then.
                    throw new ExCommonNullInstance();
                }

                // 一時フォルダの初期化
                this.InitializeWorkDir();

                // ファイル名
                var strExe = System.Text.RegularExpressions.Regex.Replace(paramExePath, @"^.*\\", string.Empty);
                // The regex strips everything up to the last backslash: "C:\out\pkg.exe" gives
                // "pkg.exe", which is then built at _strDir + "pkg.exe".
                if (SClsCommonUtil.IsNullValue(strExe))
                {
                    throw new ExCommonSystem("自己解凍形式ファイル名が不明。");
                }

                // 実行ファイルパス
                var strPathExe = _strDir + strExe;

                // A fresh archive for each run, so targets added by an earlier run on this
                // instance are not added twice.
                _clsZip.Dispose();
                // The replacement uses the same Shift-JIS default encoding as the instance created
                // in the constructor.
                _clsZip = new ZipFile(SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);

                // 暗号化方式
                _clsZip.Encryption = SClsCommonUtil.IsNullValue(this.Password) ? EncryptionAlgorithm.None : EncryptionAlgorithm.WinZipAes256;

                // Zip64使用有無
                _clsZip.UseZip64WhenSaving = Zip64Option.AsNecessary;

                // 文字エンコード
                _clsZip.AlternateEncoding = SClsCommonInfo.GCST_ENCODE_UTF8;
                // Entry names that cannot be represented in the Shift-JIS default are written in
                // UTF-8 instead.
                _clsZip.AlternateEncodingUsage = ZipOption.AsNecessary;

                // 暗号化の指定があれば設定する
                if (!SClsCommonUtil.IsNullValue(this.Password))
                {
                    // Set before any entry is added, so the password covers every entry added in
                    // the loop below.
                    _clsZip.Password = this.Password;
                }

                // カウント
                var intFile = 0;
                var intDirectory = 0;

                // Targets are checked again here because the file system may have changed since
                // Add recorded them.
                foreach (var strPath in _listPath)
                {
                    if (SClsCommonUtil.IsNullValue(strPath))
                    {
                        throw new ExCommonSystem("圧縮対象のファイル、またはフォルダが不明。");
                    }

                    if (SClsCommonFile.IsFile(strPath))
                    {
                        intFile++;
                        // An empty directory path in the archive puts each file at the archive
                        // root, so two recorded files cannot share a name.
                        _clsZip.AddFile(strPath, string.Empty);
                        continue;
                    }

                    if (SClsCommonDirectory.IsDirectory(strPath))
                    {
                        intDirectory++;
                        var strName = SClsCommonDirectory.GetName(strPath);
                        var strRoot = SClsCommonDirectory.GetPathRoot(strPath);
                        // The folder's contents go under a top-level entry named after the folder,
                        // such as "docs\...". When the name equals the path root as reported for
                        // that path, the contents go directly at the archive root.
                        _clsZip.AddDirectory(strPath, strName.Equals(strRoot) ? string.Empty : strName);
                        continue;
                    }

                    // A recorded path that has since vanished aborts the whole run with an
                    // exception instead of returning false.
                    throw new ExCommonSystem("圧縮対象がファイル、またはフォルダ以外です。");
                }

                // The result starts as failure and is set to true only after both the save and the
                // copy have completed.
                var bolRet = false;
                // Only the save and copy run inside this try; failures there become a false result
                // instead of an exception.
                try
                {
                    // ログ出力
                    _clsLog.Output($"[自己解凍形式作成開始][{intFile.ToString("#,##0")} Files][{intDirectory.ToString("#,##0")} Directories]",
                                   false);

                    // 自己解凍形式ファイル生成（指定したディレクトリに一時ファイル生成）
                    _clsZip.SaveSelfExtractor(strPathExe,
                                              SelfExtractorFlavor.WinFormsApplication);

                    // ファイルの上書きコピー
                    SClsCommonFile.FileCopy(strPathExe, paramExePath, true, true);

                    // 生成成功
                    bolRet = true;
                }
                catch (Exception ex)
                {
                    // 生成失敗
                    GC.ReRegisterForFinalize(ex);
                    // The exception is dropped without being logged or rethrown; the only trace is
                    // the failure entry written in the finally block.
                    ex = null;
                    bolRet = false;
                }
                finally
                {
                    // 一時フォルダの初期化
                    this.InitializeWorkDir();

                    // ログ出力
                    _clsLog.Output($@"[自己解凍形式作成{(bolRet ? "成功" : "失敗")}][{
                            strExe
                        }]", false);
                }
                
                // True only when the exe was written and copied to paramExePath; by now the work
                // folder has been emptied again.
                return bolRet;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                // Same message layout as the other catch blocks; here the location reads
                // ClsCommonZipCompress.ExecuteSelf.
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }

        /// <summary>
        /// Zipファイル生成
        /// </summary>
        internal bool Execute(string paramZipPath, bool paramOverwrite = true)
        {
            // Writes the recorded targets as a plain zip archive, following the same steps as
            // ExecuteSelf but with different archive settings.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramZipPath))
                {
                    throw new ExCommonParameter();
                }

                // 拡張子（.zip）以外
                if (paramZipPath.ToLower()
                                .EndsWith(".exe"))
                {
                    // Replaces an ".exe" suffix, case-insensitively: "out.EXE" becomes "out", and
                    // then "out.zip".
                    paramZipPath = paramZipPath.Substring(0, paramZipPath.Length - 4);
                }

                // 拡張子（.zip)でない場合
                if (!paramZipPath.ToLower()
                                 .EndsWith(".zip"))
                {
                    // "backup" becomes "backup.zip"; "backup.ZIP" is kept as given.
                    paramZipPath += ".zip";
                }

                // ファイル存在
                if (SClsCommonFile.IsFile(paramZipPath) &&
                    !paramOverwrite)
                {
                    // Checked on the normalized ".zip" path, before any work is done.
                    throw new ExCommonSystem("Zipファイルが存在します。");
                }

                if (_clsZip == null ||
                    SClsCommonUtil.IsNullValue(_strDir) ||
                    !SClsCommonDirectory.IsDirectory(_strDir) ||
                    _listPath == null ||
                    _listPath.Count < 1)
                {
                    // As in ExecuteSelf, this also covers the case where nothing has been added
                    // yet.
                    throw new ExCommonNullInstance();
                }

                // 一時フォルダの初期化
                this.InitializeWorkDir();

                // ファイル名
                var strZip = System.Text.RegularExpressions.Regex.Replace(paramZipPath, @"^.*\\", string.Empty);
                // "D:\tmp\backup.zip" yields "backup.zip", so the temporary archive is _strDir +
                // "backup.zip".
                if (SClsCommonUtil.IsNullValue(strZip))
                {
                    throw new ExCommonSystem("Zipファイル名が不明。");
                }

                // 実行ファイルパス
                var strPathZip = _strDir + strZip;

                // A fresh archive for each run, so targets added by an earlier run on this
                // instance are not added twice.
                _clsZip.Dispose();
                // Unlike ExecuteSelf, no Encryption, Zip64 or alternate-encoding settings follow,
                // so the library defaults apply to those.
                _clsZip = new ZipFile(SClsCommonInfo.GCST_ENCODE_SHIFT_JIS);

                // 圧縮率
                _clsZip.CompressionLevel = CompressionLevel.Level9;

                // 暗号化の指定があれば設定する
                if (!SClsCommonUtil.IsNullValue(this.Password))
                {
                    // Set before entries are added, as in ExecuteSelf; the encryption method is
                    // the library default because Encryption is not assigned here.
                    _clsZip.Password = this.Password;
                }

                // カウント
                var intFile = 0;
                // These counts are used only in the start log line, formatted with "#,##0" so that
                // 1234 prints as "1,234".
                var intDirectory = 0;

                foreach (var strPath in _listPath)
                {
                    if (SClsCommonUtil.IsNullValue(strPath))
                    {
                        throw new ExCommonSystem("圧縮対象のファイル、またはフォルダが不明。");
                    }

                    // Files again go to the archive root.
                    if (SClsCommonFile.IsFile(strPath))
                    {
                        intFile++;
                        _clsZip.AddFile(strPath, string.Empty);
                        continue;
                    }

                    if (SClsCommonDirectory.IsDirectory(strPath))
                    {
                        intDirectory++;
                        var strName = SClsCommonDirectory.GetName(strPath);
                        var strRoot = SClsCommonDirectory.GetPathRoot(strPath);
                        // Same folder-naming rule as in ExecuteSelf: a top-level entry named after
                        // the folder, or the archive root when the name equals the reported path
                        // root.
                        _clsZip.AddDirectory(strPath, strName.Equals(strRoot) ? string.Empty : strName);
                        continue;
                    }

                    // A target that is now neither a file nor a folder fails the whole run.
                    throw new ExCommonSystem("圧縮対象がファイル、またはフォルダ以外です。");
                }

                // The result starts as failure and becomes true only after both the save and the
                // copy have completed.
                var bolRet = false;
                // Failures in the save or the copy become a false result rather than an exception.
                try
                {
                    // ログ出力
                    _clsLog.Output($"[Zip圧縮開始][{intFile.ToString("#,##0")} Files][{intDirectory.ToString("#,##0")} Directories]",
                                   false);

                    // 圧縮
                    _clsZip.Save(strPathZip);

                    // ファイルの上書きコピー
                    SClsCommonFile.FileCopy(strPathZip, paramZipPath, true, true);

                    // 生成成功
                    bolRet = true;
                }
                catch (Exception ex)
                {
                    // 生成失敗
                    GC.ReRegisterForFinalize(ex);
                    // The failure is swallowed here; the caller sees only false and a failure
                    // entry in the log.
                    ex = null;
                    bolRet = false;
                }
                finally
                {
                    // 一時フォルダの初期化
                    this.InitializeWorkDir();

                    // ログ出力
                    _clsLog.Output($@"[Zip圧縮{(bolRet ? "成功" : "失敗")}][{
                            strZip
                        }]", false);
                }
                
                // The recorded targets stay in _listPath, so calling Execute again produces the
                // same archive contents.
                return bolRet;
            }
            catch (Exception ex)
            {
                // 省略せずにエラー
                var strError = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod()
                                                                            .DeclaringType
                                                                            .Name
                                                           + "." + System.Reflection.MethodBase.GetCurrentMethod()
                                                                                               .Name
                                                           + Environment.NewLine;
                // Same message layout as the other catch blocks; here the location reads
                // ClsCommonZipCompress.Execute.
                strError += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$")
                                                                .Value
                          + Environment.NewLine;
                strError += "エラー種類：" + ex.GetType()
                                               .Name
                          + Environment.NewLine;
                strError += "--------------------------------------------------" + Environment.NewLine;
                strError += ex.Message;
                throw new Exception(strError, ex);
            }
        }
        #endregion
    }
}
