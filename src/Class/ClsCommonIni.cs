/*
 * Keeps an INI file editable through SQL by mirroring it into a three-column CSV table (section,
 * key, value) inside a work folder that each instance creates under the running folder. SetIniPath
 * fixes the target file and calls InitializeInfo, which parses the INI into Ini.csv and opens a
 * text connection over the work folder; GetValue, GetSection and GetKey only query that CSV.
 * SetValue backs up the INI, deletes it, and lets one of four writers (insert, update, delete key,
 * delete section) rebuild it from a sorted query. It then re-parses the result so the CSV matches,
 * and restores the backup if any step failed. SetIniPath must run, either through the constructor
 * or directly, before any query or write, and Dispose closes the connection and removes the work
 * folder.
 */
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
using ZenvoLin.StructCommon;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZenvoLin.Class
{
    /// <summary>
    /// Iniファイルを扱うためのクラス｡
    /// </summary>
    internal sealed class ClsCommonIni : IDisposable
    {
        /// <summary>
        /// 基本ファイル名
        /// </summary>
        private const string PCST_CSV_NAME = "Ini.csv";

        /// <summary>
        /// フィールド名：セクション
        /// </summary>
        private const string PCST_FIELD_SECTION = "FIELD_SECTION";

        /// <summary>
        /// フィールド名：キー
        /// </summary>
        private const string PCST_FIELD_KEY = "FIELD_KEY";

        /// <summary>
        /// フィールド名：値
        /// </summary>
        private const string PCST_FIELD_VALUE = "FIELD_VALUE";

        #region メンバ変数

        /// <summary>
        /// Iniファイルパス
        /// </summary>
        private string _strIniPath = null;

        /// <summary>
        /// Iniファイル名 (拡張子を含む)
        /// [ _strIniPath ] 情報から取得
        /// </summary>
        private string _strIniName = null;

        /// <summary>
        /// テキスト接続
        /// </summary>
        private ClsCommonConnectText _clsConnect = null;

        #endregion

        #region メンバ変数 (ﾃﾝﾎﾟﾗﾘ情報)

        /// <summary>
        /// ﾜｰｸﾃﾞｨﾚｸﾄﾘ
        /// </summary>
        private readonly string _strWorkDir = null;

        /// <summary>
        /// ﾜｰｸﾌｧｲﾙﾊﾟｽ
        /// </summary>
        private string _strWorkPath = null;

        #endregion

        /// <summary>
        /// Iniファイルを操作するためにﾜｰｸﾃﾞｨﾚｸﾄﾘを新規作成する｡
        /// ﾊﾟｽが指定された場合は [ SetIniPath() ] メソッドでIniファイルを設定する
        /// </summary>
        ///
        /// <param name="paramPath">
        /// null：Iniファイルを設定しない｡
        /// null以外：指定ﾊﾟｽをIniファイルとして設定する
        /// </param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal ClsCommonIni(string paramPath = null)
        {
            // Stays false until every step below has succeeded; the finally block reads it to
            // decide whether the folder being built must be removed again.
            bool bolResult = false;

            try
            {
                string strDir = null;
                // Start and latest readings of SClsCommonUtil.GetMilliSecond; their difference
                // bounds how long the loop may keep retrying when a folder name is already taken.
                long lngMillisecondStart = 0;
                long lngMillisecondNow = 0;

                #region ﾜｰｸﾃﾞｨﾚｸﾄﾘ作成

                // 実行ﾌｫﾙﾀﾞを取得
                strDir = SClsCommonDirectory.GetPathRunning();
                // Without an existing running folder there is nowhere to put the work folder, so
                // construction stops before anything is created on disk.
                if (SClsCommonUtil.IsNullValue(strDir) || !SClsCommonDirectory.IsDirectory(strDir))
                {
                    throw new ExCommonSystem("実行フォルダが不明。");
                }

                // ﾊﾟｽ末を調整(最後に\を強制付加)
                SClsCommonDirectory.PathSeparator(ref strDir, false);

                // 作業ﾌｫﾙﾀﾞ作成
                lngMillisecondStart = SClsCommonUtil.GetMilliSecond();
                // Setting the latest reading equal to the start makes the first elapsed check see
                // zero, so a name collision always gets at least one retry before the limit can
                // trip.
                lngMillisecondNow = lngMillisecondStart;
                // Each pass builds the name from the class name followed by the 17-digit
                // yyyyMMddHHmmssfff stamp. Two instances created in the same millisecond therefore
                // produce the same name, and the later one waits 1 ms and tries again with a new
                // stamp.
                while (true)
                {
                    // 作業ﾌｫﾙﾀﾞ作成
                    string strDirName = MethodBase.GetCurrentMethod().DeclaringType.Name + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    // _strWorkDir is readonly, but it can still be assigned here because this is the
                    // constructor. Each retry replaces the candidate path.
                    _strWorkDir = strDir + strDirName;

                    // An existing folder with this name is never reused, because it may belong to
                    // another instance; only a folder this pass has just created ends the loop.
                    if (!SClsCommonDirectory.IsDirectory(_strWorkDir))
                    {
                        // The trailing separator is added only after creation, so that later
                        // concatenations such as _strWorkDir + PCST_CSV_NAME and _strWorkDir +
                        // _strIniName form paths inside this folder.
                        SClsCommonDirectory.DirectoryCreate(_strWorkDir, false);

                        // ﾊﾟｽ末を調整(最後に\を強制付加)
                        SClsCommonDirectory.PathSeparator(ref _strWorkDir, false);

                        // 読み取り専用属性を外す
                        SClsCommonDirectory.SetAttribute(_strWorkDir, null, true);

                        // Leaves with _strWorkDir pointing at the folder just created; every later
                        // method builds its work paths from it.
                        break;
                    }

                    // ﾐﾘ秒が重複時は繰り返す｡
                    // １ミリ秒待たせる
                    SClsCommonUtil.Wait(1);

                    // 3秒繰り返しても最終的に失敗したらエラー終了
                    if (Math.Abs(lngMillisecondNow - lngMillisecondStart) > 3000)
                    {
                        // Elapsed time is compared before it is refreshed, so the check uses the
                        // reading taken at the end of the previous pass. For example, a start of
                        // 1000 and a last reading of 4001 give 3001, which exceeds 3000 and ends
                        // the loop with an error.
                        throw new ExCommonSystem("作業用フォルダ作成に失敗。");
                    }

                    // 時間を再取得
                    lngMillisecondNow = SClsCommonUtil.GetMilliSecond();
                }

                #endregion

                // Iniファイルパスが指定されたらセットする
                if (!SClsCommonUtil.IsNullValue(paramPath))
                {
                    // Loading here leaves a constructor given a path ready for GetValue and
                    // SetValue. Without a path, the caller must call SetIniPath before those
                    // methods, because they throw while the connection is null.
                    SetIniPath(paramPath);
                }

                bolResult = true;
            }
            catch (Exception ex)
            {
                bolResult = false;

                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                // The rebuilt message lists the location as class.method (the constructor reports
                // as .ctor), then the line fragment, the exception type name, a dashed rule and
                // the original message. The caught exception is kept as InnerException, so nested
                // calls build a chain.
                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // Matches 行 followed by spaces and digits at the very end of the trimmed stack
                // trace, which is the line-number marker of a localized trace. When the trace does
                // not end that way, Value is empty and only a blank line is added.
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                // 失敗したらﾜｰｸﾃﾞｨﾚｸﾄﾘを削除して終了
                if (!bolResult && !SClsCommonUtil.IsNullValue(_strWorkDir) && SClsCommonDirectory.IsDirectory(_strWorkDir))
                {
                    // This cleanup runs only when construction failed; a successfully built
                    // instance keeps its folder until Dispose.
                    SClsCommonDirectory.DirectoryDelete(_strWorkDir, true, false);
                }
            }
        }

        /// <summary>
        /// インスタンス解放｡
        /// </summary>
        public void Dispose()
        {
            // The connection is closed before the folder is deleted, because it was opened over
            // this folder and its Ini.csv.
            try
            {
                #region テキスト接続を終了

                // Null when no INI path was ever set, or when InitializeInfo failed after dropping
                // the old connection; in that case only the folder is removed.
                if (_clsConnect != null)
                {
                    _clsConnect.Dispose();
                    GC.ReRegisterForFinalize(_clsConnect);
                    _clsConnect = null;
                }

                #endregion

                #region ﾜｰｸﾃﾞｨﾚｸﾄﾘを削除する

                // Calling Dispose a second time does nothing here: the field above is already
                // cleared and the folder check fails once the folder is gone.
                if (!SClsCommonUtil.IsNullValue(_strWorkDir) && SClsCommonDirectory.IsDirectory(_strWorkDir))
                {
                    SClsCommonDirectory.DirectoryDelete(_strWorkDir, true, false);
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
        }

        /// <summary>
        /// Iniﾌｧｲﾙ情報を初期化する
        /// </summary>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        private void InitializeInfo()
        {
            // Both streams are declared outside the try so that the finally block can close
            // whichever one is still open when parsing fails part way.
            StreamReader objReader = null;
            StreamWriter objWriter = null;

            try
            {
                #region パラメータの検証

                // Iniﾌｧｲﾙを操作する場合はIniﾊﾟｽが必須
                if (SClsCommonUtil.IsNullValue(_strIniPath) || !SClsCommonFile.IsFile(_strIniPath))
                {
                    // The INI must already exist. SetIniPath creates an empty file when none
                    // exists, and SetValue's writers recreate the file before SetValue calls this
                    // method again.
                    throw new ExCommonNullInstance(nameof(_strIniPath));
                }

                // ﾜｰｸﾃﾞｨﾚｸﾄﾘを操作する場合はﾜｰｸﾃﾞｨﾚｸﾄﾘが必須
                if (SClsCommonUtil.IsNullValue(_strWorkDir) || !SClsCommonDirectory.IsDirectory(_strWorkDir))
                {
                    throw new ExCommonNullInstance("_strWorkDir");
                }

                #endregion

                #region テキスト接続を終了

                // テキスト接続を終了する
                if (_clsConnect != null)
                {
                    // Any earlier connection is closed before Ini.csv is rewritten, since it was
                    // opened over the same work folder. A fresh one is opened at the end so that
                    // queries see the new rows.
                    _clsConnect.Dispose();
                    GC.ReRegisterForFinalize(_clsConnect);
                    _clsConnect = null;
                }

                #endregion

                #region ﾃﾞｰﾀを取得してﾃﾝﾎﾟﾗﾘのTXTに再取得する

                // ﾃﾝﾎﾟﾗﾘﾌｧｲﾙを作成する
                objReader = SClsCommonFile.FileOpenRead(_strIniPath, false, false);

                // The section is carried across lines: every key line is filed under the most
                // recent header above it.
                string strSection = null;   // ｾｸｼｮﾝ値を保持
                // Records whether Ini.csv has been started; the writer and the header row are
                // created lazily on the first key line that falls under a section.
                bool bolEmpty = true;   // 空状態(true:空ﾌｧｲﾙ)
                int intLine = 1;   // 行
                while (!objReader.EndOfStream)
                {
                    #region １行取得

                    // 行初期化
                    string strReadSection = null;
                    string strReadKey = null;
                    string strReadValue = null;

                    // 行取得
                    string strLine = objReader.ReadLine();

                    #endregion

                    if (!SClsCommonUtil.IsNullValue(strLine))
                    {
                        // ｾｸｼｮﾝ情報を取得
                        if (Regex.IsMatch(strLine, "^\\[.+\\]$"))
                        {
                            // A header needs the whole line to be bracketed text, so [Main] gives
                            // Main. Nothing is trimmed, so [ Main ] gives " Main ". A header
                            // followed by trailing spaces or a comment does not match, and the
                            // keys after it are filed under the previous section.
                            strSection = strLine.Substring(1, strLine.Length - 2);  // []を除く件数分取得
                        }
                        // key:=valueを取得
                        else if (Regex.IsMatch(strLine, "^[^\\[=]+=.+$"))
                        {
                            // Key lines need a non-empty key without [ or =, an equals sign and at
                            // least one value character: a=1 matches, while a= and =1 do not.
                            // Lines matching neither pattern, such as comments without =, and key
                            // lines above the first header are dropped from the CSV. They
                            // therefore disappear from the INI at the next SetValue rewrite.
                            if (SClsCommonUtil.IsNullValue(strSection))
                            {
                                // ｾｸｼｮﾝが不明なら処理しない
                            }
                            else
                            {
                                // Splits at the first equals sign, so a=b=c gives key a and value
                                // b=c. Spaces around = are kept, so "a = 1" gives key "a " and
                                // value " 1".
                                int intPos = strLine.IndexOf("=");
                                strReadKey = strLine.Substring(0, intPos);
                                strReadValue = strLine.Substring(intPos + 1, strLine.Length - intPos - 1);

                                // On the first data row, Ini.csv is created in the work folder
                                // with the header whose names are the column names every query in
                                // this class refers to.
                                if (bolEmpty)
                                {
                                    _strWorkPath = _strWorkDir + PCST_CSV_NAME;
                                    objWriter = SClsCommonFile.FileOpenWrite(_strWorkPath, false, false, false);
                                    objWriter.WriteLine(SClsCommonUtil.JoinCsv(new string[] { PCST_FIELD_SECTION, PCST_FIELD_KEY, PCST_FIELD_VALUE }, false, true));
                                    bolEmpty = false;
                                }

                                // Rows are written in file order, and a repeated section and key
                                // is copied as is. GetValue later rejects such a pair, because it
                                // demands exactly one matching row.
                                objWriter.WriteLine(SClsCommonUtil.JoinCsv(new string[] { strSection, strReadKey, strReadValue }, false, true));
                            }
                        }
                    }

                    // 繰り返し
                    intLine++;
                }

                // 有効な行がない場合の対策
                if (bolEmpty)
                {
                    // An INI with no usable key lines still gets a header-only Ini.csv. The
                    // connection then opens on a valid empty table, and COUNT(*) in SetValue can
                    // return 0.
                    _strWorkPath = _strWorkDir + PCST_CSV_NAME;
                    objWriter = SClsCommonFile.FileOpenWrite(_strWorkPath, false, false, false);
                    objWriter.WriteLine(SClsCommonUtil.JoinCsv(new string[] { PCST_FIELD_SECTION, PCST_FIELD_KEY, PCST_FIELD_VALUE }, false, true));
                }

                // ﾌｧｲﾙを閉じる
                SClsCommonUtil.CloseStream(ref objReader);
                // Both streams are closed before the connection is opened on the folder; the
                // finally block repeats these closes only for the failure path.
                SClsCommonUtil.CloseStream(ref objWriter);

                #endregion

                #region データ接続

                //--------------------------------------------------
                // テキスト接続を開始する
                //--------------------------------------------------

                _clsConnect = new ClsCommonConnectText(_strWorkDir, true, false);

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseStream(ref objReader);
                SClsCommonUtil.CloseStream(ref objWriter);
            }
        }

        /// <summary>
        /// Iniﾌｧｲﾙに値を追加する
        /// </summary>
        /// <param name="paramSection">ｾｸｼｮﾝ</param>
        /// <param name="paramKey">KEY</param>
        /// <param name="paramValue">値</param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        private void SetValueInsert(string paramSection, string paramKey, string paramValue)
        {
            StreamWriter objWriter = null;
            ClsCommonRecordset objRecordset = null;

            try
            {
                #region パラメータの検証

                // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                if (_clsConnect == null)
                {
                    // All four writers depend on the state that InitializeInfo leaves behind: an
                    // open connection and an existing Ini.csv in the work folder.
                    throw new ExCommonNullInstance("_objText");
                }

                // Iniﾊﾟｽを操作する場合はﾊﾟｽが必須
                if (SClsCommonUtil.IsNullValue(_strIniPath))
                {
                    throw new ExCommonNullInstance(nameof(_strIniPath));
                }

                // ﾜｰｸﾌｧｲﾙを操作する場合はﾌｧｲﾙ名が必須
                if (SClsCommonUtil.IsNullValue(_strWorkPath) || !SClsCommonFile.IsFile(_strWorkPath))
                {
                    throw new ExCommonNullInstance("_strWorkPath");
                }

                // 必要な情報が揃っていない場合はｴﾗｰ
                if (SClsCommonUtil.IsNullValue(paramSection)
                    || SClsCommonUtil.IsNullValue(paramKey)
                    || SClsCommonUtil.IsNullValue(paramValue))
                {
                    // Insert needs all three values; SetValue only routes here with a non-null
                    // value and a key whose current lookup returned nothing.
                    throw new ExCommonParameter();
                }
                #endregion

                #region データを登録

                //--------------------------------------------------
                // ﾃﾝﾎﾟﾗﾘﾌｧｲﾙに追加
                //--------------------------------------------------

                // ﾜｰｸﾌｧｲﾙを作成する
                objWriter = SClsCommonFile.FileOpenWrite(_strWorkPath, true, false, false);

                // 項目を書き込む
                objWriter.WriteLine(SClsCommonUtil.JoinCsv(new string[] { paramSection, paramKey, paramValue }, false, true));

                // ﾌｧｲﾙを閉じる
                SClsCommonUtil.CloseStream(ref objWriter);

                //--------------------------------------------------
                // 並び替えてから登録
                //--------------------------------------------------

                string strSql = "SELECT * FROM {0} ORDER BY STRCONV({1}, 128), STRCONV({2}, 128)";
                // The new row has already been appended to Ini.csv. The whole table is now read
                // back, sorted by section and then key, each passed through STRCONV, so the INI is
                // rewritten in sorted order rather than in its original line order.
                strSql = string.Format(strSql, PCST_CSV_NAME, PCST_FIELD_SECTION, PCST_FIELD_KEY);

                // The query runs through the connection against Ini.csv as a table named after the
                // file, so the row appended just above is part of the result.
                objRecordset = _clsConnect.SQLSelect(strSql);

                if (objRecordset == null || objRecordset.RecordCount < 1)
                {
                    // At least the appended row must come back. Throwing here leaves the INI
                    // deleted and unwritten, and SetValue's finally block then copies the backup
                    // back.
                    throw new ExCommonSystem("Iniデータが不明。");
                }

                //--------------------------------------------------
                // ﾌｧｲﾙを書き込み
                //--------------------------------------------------

                objWriter = SClsCommonFile.FileOpenWrite(_strIniPath, false, false, false);

                // Starting from an empty section makes the first record differ, so the first
                // header is always written before any key line.
                string strSection = string.Empty;   // ｾｸｼｮﾝ値を保持
                int intRec = 0;
                while (!objRecordset.EOF)
                {
                    #region 行情報取得

                    // Numbers records from 1, both for the error messages below and for the rule
                    // that no blank line precedes the first header.
                    intRec++;
                    string strRec = intRec.ToString("0");

                    // ｾｸｼｮﾝ取得
                    object objSection = objRecordset.Value(PCST_FIELD_SECTION);
                    // A missing field stops the rewrite part way with the 1-based record number in
                    // the message; SetValue then restores the backup over the partly written file.
                    if (SClsCommonUtil.IsNullValue(objSection)) { throw new ExCommonSystem("セクションが不明。[行:{0}]", strRec); }
                    string strSectionNow = objSection.ToString();

                    // キー取得
                    object objKey = objRecordset.Value(PCST_FIELD_KEY);
                    if (SClsCommonUtil.IsNullValue(objKey)) { throw new ExCommonSystem("キーが不明。[行:{0}]", strRec); }
                    string strKeyNow = objKey.ToString();

                    // 値取得
                    object objValue = objRecordset.Value(PCST_FIELD_VALUE);
                    if (SClsCommonUtil.IsNullValue(objValue)) { throw new ExCommonSystem("値が不明。[行:{0}]", strRec); }
                    string strValueNow = objValue.ToString();

                    #endregion

                    #region ﾌｧｲﾙに記載

                    // Because rows arrive sorted, each section's keys are contiguous and each
                    // header is written once. For example, rows (A,k1,1), (A,k2,2), (B,x,9)
                    // produce [A], k1=1, k2=2, a blank line, [B], x=9.
                    if (!strSectionNow.Equals(strSection))
                    {
                        // 先頭行以外で改行を書き出す
                        if (intRec > 1)
                        {
                            objWriter.WriteLine(string.Empty);
                        }

                        // ｾｸｼｮﾝを書き出す
                        objWriter.WriteLine(string.Format("[{0}]", strSectionNow));
                    }

                    // 値を書き出す
                    objWriter.WriteLine(string.Format("{0}={1}", strKeyNow, strValueNow));

                    #endregion

                    // 保持情報を更新
                    strSection = strSectionNow;

                    // 次の行を取得
                    objRecordset.MoveNext();
                }

                // ﾌｧｲﾙを閉じる
                SClsCommonUtil.CloseStream(ref objWriter);

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseStream(ref objWriter);
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }

        /// <summary>
        /// Iniﾌｧｲﾙの値を更新する
        /// </summary>
        /// <param name="paramSection">ｾｸｼｮﾝ</param>
        /// <param name="paramKey">KEY</param>
        /// <param name="paramValue">値</param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        private void SetValueUpdate(string paramSection, string paramKey, string paramValue)
        {
            StreamWriter objWriter = null;
            ClsCommonRecordset objRecordset = null;

            try
            {
                #region パラメータの検証

                // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                if (_clsConnect == null)
                {
                    // Same preconditions as the insert path: a live connection, a known INI path
                    // and an existing Ini.csv, plus all three arguments.
                    throw new ExCommonNullInstance("_objText");
                }

                // Iniﾊﾟｽを操作する場合はﾊﾟｽが必須
                if (SClsCommonUtil.IsNullValue(_strIniPath))
                {
                    throw new ExCommonNullInstance(nameof(_strIniPath));
                }

                // ﾜｰｸﾌｧｲﾙを操作する場合はﾌｧｲﾙ名が必須
                if (SClsCommonUtil.IsNullValue(_strWorkPath) || !SClsCommonFile.IsFile(_strWorkPath))
                {
                    throw new ExCommonNullInstance("_strWorkPath");
                }

                // 必要な情報が揃っていない場合はｴﾗｰ
                if (SClsCommonUtil.IsNullValue(paramSection)
                    || SClsCommonUtil.IsNullValue(paramKey)
                    || SClsCommonUtil.IsNullValue(paramValue))
                {
                    throw new ExCommonParameter();
                }
                #endregion

                #region データを登録

                //--------------------------------------------------
                // 更新してからﾜｰｸﾌｧｲﾙへ登録
                //--------------------------------------------------

                string strSql = string.Empty;
                strSql += " SELECT";
                strSql += "   {0},";
                strSql += "   {1},";
                // IIF substitutes the new value only on the row whose section and key both match
                // and passes every other value through unchanged. The alias keeps the column name
                // that the writing loop reads. Ini.csv itself is not changed here; the INI is
                // regenerated from this result, and InitializeInfo later rebuilds the CSV from it.
                strSql += "   IIF({0} = '{4}' AND {1} = '{5}', '{6}', {2}) AS {2}";
                strSql += " FROM";
                strSql += "   {3}";
                strSql += " ORDER BY";
                strSql += "   STRCONV({0}, 128),";
                strSql += "   STRCONV({1}, 128)";
                // Each single quote is doubled before being embedded in a SQL literal, so O'Neil
                // becomes 'O''Neil' and a quote inside a value cannot end the literal early.
                strSql = string.Format(strSql,
                    PCST_FIELD_SECTION,
                    PCST_FIELD_KEY,
                    PCST_FIELD_VALUE,
                    PCST_CSV_NAME,
                    paramSection.Replace("'", "''"),
                    paramKey.Replace("'", "''"),
                    paramValue.Replace("'", "''"));

                objRecordset = _clsConnect.SQLSelect(strSql);

                if (objRecordset == null || objRecordset.RecordCount < 1)
                {
                    throw new ExCommonSystem("Iniデータが不明。");
                }

                //--------------------------------------------------
                // ﾌｧｲﾙを書き込み
                //--------------------------------------------------

                objWriter = SClsCommonFile.FileOpenWrite(_strIniPath, false, false, false);

                // Same rewriting loop as in the insert path: a header on each change of section, a
                // blank line between sections, and one key=value line per record.
                string strSection = string.Empty;   // ｾｸｼｮﾝ値を保持
                int intRec = 0;
                while (!objRecordset.EOF)
                {
                    #region 行情報取得

                    intRec++;
                    string strRec = intRec.ToString("0");

                    // ｾｸｼｮﾝ取得
                    object objSection = objRecordset.Value(PCST_FIELD_SECTION);
                    if (SClsCommonUtil.IsNullValue(objSection)) { throw new ExCommonSystem("セクションが不明。[行:{0}]", strRec); }
                    string strSectionNow = objSection.ToString();

                    // キー取得
                    object objKey = objRecordset.Value(PCST_FIELD_KEY);
                    if (SClsCommonUtil.IsNullValue(objKey)) { throw new ExCommonSystem("キーが不明。[行:{0}]", strRec); }
                    string strKeyNow = objKey.ToString();

                    // 値取得
                    object objValue = objRecordset.Value(PCST_FIELD_VALUE);
                    if (SClsCommonUtil.IsNullValue(objValue)) { throw new ExCommonSystem("値が不明。[行:{0}]", strRec); }
                    string strValueNow = objValue.ToString();

                    #endregion

                    #region ﾌｧｲﾙに記載

                    if (!strSectionNow.Equals(strSection))
                    {
                        // 先頭行以外で改行を書き出す
                        if (intRec > 1)
                        {
                            objWriter.WriteLine(string.Empty);
                        }

                        // ｾｸｼｮﾝを書き出す
                        objWriter.WriteLine(string.Format("[{0}]", strSectionNow));
                    }

                    // 値を書き出す
                    objWriter.WriteLine(string.Format("{0}={1}", strKeyNow, strValueNow));

                    #endregion

                    // 保持情報を更新
                    strSection = strSectionNow;

                    // 次の行を取得
                    objRecordset.MoveNext();
                }

                // ﾌｧｲﾙを閉じる
                SClsCommonUtil.CloseStream(ref objWriter);

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseStream(ref objWriter);
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }

        /// <summary>
        /// Iniﾌｧｲﾙから指定KEYを削除する
        /// </summary>
        /// <param name="paramSection">ｾｸｼｮﾝ</param>
        /// <param name="paramKey">KEY</param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        private void SetValueDelete(string paramSection, string paramKey)
        {
            StreamWriter objWriter = null;
            ClsCommonRecordset objRecordset = null;

            try
            {
                #region パラメータの検証

                // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                if (_clsConnect == null)
                {
                    throw new ExCommonNullInstance("_objText");
                }

                // Iniﾊﾟｽを操作する場合はﾊﾟｽが必須
                if (SClsCommonUtil.IsNullValue(_strIniPath))
                {
                    throw new ExCommonNullInstance(nameof(_strIniPath));
                }

                // ﾜｰｸﾌｧｲﾙを操作する場合はﾌｧｲﾙ名が必須
                if (SClsCommonUtil.IsNullValue(_strWorkPath) || !SClsCommonFile.IsFile(_strWorkPath))
                {
                    throw new ExCommonNullInstance("_strWorkPath");
                }

                // 必要な情報が揃っていない場合はｴﾗｰ
                if (SClsCommonUtil.IsNullValue(paramSection)
                    || SClsCommonUtil.IsNullValue(paramKey))
                {
                    // No value is needed; SetValue routes here whenever a key is given with a null
                    // value.
                    throw new ExCommonParameter();
                }
                #endregion

                #region データを登録

                //--------------------------------------------------
                // 指定KEYを除いてﾜｰｸﾌｧｲﾙから取得
                //--------------------------------------------------

                string strSql = string.Empty;
                // The union keeps every row of the other sections plus the rows of the target
                // section whose key differs, which is every row except the one being removed. The
                // outer query only sorts the combined result.
                strSql += " SELECT";
                strSql += "   {0},";
                strSql += "   {1},";
                strSql += "   {2}";
                strSql += " FROM";
                strSql += "   (SELECT";
                strSql += "     {0},";
                strSql += "     {1},";
                strSql += "     {2}";
                strSql += "   FROM";
                strSql += "     {3}";
                strSql += "   WHERE";
                strSql += "     {0} <> '{4}'";
                strSql += "   UNION ALL";
                strSql += "   SELECT";
                strSql += "     {0},";
                strSql += "     {1},";
                strSql += "     {2}";
                strSql += "   FROM";
                strSql += "     {3}";
                strSql += "   WHERE";
                strSql += "     {0} = '{4}'";
                strSql += "     AND {1} <> '{5}'";
                strSql += "   )";
                strSql += " ORDER BY";
                strSql += "   STRCONV({0}, 128),";
                strSql += "   STRCONV({1}, 128)";
                strSql = string.Format(strSql,
                    PCST_FIELD_SECTION,
                    PCST_FIELD_KEY,
                    PCST_FIELD_VALUE,
                    PCST_CSV_NAME,
                    paramSection.Replace("'", "''"),
                    paramKey.Replace("'", "''"));

                objRecordset = _clsConnect.SQLSelect(strSql);

                //--------------------------------------------------
                // ﾌｧｲﾙを書き込み
                //--------------------------------------------------

                objWriter = SClsCommonFile.FileOpenWrite(_strIniPath, false, false, false);

                // ﾃﾞｰﾀがなくても成功を返す
                if (objRecordset == null || objRecordset.RecordCount < 1)
                {
                    // The INI was already recreated empty by the FileOpenWrite above, so deleting
                    // the last remaining key leaves an empty file. SetValue then counts zero rows
                    // and deletes it.
                    return;
                }

                string strSection = string.Empty;   // ｾｸｼｮﾝ値を保持
                int intRec = 0;
                while (!objRecordset.EOF)
                {
                    #region 行情報取得

                    intRec++;
                    string strRec = intRec.ToString("0");

                    // ｾｸｼｮﾝ取得
                    object objSection = objRecordset.Value(PCST_FIELD_SECTION);
                    if (SClsCommonUtil.IsNullValue(objSection)) { throw new ExCommonSystem("セクションが不明。[行:{0}]", strRec); }
                    string strSectionNow = objSection.ToString();

                    // キー取得
                    object objKey = objRecordset.Value(PCST_FIELD_KEY);
                    if (SClsCommonUtil.IsNullValue(objKey)) { throw new ExCommonSystem("キーが不明。[行:{0}]", strRec); }
                    string strKeyNow = objKey.ToString();

                    // 値取得
                    object objValue = objRecordset.Value(PCST_FIELD_VALUE);
                    if (SClsCommonUtil.IsNullValue(objValue)) { throw new ExCommonSystem("値が不明。[行:{0}]", strRec); }
                    string strValueNow = objValue.ToString();

                    #endregion

                    #region ﾌｧｲﾙに記載

                    if (!strSectionNow.Equals(strSection))
                    {
                        // 先頭行以外で改行を書き出す
                        if (intRec > 1)
                        {
                            objWriter.WriteLine(string.Empty);
                        }

                        // ｾｸｼｮﾝを書き出す
                        objWriter.WriteLine(string.Format("[{0}]", strSectionNow));
                    }

                    // 値を書き出す
                    objWriter.WriteLine(string.Format("{0}={1}", strKeyNow, strValueNow));

                    #endregion

                    // 保持情報を更新
                    strSection = strSectionNow;

                    // 次の行を取得
                    objRecordset.MoveNext();
                }

                // ﾌｧｲﾙを閉じる
                SClsCommonUtil.CloseStream(ref objWriter);

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseStream(ref objWriter);
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }

        /// <summary>
        /// 指定したｾｸｼｮﾝを削除する
        /// </summary>
        /// <param name="paramSection">削除するｾｸｼｮﾝ</param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        private void DeleteSection(string paramSection)
        {
            StreamWriter objWriter = null;
            ClsCommonRecordset objRecordset = null;

            try
            {
                #region パラメータの検証

                // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                if (_clsConnect == null)
                {
                    throw new ExCommonNullInstance("_objText");
                }

                // Iniﾊﾟｽを操作する場合はﾊﾟｽが必須
                if (SClsCommonUtil.IsNullValue(_strIniPath))
                {
                    throw new ExCommonNullInstance(nameof(_strIniPath));
                }

                // ﾜｰｸﾌｧｲﾙを操作する場合はﾌｧｲﾙ名が必須
                if (SClsCommonUtil.IsNullValue(_strWorkPath) || !SClsCommonFile.IsFile(_strWorkPath))
                {
                    throw new ExCommonNullInstance("_strWorkPath");
                }

                // 必要な情報が揃っていない場合はｴﾗｰ
                if (SClsCommonUtil.IsNullValue(paramSection))
                {
                    throw new ExCommonParameter();
                }
                #endregion

                #region データを登録

                //--------------------------------------------------
                // 指定ｾｸｼｮﾝを除いてﾜｰｸﾌｧｲﾙから取得
                //--------------------------------------------------

                string strSql = "SELECT * FROM {0} WHERE {1} <> '{3}' ORDER BY STRCONV({1}, 128), STRCONV({2}, 128)";

                // Keeps every row whose section differs from the given one, so all keys of that
                // section disappear together. Unlike SetValueDelete, the key plays no part in the
                // filter.
                strSql = string.Format(strSql,
                    PCST_CSV_NAME,
                    PCST_FIELD_SECTION,
                    PCST_FIELD_KEY,
                    paramSection.Replace("'", "''")
                    );

                objRecordset = _clsConnect.SQLSelect(strSql);

                //--------------------------------------------------
                // ﾌｧｲﾙを書き込み
                //--------------------------------------------------

                objWriter = SClsCommonFile.FileOpenWrite(_strIniPath, false, false, false);

                // ﾃﾞｰﾀがなくても成功を返す
                if (objRecordset == null || objRecordset.RecordCount < 1)
                {
                    // An empty result is not an error here, unlike the insert and update paths,
                    // because removing the last section legitimately leaves no rows.
                    return;
                }

                string strSection = string.Empty;   // ｾｸｼｮﾝ値を保持
                int intRec = 0;
                while (!objRecordset.EOF)
                {
                    #region 行情報取得

                    // The record number is formatted inline for the messages below, and it also
                    // decides that no blank line precedes the first header.
                    intRec++;

                    // ｾｸｼｮﾝ取得
                    object objSection = objRecordset.Value(PCST_FIELD_SECTION);
                    if (SClsCommonUtil.IsNullValue(objSection)) { throw new ExCommonSystem("セクションが不明。[行:{0}]", intRec.ToString("0")); }
                    string strSectionNow = objSection.ToString();

                    // キー取得
                    object objKey = objRecordset.Value(PCST_FIELD_KEY);
                    if (SClsCommonUtil.IsNullValue(objKey)) { throw new ExCommonSystem("キーが不明。[行:{0}]", intRec.ToString("0")); }
                    string strKeyNow = objKey.ToString();

                    // 値取得
                    object objValue = objRecordset.Value(PCST_FIELD_VALUE);
                    if (SClsCommonUtil.IsNullValue(objValue)) { throw new ExCommonSystem("値が不明。[行:{0}]", intRec.ToString("0")); }
                    string strValueNow = objValue.ToString();

                    #endregion

                    #region ﾌｧｲﾙに記載

                    if (!strSectionNow.Equals(strSection))
                    {
                        // 先頭行以外で改行を書き出す
                        if (intRec > 1)
                        {
                            objWriter.WriteLine(string.Empty);
                        }

                        // ｾｸｼｮﾝを書き出す
                        objWriter.WriteLine(string.Format("[{0}]", strSectionNow));
                    }

                    // 値を書き出す
                    objWriter.WriteLine(string.Format("{0}={1}", strKeyNow, strValueNow));

                    #endregion

                    // 保持情報を更新
                    strSection = strSectionNow;

                    // 次の行を取得
                    objRecordset.MoveNext();
                }

                // ﾌｧｲﾙを閉じる
                SClsCommonUtil.CloseStream(ref objWriter);

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseStream(ref objWriter);
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }

        /// <summary>
        /// 操作対象のIniファイルを指定する
        /// ﾌｧｲﾙがない場合は作成し、ﾌｧｲﾙ情報を読み込む。
        /// </summary>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal void SetIniPath(string paramPath)
        {
            StreamWriter objWriter = null;

            try
            {
                #region パラメータの検証

                // 指定されていない場合はｴﾗｰ
                if (SClsCommonUtil.IsNullValue(paramPath))
                {
                    throw new ExCommonParameter();
                }

                // 拡張子がない場合は付加する
                if (!paramPath.ToLower().EndsWith(".ini"))
                {
                    // The check ignores case, so config.INI is kept, while config becomes
                    // config.ini and config.txt becomes config.txt.ini.
                    paramPath += ".ini";
                }
                #endregion

                #region フォーマットを整える。
                // ﾌｧｲﾙがない場合は作成する
                if (!SClsCommonFile.IsFile(paramPath)) { objWriter = SClsCommonFile.FileOpenWrite(paramPath, false, false, false); }
                // A missing file is created empty, so InitializeInfo, which requires an existing
                // file, can parse it into a header-only CSV.
                SClsCommonUtil.CloseStream(ref objWriter);

                #endregion

                #region 処理用変数に格納し直す

                // Only the path with the extension already added is stored; every later write,
                // backup and restore in SetValue goes to this path.
                _strIniPath = paramPath;

                //--------------------------------------------------
                // ﾌｧｲﾙ名を取得する
                //--------------------------------------------------

                _strIniName = SClsCommonFile.GetName(_strIniPath, true);

                // The name, including its extension, is kept for SetValue, which copies the INI
                // under this name into the work folder as its backup.
                if (SClsCommonUtil.IsNullValue(_strIniName)) { throw new ExCommonSystem("Iniファイル名が不明。"); }

                // ﾌｧｲﾙ関連の情報を初期化
                InitializeInfo();

                #endregion
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseStream(ref objWriter);
            }
        }

        /// <summary>
        /// Iniからﾃﾞｰﾀを取得する
        /// </summary>
        /// <param name="paramSection">ｾｸｼｮﾝ</param>
        /// <param name="paramKey">KEY</param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal string GetValue(string paramSection, string paramKey)
        {
            ClsCommonRecordset objRecordset = null;
            try
            {
                #region DBから取得

                // The catch sits on this inner try while the outer try carries only the finally,
                // so every return and every rethrow still closes the recordset.
                try
                {
                    // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                    if (_clsConnect == null)
                    {
                        throw new ExCommonNullInstance("_objText");
                    }

                    // パラメータが取れていない場合はｴﾗｰ
                    if (SClsCommonUtil.IsNullValue(paramSection)
                        || SClsCommonUtil.IsNullValue(paramKey))
                    {
                        throw new ExCommonParameter();
                    }

                    //--------------------------------------------------
                    // SQL文を作成
                    //--------------------------------------------------
                    string strSql = string.Empty;
                    strSql += " SELECT";
                    strSql += "   {0}";
                    strSql += " FROM";
                    strSql += "   {1}";
                    strSql += " WHERE";
                    strSql += "   {2} = '{4}'";
                    strSql += "   AND {3} = '{5}'";
                    // Requires an exact match on both section and key. The texts compared are the
                    // raw ones copied from the file by InitializeInfo, including any surrounding
                    // spaces.
                    strSql = string.Format(strSql, PCST_FIELD_VALUE, PCST_CSV_NAME, PCST_FIELD_SECTION, PCST_FIELD_KEY, paramSection.Replace("'", "''"), paramKey.Replace("'", "''"));

                    //--------------------------------------------------
                    // SQL発行
                    //--------------------------------------------------
                    objRecordset = _clsConnect.SQLSelect(strSql);

                    if (objRecordset == null || objRecordset.RecordCount < 1)
                    {
                        // No row means the key is absent; SetValue relies on this null to choose
                        // insert over update.
                        return null;
                    }

                    if (objRecordset.RecordCount != 1)
                    {
                        // More than one row occurs when the INI held the same key twice in one
                        // section, since InitializeInfo copies duplicates. SetValue then fails for
                        // that key and restores its backup.
                        throw new ExCommonSystem("値が不明。");
                    }

                    #region 値を返す

                    // Only one column was selected, so reading it by name returns the value of the
                    // single matching row.
                    object objValue = objRecordset.Value(PCST_FIELD_VALUE);
                    if (SClsCommonUtil.IsNullValue(objValue))
                    {
                        // A null value is reported the same way as a missing key.
                        return null;
                    }
                    else
                    {
                        return objValue.ToString();
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    #region エラー情報を再構築

                    //--------------------------------------------------
                    // エラー情報を再構築
                    //--------------------------------------------------

                    string strErrorMessage = null;

                    strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                    strErrorMessage += ex.Message;

                    //--------------------------------------------------
                    // エラー情報を返す
                    //--------------------------------------------------

                    throw new Exception(strErrorMessage, ex);

                    #endregion
                }

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }

        /// <summary>
        /// 指定したｾｸｼｮﾝ内のKeyおよびValueを全て処理する。
        /// このメソッドはSetValueメソッドを回すだけ
        /// </summary>
        /// <param name="paramParameters">
        /// 処理するKEY情報 (null・空の場合はｴﾗｰ)
        /// </param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal void SetValue(string paramSection, StcCommonIniKeyInfo[] paramParameters)
        {
            try
            {
                // An empty array is rejected rather than treated as having nothing to do.
                if (paramParameters == null || paramParameters.Length < 1)
                {
                    throw new ExCommonParameter();
                }

                foreach (StcCommonIniKeyInfo objInfo in paramParameters)
                {
                    // Each item is a separate SetValue call with its own backup and rewrite. If
                    // the third item fails, the first two stay written and only the third item's
                    // change is rolled back. An item with a null strValue deletes that key, and
                    // one with both fields null deletes the whole section.
                    SetValue(paramSection, objInfo.strKey, objInfo.strValue);
                }
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                // Errors from the inner SetValue arrive already wrapped, so this message embeds
                // the inner one, and the InnerException chain leads back to the original fault.
                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
        }

        /// <summary>
        /// 指定したｾｸｼｮﾝにKEY情報を１件処理する
        /// </summary>
        /// <param name="paramSection">操作対象のｾｸｼｮﾝ</param>
        /// <param name="paramParameter">
        /// 処理するKEY情報
        /// </param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal void SetValue(string paramSection, StcCommonIniKeyInfo paramParameter)
        {
            try
            {
                // Wrapping the item in a one-element array routes it through the same validation
                // and per-item loop as the array overload.
                SetValue(paramSection, new StcCommonIniKeyInfo[] { paramParameter });
            }
            catch (Exception ex)
            {
                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
        }

        /// <summary>
        /// 指定したｾｸｼｮﾝ・KEYの情報を登録、更新または削除する
        /// </summary>
        /// <param name="paramSection">操作対象のｾｸｼｮﾝ</param>
        /// <param name="paramKey">
        /// null:指定ｾｸｼｮﾝ削除
        /// null以外：paramValueで操作する｡
        /// </param>
        /// <param name="paramValue">
        /// null:指定Key削除
        /// null以外：対象のKEYに情報を登録する
        /// </param>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal void SetValue(string paramSection, string paramKey = null, string paramValue = null)
        {
            ClsCommonRecordset objRecordset = null;               // ﾚｺｰﾄﾞｾｯﾄ
            // Stays null until the copy step is reached, so the finally block touches no backup
            // when validation fails earlier.
            string strIniPathBkup = null;               // Iniﾊﾟｽをﾊﾞｯｸｱｯﾌﾟ
            bool bolSuccess = false;                              // 成功ﾌﾗｸﾞ
            try
            {
                #region パラメータの検証

                // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                if (_clsConnect == null)
                {
                    throw new ExCommonNullInstance("_objText");
                }

                // ｾｸｼｮﾝ指定が漏れている場合はｴﾗｰ
                if (SClsCommonUtil.IsNullValue(paramSection))
                {
                    throw new ExCommonParameter();
                }

                // A value without a key is rejected. A key without a value deletes that key, and
                // giving neither deletes the section, as the branches below show.
                if (!SClsCommonUtil.IsNullValue(paramValue) && SClsCommonUtil.IsNullValue(paramKey))
                {
                    throw new ExCommonParameter(nameof(paramKey));
                }
                #endregion

                #region ﾃﾝﾎﾟﾗﾘへ退避

                // Iniﾌｧｲﾙのﾊﾞｯｸｱｯﾌﾟをﾜｰｸﾃﾞｨﾚｸﾄﾘ配下へ作成する
                strIniPathBkup = _strWorkDir + _strIniName;
                // The backup is made before anything changes so that the finally block can put the
                // original back. Its name is the INI name ending in .ini, so it cannot collide
                // with Ini.csv in the same folder.
                SClsCommonFile.FileCopy(_strIniPath, strIniPathBkup, false, false);

                // 親階層のﾌｧｲﾙを削除する(書き込み常に新規作成状態で行うため)
                SClsCommonFile.FileDelete(_strIniPath, true);

                #endregion

                #region ﾓｰﾄﾞ情報で処理わけ

                //--------------------------------------------------
                // 値を取得した結果で処理を変更する
                //--------------------------------------------------

                if (SClsCommonUtil.IsNullValue(paramKey))
                {
                    // KEYが指定されていなければｾｸｼｮﾝを削除する
                    DeleteSection(paramSection);
                }
                else
                {
                    // Looked up after the INI has been deleted, which still works because GetValue
                    // reads the CSV, and the CSV holds the state from before this call.
                    string strValue = GetValue(paramSection, paramKey);

                    // With section S and key K: a null key deletes S; K with a null value deletes
                    // K; K with no current value is inserted; K with a current value is updated.
                    // For example, SetValue(S, K, "5") with K absent appends the row and rewrites
                    // the file sorted.
                    if (SClsCommonUtil.IsNullValue(paramValue))
                    {
                        SetValueDelete(paramSection, paramKey);
                    }
                    else if (SClsCommonUtil.IsNullValue(strValue))
                    {
                        SetValueInsert(paramSection, paramKey, paramValue);
                    }
                    else
                    {
                        SetValueUpdate(paramSection, paramKey, paramValue);
                    }
                }

                // ﾌｧｲﾙ関連の情報を初期化
                InitializeInfo();
                #endregion

                #region 件数が0件の場合はﾌｧｲﾙを削除する

                // SQL情報を作成
                string strSql = "SELECT COUNT(*) FROM " + PCST_CSV_NAME;

                // SQL発行
                objRecordset = _clsConnect.SQLSelect(strSql);

                // 件数が取れていない場合はエラー
                if (objRecordset == null || objRecordset.RecordCount != 1)
                {
                    // COUNT(*) runs on the connection that InitializeInfo has just reopened, so it
                    // counts the rows of the rewritten INI rather than the old ones; exactly one
                    // result row is expected.
                    throw new ExCommonSystem("件数取得に失敗。");
                }

                // 件数を確認する
                object objCount = objRecordset.Value(0);
                int intCount = -1;
                // The count must parse as a non-negative int; a count of 0, for example after the
                // last key was deleted, leads to removing the INI below.
                if (SClsCommonUtil.IsNullValue(objCount) || !int.TryParse(objCount.ToString(), out intCount) || intCount < 0)
                {
                    throw new ExCommonSystem("件数が不明。");
                }

                // ﾌｧｲﾙを削除する
                if (intCount < 1)
                {
                    // An INI left with no entries is deleted rather than kept as an empty file;
                    // Ini.csv keeps its header-only content, so queries still run.
                    SClsCommonFile.FileDelete(_strIniPath, true);
                }

                #endregion

                // 成功ﾌﾗｸﾞをON
                bolSuccess = true;
            }
            catch (Exception ex)
            {
                bolSuccess = false;

                #region エラー情報を再構築

                //--------------------------------------------------
                // エラー情報を再構築
                //--------------------------------------------------

                string strErrorMessage = null;

                strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                strErrorMessage += ex.Message;

                //--------------------------------------------------
                // エラー情報を返す
                //--------------------------------------------------

                throw new Exception(strErrorMessage, ex);

                #endregion
            }
            finally
            {
                #region 終了処理

                // Runs after both success and failure; a backup file exists only if the copy step
                // was reached.
                SClsCommonUtil.CloseRecordset(ref objRecordset);

                // ﾊﾞｯｸｱｯﾌﾟしたﾌｧｲﾙが存在する場合
                if (!SClsCommonUtil.IsNullValue(strIniPathBkup) && SClsCommonFile.IsFile(strIniPathBkup))
                {
                    //--------------------------------------------------
                    // 削除、リストア
                    //--------------------------------------------------

                    if (bolSuccess)
                    {
                        // On success only the backup is removed; the rewritten INI stays in place.
                        SClsCommonFile.FileDelete(strIniPathBkup, true);
                    }
                    else
                    {
                        // On failure the backup is copied back to the INI path, which also
                        // recreates the file when a writer failed before reopening it.
                        SClsCommonFile.FileCopy(strIniPathBkup, _strIniPath, true, true);
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// ｾｸｼｮﾝ情報を返す
        /// </summary>
        internal string[] GetSection()
        {
            ClsCommonRecordset objRecordset = null;
            try
            {
                #region DBから取得

                try
                {
                    // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                    if (_clsConnect == null)
                    {
                        throw new ExCommonNullInstance("_objText");
                    }

                    //--------------------------------------------------
                    // SQL文を作成
                    //--------------------------------------------------
                    string strSql = string.Empty;
                    strSql += " SELECT";
                    strSql += "   {0}";
                    strSql += " FROM";
                    strSql += "   {1}";
                    strSql += " GROUP BY";
                    strSql += "   {0}";
                    strSql += " ORDER BY";
                    strSql += "   STRCONV({0}, 128)";
                    // GROUP BY yields each section once, in the same STRCONV order the writers
                    // use, so the list follows the header order of a rewritten INI.
                    strSql = string.Format(strSql, PCST_FIELD_SECTION, PCST_CSV_NAME);

                    //--------------------------------------------------
                    // SQL発行
                    //--------------------------------------------------
                    objRecordset = _clsConnect.SQLSelect(strSql);

                    // データがない場合はNull
                    if (objRecordset == null || objRecordset.RecordCount < 1)
                    {
                        // Returns null rather than an empty array when the CSV has no rows.
                        return null;
                    }

                    List<string> listSection = new List<string>();
                    int intRec = 0;
                    while (!objRecordset.EOF)
                    {
                        intRec++;
                        string strRec = intRec.ToString("0");

                        object objSection = objRecordset.Value(PCST_FIELD_SECTION);

                        if (SClsCommonUtil.IsNullValue(objSection)) { throw new ExCommonSystem("セクション値が不明。[行:{0}]", strRec); }

                        listSection.Add(objSection.ToString());

                        objRecordset.MoveNext();
                    }

                    if (listSection == null || listSection.Count < 1)
                    {
                        return null;
                    }

                    return listSection.ToArray();
                }
                catch (Exception ex)
                {
                    #region エラー情報を再構築

                    //--------------------------------------------------
                    // エラー情報を再構築
                    //--------------------------------------------------

                    string strErrorMessage = null;

                    strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                    strErrorMessage += ex.Message;

                    //--------------------------------------------------
                    // エラー情報を返す
                    //--------------------------------------------------

                    throw new Exception(strErrorMessage, ex);

                    #endregion
                }

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }

        /// <summary>
        /// 指定ｾｸｼｮﾝのKEY情報を返す
        /// </summary>
        ///
        /// <exception cref="ExCommon">
        /// 共通エラーに定義する例外
        /// </exception>
        ///
        /// <exception cref="Exception">
        /// システムエラー
        /// </exception>
        internal string[] GetKey(string paramSection)
        {
            ClsCommonRecordset objRecordset = null;
            try
            {
                #region DBから取得

                try
                {
                    #region パラメータの検証

                    // ﾃｷｽﾄ接続が不明ならｴﾗｰ
                    if (_clsConnect == null)
                    {
                        throw new ExCommonNullInstance("_objText");
                    }

                    // パラメータが指定されていない場合はｴﾗｰ
                    if (SClsCommonUtil.IsNullValue(paramSection))
                    {
                        throw new ExCommonParameter();
                    }

                    #endregion

                    //--------------------------------------------------
                    // SQL文を作成
                    //--------------------------------------------------
                    string strSql = string.Empty;
                    strSql += " SELECT";
                    strSql += "   {0}";
                    strSql += " FROM";
                    strSql += "   {1}";
                    strSql += " WHERE";
                    strSql += "   {2} = '{3}'";
                    strSql += " ORDER BY";
                    strSql += "   STRCONV({0}, 128)";
                    // Keys come from the CSV only, sorted with STRCONV. No grouping is applied, so
                    // a key present twice in the section is listed twice.
                    strSql = string.Format(strSql, PCST_FIELD_KEY, PCST_CSV_NAME, PCST_FIELD_SECTION, paramSection.Replace("'", "''"));

                    //--------------------------------------------------
                    // SQL発行
                    //--------------------------------------------------
                    objRecordset = _clsConnect.SQLSelect(strSql);

                    // データがない場合はNull
                    if (objRecordset == null || objRecordset.RecordCount < 1)
                    {
                        // Sections exist in the CSV only through their key rows, so a header
                        // without keys is not found and returns null, just like an unknown
                        // section.
                        return null;
                    }

                    // listKeyに値を格納する
                    List<string> listKey = new List<string>();
                    int intRec = 0;
                    while (!objRecordset.EOF)
                    {
                        intRec++;
                        string strRec = intRec.ToString("0");

                        // キー取得
                        object objKey = objRecordset.Value(PCST_FIELD_KEY);
                        if (SClsCommonUtil.IsNullValue(objKey)) { throw new ExCommonSystem("キー値が不明。[行:{0}]", strRec); }

                        listKey.Add(objKey.ToString());

                        objRecordset.MoveNext();
                    }

                    if (listKey == null || listKey.Count < 1)
                    {
                        return null;
                    }

                    return listKey.ToArray();
                }
                catch (Exception ex)
                {
                    #region エラー情報を再構築

                    //--------------------------------------------------
                    // エラー情報を再構築
                    //--------------------------------------------------

                    string strErrorMessage = null;

                    strErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                    strErrorMessage += ex.Message;

                    //--------------------------------------------------
                    // エラー情報を返す
                    //--------------------------------------------------

                    throw new Exception(strErrorMessage, ex);

                    #endregion
                }

                #endregion
            }
            finally
            {
                SClsCommonUtil.CloseRecordset(ref objRecordset);
            }
        }
    }
}
