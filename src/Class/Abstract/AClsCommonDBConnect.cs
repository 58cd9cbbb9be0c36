/*
 * Wraps one OleDbConnection with its own transaction handling and logging for subclasses. The
 * two-argument constructor opens the connection at once. After the one-argument constructor, the
 * caller sets ConnectString and calls Open. Close and Dispose roll back any open transaction
 * before releasing the connection. StartTransaction, Commit and Rollback share the connection, the
 * transaction object and a timestamp ID, and they do nothing when their preconditions are not met,
 * so repeated or unmatched calls are harmless. SQLSelect and SQLExecute run text commands on the
 * current transaction, and SQLExecute wraps a command in its own transaction when none is open.
 */
#region
using System;
using System.Data.OleDb;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;
#endregion

namespace ZenvoLin.Class.Abstract
{
    /// <summary>
    /// DB接続クラス
    /// </summary>
    public abstract class AClsCommonDBConnect : IDisposable
    {
        #region 【 パラメータ 】

        #region 【 オブジェクト・外部 】

        /// <summary>
        /// ログクラス
        /// </summary>
        protected internal readonly STClsCommonLog _clsLog;

        #endregion
        #region 【 オブジェクト・内部 】

        /// <summary>
        /// 接続文字列
        /// </summary>
        private string _strConnect;

        /// <summary>
        /// 接続対象のデータベース名称
        /// </summary>
        private readonly string _strDatabase;

        /// <summary>
        /// DB接続オブジェクト
        /// </summary>
        protected internal OleDbConnection _objConnection;

        /// <summary>
        /// トランザクションオブジェクト
        /// </summary>
        private OleDbTransaction _objTransaction;

        /// <summary>
        /// トランザクションコード
        /// </summary>
        private string _strTransactionId;

        #endregion

        #endregion

        #region 【 静的メソッド 】
        #endregion

