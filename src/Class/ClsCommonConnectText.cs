/*
 * Opens an OLE DB connection over a folder of text files, treating each top-level .csv and .txt
 * file as a table. The constructor validates and stores the folder, then calls Open. Open writes a
 * fresh Schema.ini with one section per file, reading the column list from each file's first line.
 * It then tries the ACE and Jet connection strings in that order until base.Open succeeds. Close
 * closes the base connection and deletes that Schema.ini, so the file exists only while connected.
 * GetFile reads its sections back, and ReOpen rebuilds the schema from the folder's current
 * contents.
 */
using System;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ZenvoLin.Class
{
    /// <summary>
    /// テキスト接続用クラス
    /// </summary>
    public class ClsCommonConnectText : Abstract.AClsCommonDBConnect, IDisposable
    {
        //---------------------------------------------------------------------
        //   定数(PCST)
        //---------------------------------------------------------------------
        private const string PCST_CONNECT_FORMAT_1 = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties={1}text;HDR={2};FMT={3};{1}";
        /// <summary>
        /// Fallback provider, tried only when the ACE format fails. Both formats take {0} folder,
        /// {1} a quoting constant placed around the Extended Properties value, {2} HDR Yes/No and
        /// {3} FMT delimiter.
        /// </summary>
        private const string PCST_CONNECT_FORMAT_2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties={1}text;HDR={2};FMT={3};{1}";
        /// <summary>
        /// Passed to the base constructor and also used as the label in the disconnect log line.
        /// </summary>
        private const string PCST_DATABASE = "Text";
        /// <summary>
        /// File name the text driver reads from the data source folder; Open regenerates it and
        /// Close deletes it.
        /// </summary>
        private const string PCST_SCHEMA_INI_NAME = "Schema.ini";  //Schemaファイル
        //---------------------------------------------------------------------
        //変数
        //---------------------------------------------------------------------
        private string _strDir = null;               //接続用フォルダ
        /// <summary>
        /// When true, the first row holds column names; this drives both the ColNameHeader line and
        /// HDR in the connection string.
        /// </summary>
        private bool _booFirstRowIsField = true;     //スキーマ一行目があるかどうか
        /// <summary>
        /// When true, columns are tab-separated; this selects TabDelimited over CSVDelimited in the
        /// schema and the connection string, and how the first line is split.
        /// </summary>
        private bool _booSplitIsTab = false;         //スキーマ区切り文字がタブかどうか
        //---------------------------------------------------------------------
        //  関数
        //---------------------------------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramDirPath"></param>
        /// <param name="paramFirstRowIsField"></param>
        /// <param name="paramSplitIsTab"></param>
        public ClsCommonConnectText(string paramDirPath, bool paramFirstRowIsField = true, bool paramSplitIsTab = false)
            : base(PCST_DATABASE)
        {
            try
            {
                //引数ﾁｪｯｸ
                if (Static.SClsCommonUtil.IsNullValue(paramDirPath) == true || Static.SClsCommonDirectory.IsDirectory(paramDirPath) == false) { throw new Error.ExCommonParameter(); }

                _strDir = paramDirPath;
                // Later code joins _strDir and the schema file name by plain concatenation, so the
                // path form set here must suit that join.
                Static.SClsCommonDirectory.PathSeparator(ref _strDir);
                _booFirstRowIsField = paramFirstRowIsField;
                _booSplitIsTab = paramSplitIsTab;

                // Open runs inside the constructor, so an instance that is constructed without
                // error is already connected and has its Schema.ini written.
                this.Open();
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Close runs before base.Dispose so the generated Schema.ini is removed while
                // _strDir is still known.
                this.Close();

                base.Dispose();

                //ログ
                if (base._clsLog != null && Static.SClsCommonUtil.IsNullValue(_strDir) == false)
                {
                    // The disconnect is logged only when a log object exists and a folder was set.
                    _clsLog.Output("[{0} 切断パス][{1}]", new string[] { PCST_DATABASE, _strDir });
                }
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
        }

        /// <summary>
        /// 接続
        ///  ※フォルダを接続でき、SchemaIniファイルを生成し、接続文字列生成可能なら成功
        /// </summary>
        private void Open()
        {
            System.IO.StreamReader stmCsv = null;
            System.IO.StreamWriter stmSchema = null;

            try
            {
                //初期化
                this.Close();
                // Close has already dropped any earlier connection and schema file; the folder is
                // checked again because ReOpen can reach here after the folder has changed.
                if (Static.SClsCommonUtil.IsNullValue(_strDir) == true || Static.SClsCommonDirectory.IsDirectory(_strDir) == false) { throw new Error.ExCommonNullInstance(); }

                //Schema.INIファイル情報データ生成
                string strSchemaName = _strDir + PCST_SCHEMA_INI_NAME;
                // Any existing Schema.ini in the folder is deleted and replaced, whoever wrote it.
                if (Static.SClsCommonFile.IsFile(strSchemaName) == true)
                {
                    Static.SClsCommonFile.FileDelete(strSchemaName, true);
                }
                stmSchema = Static.SClsCommonFile.FileOpenWrite(strSchemaName, false, true);
                // Counts files that produced a section; it decides when a blank separator line is
                // written and whether Open fails with no files.
                int intCount = 0;
                // .csv files are scanned before .txt files, each in the top folder only, so
                // sections appear in that order.
                foreach (string extOne in new string[] { "*.csv", "*.txt" })
                {
                    foreach (string strNameFullOne in Directory.GetFiles(_strDir, extOne, SearchOption.TopDirectoryOnly))
                    {
                        //ファイル名
                        string strName = Static.SClsCommonFile.GetName(strNameFullOne, true);
                        if (Static.SClsCommonUtil.IsNullValue(strName) == true) { throw new Error.ExCommonSystem("ファイル名が不明。"); }
                        //csvファイル読み込み　1行目の項目を取得
                        Static.SClsCommonUtil.CloseStream(ref stmCsv);
                        stmCsv = Static.SClsCommonFile.FileOpenRead(strNameFullOne, true);

                        // Empty files get no section and are not counted.
                        if (stmCsv.EndOfStream == false)
                        {
                            string strReadLine = stmCsv.ReadLine();
                            Static.SClsCommonUtil.CloseStream(ref stmCsv);

                            // The first line is split with the same delimiter choice that the
                            // schema declares.
                            string[] arrItem = Static.SClsCommonUtil.SplitCsv(strReadLine, _booSplitIsTab);
                            if (arrItem != null && arrItem.Length >= 1)
                            {
                                // From the second section on, a blank line separates sections.
                                if (intCount > 0)
                                {
                                    stmSchema.WriteLine();
                                }
                                // The section name is the file name, which becomes the table name
                                // in SQL.
                                stmSchema.WriteLine(string.Format("[{0}]", strName));
                                // bool.ToString writes "True" or "False".
                                stmSchema.WriteLine(string.Format("ColNameHeader = {0}", _booFirstRowIsField.ToString()));
                                stmSchema.WriteLine(string.Format("Format = {0}", (_booSplitIsTab == true) ? "TabDelimited" : "CSVDelimited"));
                                int intColumn = 0;
                                foreach (string strItemOne in arrItem)
                                {
                                    intColumn++;
                                    string strItem = null;
                                    if (_booFirstRowIsField == true)
                                    {
                                        // With a header line "id,name" this writes "Col1=id Memo"
                                        // and "Col2=name Memo"; without a header it writes
                                        // "Col1=F1 Memo", "Col2=F2 Memo". Every column is typed
                                        // Memo.
                                        strItem = string.Format("Col{0}={1} Memo", intColumn.ToString("0"), strItemOne);
                                    }
                                    else
                                    {
                                        strItem = string.Format("Col{0}=F{0} Memo", intColumn.ToString("0"));
                                    }
                                    stmSchema.WriteLine(strItem);
                                }
                                intCount++;
                            }
                        }
                    }
                }
                // Fails when no .csv or .txt file in the folder had a non-empty first line.
                if (intCount < 1)
                {
                    throw new Error.ExCommonSystem("フォルダ配下にファイルがありません。");
                }
                // Both streams are closed before the attributes are set and before the provider
                // reads Schema.ini.
                Static.SClsCommonUtil.CloseStream(ref stmCsv);
                Static.SClsCommonUtil.CloseStream(ref stmSchema);

                Static.SClsCommonFile.SetAttribute(strSchemaName, true, true);

                _clsLog.Output("接続フォルダ[{0}]", _strDir);

                //接続文字列生成
                bool booIsSetConnectString = false;
                // The first format whose base.Open does not throw wins; the loop then stops.
                foreach (string strConnectFormatOne in new string[] { PCST_CONNECT_FORMAT_1, PCST_CONNECT_FORMAT_2 })
                {
                    try
                    {
                        // For folder C:\data\, header on and comma-delimited, this gives HDR=Yes
                        // and FMT=CSVDelimited, with Data Source C:\data\.
                        string strConnectString = string.Format(strConnectFormatOne, _strDir, Static.SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION, (_booFirstRowIsField == true) ? "Yes" : "No", (_booSplitIsTab == true) ? "TabDelimited" : "CSVDelimited");
                        this.ConnectString = strConnectString;
                        base.Open();
                        booIsSetConnectString = true;
                        _clsLog.Output("接続文字列[{0}]", strConnectString);
                        break;
                    }
                    catch (Exception exp)
                    {
                        // A failed provider is only logged, and the next format is tried.
                        this._clsLog.Output(exp.Message, false);
                        GC.ReRegisterForFinalize(exp);
                        exp = null;
                    }
                }
                // Reached only when both providers failed.
                if (booIsSetConnectString == false)
                {
                    throw new Error.ExCommonSystem("Text・CSVファイル接続に失敗。");
                }
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
            finally
            {
                // Runs on every path, including exceptions, so no file handle outlives Open.
                Static.SClsCommonUtil.CloseStream(ref stmCsv);
                Static.SClsCommonUtil.CloseStream(ref stmSchema);
            }
        }

        /// <summary>
        /// 切断
        /// </summary>
        private void Close()
        {
            try
            {
                // The base connection is closed before the schema file is deleted.
                base.Close();

                //自動生成したmschemaファイル削除
                if (Static.SClsCommonUtil.IsNullValue(_strDir) == true || Static.SClsCommonDirectory.IsDirectory(_strDir) == false) { return; }
                // Returns quietly when no folder is set or it is gone, so Open can call Close on a
                // first connect.
                string strSchemaName = _strDir + PCST_SCHEMA_INI_NAME;
                if (Static.SClsCommonFile.IsFile(strSchemaName) == true)
                {
                    Static.SClsCommonFile.FileDelete(strSchemaName, true);
                }
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
        }


        /// <summary>
        /// クエリ実行(Select)
        /// </summary>
        /// <param name="paramSql">SQL</param>
        /// <param name="paramDispOnly">クエリログを出力する場合trueをセット</param>
        /// <returns>実行結果ﾚｺｰﾄﾞｾｯﾄ参照（失敗時Nothing）</returns>
        public ClsCommonRecordset SQLSelect(string paramSql, bool paramDispOnly = false)
        {
            System.Data.DataTable dtb = null;
            bool booIsSuccess = false;
            ClsCommonRecordset rs = null;

            try
            {
                if (Static.SClsCommonUtil.IsNullValue(paramSql) == true) { throw new Error.ExCommonParameter(); }
                // Uses the three-argument SQLSelect overload; if it returns null, this method
                // returns null instead of a recordset.
                dtb = this.SQLSelect(paramSql, null, paramDispOnly);
                if (dtb == null) { return null; }
                rs = new ClsCommonRecordset(dtb);
                // Set only once the table is wrapped; on success the recordset keeps the table, so
                // finally leaves both open.
                booIsSuccess = true;
                return rs;
            }
            catch (Exception exp)
            {
                booIsSuccess = false;
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
            finally
            {
                if (booIsSuccess == false)
                {
                    // On any failure both the table and any partly built recordset are released.
                    Static.SClsCommonUtil.CloseDataTable(ref dtb);
                    Static.SClsCommonUtil.CloseRecordset(ref rs);
                }
            }
        }

        /// <summary>
        /// 接続配下のファイルを取得
        /// </summary>
        public string[] GetFile()
        {
            try
            {
                if (Static.SClsCommonUtil.IsNullValue(_strDir) == true || Static.SClsCommonDirectory.IsDirectory(_strDir) == false) { throw new Error.ExCommonNullInstance(); }

                string strSchemaName = _strDir + PCST_SCHEMA_INI_NAME;
                // Schema.ini exists only while connected, so calling this after Close or a failed
                // Open throws.
                if (Static.SClsCommonFile.IsFile(strSchemaName) == false) { throw new Error.ExCommonSystem("スキーマIniファイルが不明。[{0}]", PCST_SCHEMA_INI_NAME); }

                // Open writes one section per file, so the section names are the registered file
                // names, in .csv-then-.txt order.
                return Static.SClsCommonUtil.GetIniSection(strSchemaName);
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
        }

        /// <summary>
        /// 再接続
        /// </summary>
        public void ReOpen()
        {
            try
            {
                // Waits with Wait(1000) before and after Close, then Open rebuilds Schema.ini from
                // the folder's current files.
                Static.SClsCommonUtil.Wait(1000);
                this.Close();
                Static.SClsCommonUtil.Wait(1000);
                this.Open();
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
        }
    }
}