        #region 【 コンストラクタ 】

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramConnect">接続文字列</param>
        /// <param name="paramDatabase">接続する外部DB情報</param>
        public AClsCommonDBConnect(string paramConnect, string paramDatabase)
            : this()
        {
            // Both values must be non-empty. The connection opens right away, so a bad connection
            // string fails inside this constructor, wrapped by the catch below.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramConnect) || SClsCommonUtil.IsNullValue(paramDatabase))
                {
                    throw new ExCommonParameter();
                }

                _strConnect = paramConnect;
                _strDatabase = paramDatabase;

                // Open reads _strConnect, so the field must be assigned before this call.
                Open();
            }
            catch (Exception ex)
            {
                // As in every other member here except IsTransaction, the failure is rethrown as a
                // plain Exception. Its message lists the method, the matching tail of the stack
                // trace, the exception type and the original message, and the original is kept as
                // InnerException.
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramDatabase">接続する外部DB情報</param>
        public AClsCommonDBConnect(string paramDatabase)
            : this()
        {
            // Only the name used in log lines is stored here. Set ConnectString and call Open
            // before running SQL, because SQLSelect and SQLExecute throw while no connection
            // object exists.
            try
            {
                if (SClsCommonUtil.IsNullValue(paramDatabase))
                {
                    throw new ExCommonParameter();
                }

                _strDatabase = paramDatabase;
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        #region 【 標準コンストラクタ 】

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private AClsCommonDBConnect()
        {
            // Both public constructors chain here first, so the log singleton is in place before
            // Open or any logging runs.
            try
            {
                _clsLog = STClsCommonLog.GetInstance();
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;

                throw new Exception(strMessage, ex);
            }
        }

        #endregion

        #endregion

        #region 【 デストラクタ 】
        #endregion

        #region 【 IDisposable メソッド 】

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public void Dispose()
        {
            // Close rolls back an uncommitted transaction, so disposing without Commit discards
            // pending changes.
            try
            {
                Close();
                // After the connection is released, a full garbage collection is forced.
                GC.Collect();
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        #endregion

        #region 【 プロパティ 】

        #region 【 オーバーライドプロパティ 】
        #endregion

        #region 【 ユーザー定義プロパティ 】

        /// <summary>
        /// 接続文字列
        /// </summary>
        protected string ConnectString
        {
            set
            {
                try
                {
                    // The setter rejects an empty string and refuses any change while the
                    // connection is open. A new string takes effect at the next Open.
                    if (SClsCommonUtil.IsNullValue(value))
                    {
                        throw new ExCommonParameter();
                    }
                    if (_objConnection != null && _objConnection.State == System.Data.ConnectionState.Open)
                    {
                        throw new ExCommonSystem("接続済のため変更できません。");
                    }

                    _strConnect = value;
                }
                catch (Exception ex)
                {
                    string strMessage;
                    strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }

        /// <summary>
        /// 接続状況【接続済：true】
        /// </summary>
        protected bool IsConnect
        {
            get
            {
                string strMessage;
                try
                {
                    // True whenever a connection object exists, even one that is not open; use
                    // IsOpend to check the state.
                    return (_objConnection != null) ? true : false;
                }
                catch (Exception ex)
                {
                    strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }

        /// <summary>
        /// 接続状況【Open：true】
        /// </summary>
        protected bool IsOpend
        {
            get
            {
                string strMessage;
                try
                {
                    // Needs both a connection object and State Open, so it is false after Close,
                    // which clears the object.
                    return (_objConnection != null && _objConnection.State == System.Data.ConnectionState.Open) ? true : false;
                }
                catch (Exception ex)
                {
                    strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }

        #endregion

        #endregion

        #region 【 メゾット 】
        #region 【 オーバーライドメソッド 】
        #endregion

        #region 【 ユーザー定義メソッド 】

        /// <summary>
        /// 接続
        /// </summary>
        protected internal void Open()
        {
            try
            {
                // A missing connection string throws ExCommonNullInstance, which the catch below
                // wraps.
                if (SClsCommonUtil.IsNullValue(_strConnect))
                {
                    throw new ExCommonNullInstance(nameof(_strConnect));
                }
                // Calling Open on a connection that is already open does nothing, so repeated
                // calls are harmless.
                if (_objConnection != null && _objConnection.State == System.Data.ConnectionState.Open)
                {
                    return;
                }

                // Close disposes any existing object that is not open, so a closed or broken
                // connection is replaced by a fresh one rather than reused.
                Close();
                _objConnection = new OleDbConnection();
                _objConnection.ConnectionString = _strConnect;
                _objConnection.Open();
                // The connect message is logged only after Open succeeds, with the database name
                // as its label.
                _clsLog.Output("[{0} 接続開始]", _strDatabase, false);
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 切断
        /// </summary>
        protected internal void Close()
        {
            try
            {
                try
                {
                    // With no open connection the method returns here. The finally block still
                    // disposes and clears any leftover object.
                    if (_objConnection == null || _objConnection.State != System.Data.ConnectionState.Open)
                    {
                        return;
                    }

                    // A pending transaction is rolled back before the connection closes, so only
                    // committed work survives Close.
                    Rollback();
                    if (_objConnection.State != System.Data.ConnectionState.Closed)
                    {
                        _objConnection.Close();
                    }

                    // Disposing and clearing the field here lets the finally block find null and
                    // skip its own dispose.
                    _objConnection.Dispose();
                    GC.ReRegisterForFinalize(_objConnection);
                    _objConnection = null;
                    _clsLog.Output("[{0} 切断]", _strDatabase, false);
                }
                catch (Exception ex)
                {
                    string strMessage;
                    strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
            finally
            {
                // The finally block runs on every path, including a failure above. Its Rollback
                // has an effect only if the connection is still open with a transaction, and the
                // field is cleared even when the steps above fail.
                Rollback();
                if (_objConnection != null)
                {
                    _objConnection.Dispose();
                    GC.ReRegisterForFinalize(_objConnection);
                }
                _objConnection = null;
            }
        }

        /// <summary>
        /// トランザクションを開始する。
        /// </summary>
        /// <param name="paramDispOnly">画面表示のみ</param>
        public void StartTransaction(bool paramDispOnly = false)
        {
            try
            {
                // Returns quietly when the connection is not open or a transaction already exists.
                // A nested call therefore leaves the running transaction in place, and the outer
                // caller's Commit or Rollback ends it.
                if ((_objConnection == null || _objConnection.State != System.Data.ConnectionState.Open)
                    || (!SClsCommonUtil.IsNullValue(_strTransactionId))
                    || (_objTransaction != null))
                {
                    return;
                }

                if (_objTransaction != null)
                {
                    throw new ExCommonSystem("トランザクション開始済です。");
                }

                // Reads the calling method one stack frame up and records it as "Class.Method" in
                // the log, or "<UnKnown>" when either part is empty; Commit and Rollback do the
                // same.
                var frame = new System.Diagnostics.StackFrame(1);
                string className = frame.GetMethod().DeclaringType.Name;
                string methodName = frame.GetMethod().Name;

                methodName = SClsCommonUtil.IsNullValue(className) || SClsCommonUtil.IsNullValue(methodName)
                                 ? string.Empty
                                 : string.Format("{0}.{1}", className, methodName);

                SClsCommonUtil.Wait(1);

                // The ID is the current local time to the millisecond, 17 digits from year through
                // milliseconds. It labels this transaction's log lines and, together with
                // _objTransaction, marks a transaction as running.
                _strTransactionId = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                _objTransaction = _objConnection.BeginTransaction();
                // paramDispOnly is passed through to the log call, as in the other methods that
                // take it.
                _clsLog.Output("[{0} StartTransaction][ID:{1}][{2}]", new string[] { _strDatabase, _strTransactionId, SClsCommonUtil.IsNullValue(methodName) ? "<UnKnown>" : methodName }, paramDispOnly);
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// トランザクションを確定する
        /// </summary>
        public void Commit(bool paramDispOnly = false)
        {
            try
            {
                // Without an open connection and a running transaction, Commit returns without
                // doing anything, so an unmatched call is harmless.
                if ((_objConnection == null || _objConnection.State != System.Data.ConnectionState.Open)
                    || (SClsCommonUtil.IsNullValue(_strTransactionId))
                    || (_objTransaction == null))
                {
                    return;
                }

                var frame = new System.Diagnostics.StackFrame(1);
                string className = frame.GetMethod().DeclaringType.Name;
                string methodName = frame.GetMethod().Name;

                methodName = SClsCommonUtil.IsNullValue(className) || SClsCommonUtil.IsNullValue(methodName)
                                 ? string.Empty
                                 : string.Format("{0}.{1}", className, methodName);

                // The commit and its log line come before the ID is cleared, so the log shows
                // which ID was committed. The transaction is then disposed and both fields are
                // reset so StartTransaction can begin a new one.
                _objTransaction.Commit();
                _clsLog.Output("[{0} Commit][ID:{1}][{2}]", new string[] { _strDatabase, _strTransactionId, SClsCommonUtil.IsNullValue(methodName) ? "<UnKnown>" : methodName }, paramDispOnly);

                _strTransactionId = null;
                _objTransaction.Dispose();
                GC.ReRegisterForFinalize(_objTransaction);
                _objTransaction = null;
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// トランザクションを取消す
        /// </summary>
        public void Rollback(bool paramDispOnly = false)
        {
            try
            {
                // Has the same preconditions as Commit. Close and SQLExecute also call this, and
                // with nothing to undo it returns here.
                if ((_objConnection == null || _objConnection.State != System.Data.ConnectionState.Open)
                    || (SClsCommonUtil.IsNullValue(_strTransactionId))
                    || (_objTransaction == null))
                {
                    return;
                }

                // When Close or SQLExecute is the caller, the log names that method rather than
                // the code that started the transaction.
                var frame = new System.Diagnostics.StackFrame(1);
                string className = frame.GetMethod().DeclaringType.Name;
                string methodName = frame.GetMethod().Name;

                methodName = SClsCommonUtil.IsNullValue(className) || SClsCommonUtil.IsNullValue(methodName)
                                 ? string.Empty
                                 : string.Format("{0}.{1}", className, methodName);


                // After the rollback, the fields are reset in the same order as in Commit so a new
                // transaction can start.
                _objTransaction.Rollback();
                _clsLog.Output("[{0} Rollback][ID:{1}][{2}]", new string[] { _strDatabase, _strTransactionId, SClsCommonUtil.IsNullValue(methodName) ? "<UnKnown>" : methodName }, paramDispOnly);

                _strTransactionId = null;
                _objTransaction.Dispose();
                GC.ReRegisterForFinalize(_objTransaction);
                _objTransaction = null;
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// DBへ問い合わせ
        /// </summary>
        /// <param name="paramSql">SQL</param>
        /// <param name="paramParameters">パラメータ配列</param>
        /// <param name="paramDispOnly">画面表示のみ</param>
        /// <returns>抽出結果</returns>
        public System.Data.DataTable SQLSelect(string paramSql, OleDbParameter[] paramParameters = null, bool paramDispOnly = false)
        {
            OleDbCommand objCommand = null;
            OleDbDataAdapter objAdapter = null;
            OleDbDataReader objReader = null;
            var blnSuccess = false;
            System.Data.DataTable dtbResult = null;
            try
            {
                try
                {
                    // An empty statement throws ExCommonParameter and a missing connection object
                    // throws ExCommonSystem, both wrapped below. A connection that exists but is
                    // not open is reopened directly, without the log line Open writes.
                    if (SClsCommonUtil.IsNullValue(paramSql))
                    {
                        throw new ExCommonParameter();
                    }
                    if (_objConnection == null)
                    {
                        throw new ExCommonSystem("接続されていません。");
                    }

                    if (_objConnection.State != System.Data.ConnectionState.Open)
                    {
                        _objConnection.Open();
                    }

                    paramSql = paramSql.Trim();
                    _clsLog.Output("[{0} SQL実行]{1}", new string[] { _strDatabase, paramSql }, paramDispOnly);

                    dtbResult = new System.Data.DataTable();
                    // The command is bound to the current transaction, which is null outside one.
                    // OleDb requires this binding while a local transaction is pending on the
                    // connection.
                    objCommand = new OleDbCommand(paramSql, _objConnection, _objTransaction);
                    objCommand.CommandType = System.Data.CommandType.Text;
                    if (paramParameters != null && paramParameters.Length > 0)
                    {
                        // OleDb text commands bind parameters by position, so the array order must
                        // follow the order of the '?' placeholders in paramSql.
                        objCommand.Parameters.AddRange(paramParameters);
                    }
                    objAdapter = new OleDbDataAdapter();
                    objAdapter.SelectCommand = objCommand;
                    // Fill loads every row into memory at once. The logged count uses group
                    // separators, so 1234 rows appear as "1,234".
                    objAdapter.Fill(dtbResult);
                    int intRecords = 0;
                    if (dtbResult != null && dtbResult.Rows != null && dtbResult.Rows.Count > 0)
                    {
                        intRecords = dtbResult.Rows.Count;
                    }
                    _clsLog.Output("[{0} SQL実行][抽出件数:{1} 件]", new string[] { _strDatabase, intRecords.ToString("#,##0") }, paramDispOnly);

                    blnSuccess = true;
                    // blnSuccess is set just before returning, so the finally block hands the
                    // table to the caller undisposed. After a failure it disposes the partly
                    // filled table instead.
                    return dtbResult;
                }
                catch (Exception ex)
                {
                    blnSuccess = false;
                    string strMessage;
                    strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
            finally
            {
                if (objReader != null)
                {
                    objReader.Close();
                    objReader.Dispose();
                    GC.ReRegisterForFinalize(objReader);
                    objReader = null;
                }

                // The command and adapter are disposed on every path, while the returned DataTable
                // belongs to the caller.
                if (objCommand != null)
                {
                    objCommand.Dispose();
                    GC.ReRegisterForFinalize(objCommand);
                    objCommand = null;
                }

                if (objAdapter != null)
                {
                    objAdapter.Dispose();
                    GC.ReRegisterForFinalize(objAdapter);
                    objAdapter = null;
                }

                if (!blnSuccess && dtbResult != null)
                {
                    dtbResult.Dispose();
                    GC.ReRegisterForFinalize(dtbResult);
                    dtbResult = null;
                }
            }
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        /// <param name="paramSql">SQL</param>
        /// <param name="paramParameters">パラメータ配列</param>
        /// <param name="paramInsideTransaction">SQLの実行前後にトランザクションをかけるか</param>
        /// <param name="paramDispOnly">画面表示のみ</param>
        public void SQLExecute(string paramSql, OleDbParameter[] paramParameters = null, bool paramInsideTransaction = true, bool paramDispOnly = false)
        {
            OleDbCommand objCommand = null;
            var blnSuccess = false;
            // When the caller's transaction is already open, its Commit or Rollback is left to
            // the caller, and the finally block does neither.
            paramInsideTransaction = paramInsideTransaction && !this.IsTransaction;
            try
            {
                try
                {
                    // Validation and reopening work as in SQLSelect.
                    if (SClsCommonUtil.IsNullValue(paramSql))
                    {
                        throw new ExCommonParameter();
                    }
                    if (_objConnection == null)
                    {
                        throw new ExCommonSystem("接続されていません。");
                    }
                    if (_objConnection.State != System.Data.ConnectionState.Open)
                    {
                        _objConnection.Open();
                    }
                    // A transaction is started here only when none was open on entry.
                    if (paramInsideTransaction)
                    {
                        this.StartTransaction();
                    }

                    paramSql = paramSql.Trim();
                    _clsLog.Output("[{0} SQL実行]{1}", new string[] { _strDatabase, paramSql }, paramDispOnly);

                    // The command runs on _objTransaction, which is either the transaction started
                    // just above or the caller's own.
                    objCommand = new OleDbCommand(paramSql, _objConnection, _objTransaction);
                    objCommand.CommandType = System.Data.CommandType.Text;
                    if (paramParameters != null && paramParameters.Length > 0)
                    {
                        objCommand.Parameters.AddRange(paramParameters);
                    }
                    // The affected-row count is logged in the same format as SQLSelect's row
                    // count.
                    int intRecords = objCommand.ExecuteNonQuery();
                    _clsLog.Output("[{0} SQL実行][処理件数:{1} 件]", new string[] { _strDatabase, intRecords.ToString("#,##0") }, paramDispOnly);

                    blnSuccess = true;
                }
                catch (Exception ex)
                {
                    blnSuccess = false;
                    string strMessage;
                    strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
            finally
            {
                if (objCommand != null)
                {
                    objCommand.Dispose();
                    GC.ReRegisterForFinalize(objCommand);
                    objCommand = null;
                }

                // Ends only a transaction this call started, after the command is disposed.
                // Success commits, and an exception rolls back before the wrapped exception
                // propagates. A failure before StartTransaction leaves nothing open, so that
                // Rollback returns without effect.
                if (paramInsideTransaction)
                {
                    if (blnSuccess)
                    {
                        this.Commit();
                    }
                    else
                    {
                        this.Rollback();
                    }
                }
            }
        }

        /// <summary>
        /// トランザクション中かどうか【true：トランザクション中】
        /// </summary>
        public bool IsTransaction => (this._objTransaction != null);

        #endregion

        #endregion
    }
}
