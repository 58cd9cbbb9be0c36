/*
 * Wraps a DataTable in a cursor that moves back and forth over its rows. The constructor stores
 * the result of CloneDataTable on the given table and sets the shared Index to row 0. The Move
 * methods then shift Index, and EOF, Value and Values read the row it points at. Lookups by column
 * name ignore case and go through IsColumn before Value(int) reads the field. Output and OutputCsv
 * write the rows of a CloneDataTable result to a timestamp-named text file in the working folder,
 * copy that file to the target path, and call DirectoryDelete on the working folder in a finally
 * block. Each method and computed property rethrows any failure as a plain Exception, with the
 * original kept as InnerException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Class
{
    /// <summary>
    /// 共通Recordsetクラス
    /// </summary>
    public sealed class ClsCommonRecordset : IDisposable
    {
        /// <summary>DataTable</summary>
        private DataTable _objTable;

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ(DataTable)
        /// </summary>
        /// <param name="paramTable">DataTable値</param>
        public ClsCommonRecordset(DataTable paramTable)
        {
            // A null argument raises ExCommonParameter, but the catch below wraps it, so callers
            // receive a plain Exception whose InnerException is ExCommonParameter. The cursor
            // starts at Index 0 even when the table has no rows; EOF is then already true.
            try
            {
                #region 引数チェック
                // Nothingを明確に検査
                if (paramTable == null)
                {
                    //--------------------------
                    // 上記以外の例外
                    //--------------------------
                    throw new ExCommonParameter();
                }
                #endregion

                //--------------------------
                // DataTableを複製
                //--------------------------
                _objTable = paramTable.CloneDataTable();

                //--------------------------
                // カーソルを先頭に
                //--------------------------
                MoveFirst();
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // The pattern matches a 行 marker followed by spaces and digits at the very end of
                // the trimmed stack trace. When nothing matches, Value is an empty string and the
                // message just has a blank line there. In the constructor the location reads
                // ClsCommonRecordset..ctor, because the current method is the constructor.
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                // Wrapping hides the original type behind Exception, so code that must tell
                // ExCommonParameter apart from ExCommonSystem has to look at InnerException,
                // possibly several levels down when one member calls another.
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call finds the field null and does nothing.
            try
            {
                //--------------------------
                // DataTable
                //--------------------------
                if (_objTable != null)
                {
                    _objTable.Clear();
                    _objTable.Dispose();
                    GC.ReRegisterForFinalize(_objTable);
                    // The other members test this null to detect a disposed recordset. RecordCount
                    // then gives -1 and Table gives null, while EOF, MoveLast, MoveNext,
                    // MovePrevious, Value, Values and the output methods throw.
                    _objTable = null;
                }
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// RecordCountプロパティ
        /// </summary>
        public int RecordCount
        {
            get
            {
                // Returning -1 instead of throwing lets callers tell a disposed recordset (-1)
                // from one with no rows (0).
                try
                {
                    //--------------------------
                    // 前提条件チェック
                    //--------------------------
                    // インスタンスがない場合
                    if (_objTable == null || _objTable.Rows == null)
                    {
                        // -1 appears only in the disposed state; a live table with no rows returns
                        // 0.
                        return -1;
                    }

                    //--------------------------
                    // 行数を返却
                    //--------------------------
                    return _objTable.Rows.Count;
                }
                catch (Exception ex)
                {
                    //--------------------------
                    // 例外の再スロー
                    //--------------------------
                    var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    // Inside a property getter the current method is the accessor, so the location
                    // in the message reads ClsCommonRecordset.get_RecordCount.
                    strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                    strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                    strLogMessage += ex.Message;
                    throw new Exception(strLogMessage, ex);
                }
            }
        }

        /// <summary>
        /// EOFプロパティ
        /// </summary>
        public bool EOF
        {
            get
            {
                // EOF is true once Index has reached or passed the row count. With 3 rows, Index 0
                // to 2 give false and Index 3 gives true; an empty table gives true at Index 0.
                // Index -1 gives false, so EOF alone does not show that the cursor sits before the
                // first row. MovePrevious from row 0 and MoveLast on an empty table both reach -1.
                try
                {
                    //--------------------------
                    // 前提条件チェック
                    //--------------------------
                    // インスタンスがない場合
                    if (_objTable == null)
                    {
                        // The ExCommonSystem thrown here is wrapped by this getter's catch.
                        // Callers such as MoveNext that read EOF wrap it again, so its text ends
                        // up nested two levels deep.
                        throw new ExCommonSystem("データが存在しません。");
                    }

                    //--------------------------
                    // 戻り値を格納
                    //--------------------------
                    return _objTable.Rows.Count <= Index;
                }
                catch (Exception ex)
                {
                    //--------------------------
                    // 例外の再スロー
                    //--------------------------
                    var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                    strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                    strLogMessage += ex.Message;
                    throw new Exception(strLogMessage, ex);
                }
            }
        }

        /// <summary>
        /// Tableプロパティ
        /// </summary>
        public DataTable Table
        {
            get
            {
                // Unlike EOF, this returns null after Dispose rather than throwing. Otherwise each
                // read calls CloneDataTable on the stored table and returns whatever that gives.
                try
                {
                    //--------------------------
                    // 前提条件チェック
                    //--------------------------
                    // インスタンスがない場合
                    if (_objTable == null)
                    {
                        // null返し
                        return null;
                    }

                    //--------------------------
                    // 戻り値を格納
                    //--------------------------
                    return _objTable.CloneDataTable();
                }
                catch (Exception ex)
                {
                    //--------------------------
                    // 例外の再スロー
                    //--------------------------
                    var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                    strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                    strLogMessage += ex.Message;
                    throw new Exception(strLogMessage, ex);
                }
            }
        }

        /// <summary>
        /// Columnsプロパティ
        /// </summary>
        public string[] Columns
        {
            get
            {
                // A table with no columns raises ExCommonSystem instead of returning an empty
                // array, so this property cannot be used to probe for an empty schema.
                try
                {
                    //--------------------------
                    // 前提条件チェック
                    //--------------------------
                    // インスタンスがない場合
                    if (_objTable == null)
                    {
                        // 例外
                        throw new ExCommonNullInstance("_objTable");
                    }

                    //--------------------------
                    // 列名をリストへ
                    //--------------------------
                    var objList = new List<string>();
                    // Columns are visited by position, so the array order matches the indexes
                    // accepted by Value(int) and GetColumnName.
                    for (var iLoop = 0; iLoop < _objTable.Columns.Count; iLoop++)
                    {
                        // ColumnName is used here, whereas the header line in OutputCsv uses
                        // Caption.
                        objList.Add(_objTable.Columns[iLoop].ColumnName);
                    }

                    //--------------------------
                    // 列不存在時
                    //--------------------------
                    if (objList == null || objList.Count < 1)
                    {
                        // 例外
                        throw new ExCommonSystem("列が存在しません。");
                    }

                    //--------------------------
                    // 戻り値を格納
                    //--------------------------
                    return objList.ToArray();
                }
                catch (Exception ex)
                {
                    //--------------------------
                    // 例外の再スロー
                    //--------------------------
                    var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                    strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                    strLogMessage += ex.Message;
                    throw new Exception(strLogMessage, ex);
                }
            }
        }

        /// <summary>
        /// Indexプロパティ
        /// </summary>
        public int Index
        {
            // Index has no bounds checks of its own. The Move methods keep it between -1 and the
            // row count inclusive. MoveFirst is the only one that writes it without checking the
            // table.
            get;
            private set;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// MoveFirstメソッド
        /// </summary>
        public void MoveFirst()
        {
            // No table check is made, so this also works after Dispose. The constructor uses it to
            // start the cursor at row 0.
            try
            {
                //--------------------------
                // 位置を移動
                //--------------------------
                Index = (0);
            }
            catch (Exception ex)
            {
                //--------------------------
                //例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// MoveLastメソッド
        /// </summary>
        public void MoveLast()
        {
            // Points at the last row, Count - 1. On an empty table this gives -1, where Value and
            // Values fail on the row lookup and EOF reports false.
            try
            {
                //--------------------------
                // 前提条件チェック
                //--------------------------
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonSystem("データが存在しません。");
                }

                //--------------------------
                // 位置を移動
                //--------------------------
                Index = (_objTable.Rows.Count - 1);
            }
            catch (Exception ex)
            {
                //--------------------------
                //例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// MoveNextメソッド
        /// </summary>
        public void MoveNext()
        {
            // Moving is refused only once EOF is already true, so the cursor can step onto the
            // position just past the last row. With 2 rows, the calls go 0 to 1, then 1 to 2 (EOF
            // now true), and a third call throws.
            try
            {
                //--------------------------
                // 前提条件チェック
                //--------------------------
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonSystem("データが存在しません。");
                }

                // EOF時
                if (EOF)
                {
                    throw new ExCommonSystem("これ以上データが存在しません。");
                }

                //--------------------------
                // 位置を移動
                //--------------------------
                Index += 1;
            }
            catch (Exception ex)
            {
                //--------------------------
                //例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// MovePreviousメソッド
        /// </summary>
        public void MovePrevious()
        {
            // The guard blocks a move only when Index is already negative. From row 0 the cursor
            // steps to -1, one before the first row, and only the next call throws. From -1,
            // MoveNext brings it back to 0, since EOF is false there.
            try
            {
                //--------------------------
                // 前提条件チェック
                //--------------------------
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonSystem("データが存在しません。");
                }

                // 0未満時
                if (Index < 0)
                {
                    // Only Index -1 reaches this throw, since no Move method sets a lower value.
                    throw new ExCommonSystem("カーソル移動ができません。");
                }

                //--------------------------
                // 位置を移動
                //--------------------------
                Index -= 1;
            }
            catch (Exception ex)
            {
                //--------------------------
                //例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// Valueメソッド
        /// </summary>
        /// <param name="paramColumnIndex">対象インデックス</param>
        /// <returns>対象列の値</returns>
        public object Value(int paramColumnIndex)
        {
            // The column index is checked against the column count, but the current row is not.
            // When Index is -1 or equal to the row count, the Rows indexer raises
            // IndexOutOfRangeException and the catch wraps it. With 3 columns, index 2 reads the
            // third field and index 3 throws ArgumentOutOfRangeException.
            try
            {
                #region 引数チェック
                // マイナス値時
                if (paramColumnIndex < 0)
                {
                    //--------------------------
                    // 上記以外の例外
                    //--------------------------
                    throw new ExCommonParameter();
                }
                #endregion

                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonSystem("データが存在しません。");
                }

                // 列数以上のインデックス時
                if (paramColumnIndex >= _objTable.Columns.Count)
                {
                    throw new ArgumentOutOfRangeException(string.Format("列数以上のインデックスを指定しました。[列数:{0}][Index:{1}]", _objTable.Columns.Count.ToString("0"), paramColumnIndex.ToString("0")));
                }
                #endregion

                //--------------------------
                // 戻り値を格納
                //--------------------------
                var objValue = _objTable.Rows[Index].ItemArray[paramColumnIndex];
                // Values that IsNullValue flags come back as null. Values() returns the raw items
                // without this step.
                return objValue.IsNullValue() ? null : objValue;
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// Valueメソッド
        /// </summary>
        /// <param name="paramColumnName">対象列名</param>
        /// <returns>対象列の値</returns>
        public object Value(string paramColumnName)
        {
            // The name passes three stages: IsNullValue, then IsColumn, then a scan that hands the
            // matching position to Value(int). The column-range and row-lookup rules of that
            // overload therefore apply here too.
            try
            {
                #region 引数チェック
                // 空文字時
                if (paramColumnName.IsNullValue())
                {
                    //--------------------------
                    // 上記以外の例外
                    //--------------------------
                    throw new ExCommonParameter();
                }
                #endregion

                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null)
                {
                    // 例外
                    throw new ExCommonNullInstance("_objTable");
                }

                // 列名が存在しない場合
                if (!IsColumn(paramColumnName))
                {
                    // 例外
                    throw new ExCommonSystem("列が存在しません(1)。[{0}]", paramColumnName);
                }
                #endregion

                //--------------------------
                // カラム名検索
                //--------------------------
                for (var iLoop = 0; iLoop < _objTable.Columns.Count; iLoop++)
                {
                    // 該当カラム時、値を戻す
                    var objColumn = _objTable.Columns[iLoop];
                    // Both sides are lowercased, so "Code", "CODE" and "code" find the same
                    // column. If several names differ only in case, the first in column order is
                    // read.
                    if (objColumn.ColumnName.ToLower().Equals(paramColumnName.ToLower()))
                    {
                        return Value(iLoop);
                    }
                }

                // 検索不能
                throw new ExCommonSystem("列が不明(2)。[{0}]", paramColumnName);
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // Errors from IsColumn or Value(int) reach this catch already wrapped once, so the
                // final message nests two location blocks.
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// Valuesメソッド
        /// </summary>
        /// <returns>対象行の値</returns>
        public object[] Values()
        {
            // There is no null conversion here. The row lookup has the same limits as Value(int)
            // and throws when Index is -1 or at EOF.
            try
            {
                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonSystem("データが存在しません。");
                }
                #endregion

                //--------------------------
                // 戻り値を格納
                //--------------------------
                var objList = new List<object>();
                // Copying ItemArray item by item yields a new array whose position n matches
                // column n, so Values()[n] is the unconverted form of Value(n).
                foreach (var objValue in _objTable.Rows[Index].ItemArray)
                {
                    objList.Add(objValue);
                }
                return objList.ToArray();
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// IsColumnメソッド
        /// </summary>
        /// <param name="paramColumnName">対象列名</param>
        /// <returns>True=存在する、False=存在しない</returns>
        public bool IsColumn(string paramColumnName)
        {
            // A null or empty name is treated as a parameter error and throws rather than
            // returning false, and a disposed recordset throws too. False is returned only when a
            // well-formed name matches no column of a live table.
            try
            {
                #region 引数チェック
                // 空文字時
                if (paramColumnName.IsNullValue())
                {
                    //--------------------------
                    // 上記以外の例外
                    //--------------------------
                    throw new ExCommonParameter();
                }
                #endregion

                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null)
                {
                    // 例外
                    throw new ExCommonNullInstance("_objTable");
                }
                #endregion

                //--------------------------
                // カラム名検索
                //--------------------------
                foreach (DataColumn objColumn in _objTable.Columns)
                {
                    // 該当カラム時、真を戻す
                    if (objColumn.ColumnName.ToLower().Equals(paramColumnName.ToLower()))
                    {
                        return true;
                    }
                }

                // 検索不能
                return false;
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// GetColumnNameメソッド
        /// </summary>
        /// <param name="paramColumnIndex">対象インデックス</param>
        /// <returns>列名</returns>
        public string GetColumnName(int paramColumnIndex)
        {
            // A table with no columns is reported as ExCommonNullInstance, the same exception as a
            // disposed one, before the range check runs. With 4 columns, indexes 0 to 3 return
            // names and 4 throws ExCommonSystem.
            try
            {
                #region 引数チェック
                // マイナス値時
                if (paramColumnIndex < 0)
                {
                    //--------------------------
                    // 上記以外の例外
                    //--------------------------
                    throw new ExCommonParameter();
                }
                #endregion

                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null || _objTable.Columns == null || _objTable.Columns.Count < 1)
                {
                    // 例外
                    throw new ExCommonNullInstance("_objTable");
                }

                // 列数以上のインデックス時
                if (_objTable.Columns.Count <= paramColumnIndex)
                {
                    throw new ExCommonSystem("列インデックスが最大値以上です。");
                }
                #endregion

                //--------------------------
                // 戻り値を格納
                //--------------------------
                return _objTable.Columns[paramColumnIndex].ColumnName;
            }
            catch (Exception ex)
            {
                //--------------------------
                // 例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
        }

        /// <summary>
        /// Outputメソッド
        /// </summary>
        /// <param name="paramPath">出力先ファイルパス</param>
        /// <param name="paramOverwrite">上書きするか(既定値=true)</param>
        /// <param name="paramSeparatorIsComma">区切り文字がカンマか(既定値=true)</param>
        public void Output(string paramPath, bool paramOverwrite = true, bool paramSeparatorIsComma = true)
        {
            // These locals are declared outside the try so the finally block can close the writer,
            // release the working table and remove the working folder on every path through the
            // method.
            StreamWriter objStreamWriter = null;
            DataTable objDtOutput = null;
            string strWorkPath = null;

            // Unlike OutputCsv, this method writes no header line and joins fields with
            // string.Join instead of JoinCsv.
            try
            {
                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonNullInstance();
                }

                // 出力先未設定時
                if (paramPath.IsNullValue())
                {
                    // An empty path is rejected before the working folder is looked up.
                    // strWorkPath is still null at that point, so the finally block skips the
                    // folder deletion.
                    throw new ExCommonParameter();
                }

                // 出力先にファイル存在有り & 上書きOFF時
                if (paramPath.IsFile() && !paramOverwrite)
                {
                    // An existing target is an error only when overwriting is off; with the
                    // default true this check never fails.
                    throw new ExCommonSystem("出力先にファイルが存在します。");
                }

                // 作業用フォルダ無効時
                strWorkPath = SClsCommonDirectory.GetPathWork();
                // The working folder must already exist. If GetPathWork returns an empty value or
                // a missing folder, the export stops before any file is created.
                if (strWorkPath.IsNullValue() || !strWorkPath.IsDirectory())
                {
                    // 処理スキップ
                    throw new ExCommonSystem("作業用フォルダが不明。");
                }
                #endregion

                //--------------------------
                // ディレクトリ補正
                //--------------------------
                SClsCommonDirectory.PathSeparator(ref strWorkPath, false);

                //--------------------------
                // 出力テーブルを準備
                //--------------------------
                objDtOutput = _objTable.CloneDataTable();

                //--------------------------
                // 作業時ファイル登録
                //--------------------------
                var strSavePath = string.Format("{0}{1}.txt", strWorkPath, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                // The temporary name is a 17-digit timestamp down to milliseconds plus .txt. A
                // file already at that path is deleted before the writer is opened on it.
                if (strSavePath.IsFile())
                {
                    strSavePath.FileDelete(true);
                }

                //--------------------------
                // StreamWriterの準備
                //--------------------------
                objStreamWriter = strSavePath.FileOpenWrite(false, true, false);

                #region CSV化からのStreamWriter
                //--------------------------
                // データを行へ格納
                //--------------------------
                if (objDtOutput.Rows != null && objDtOutput.Rows.Count > 0)
                {
                    // Lines are buffered and written in batches. A batch is flushed as soon as the
                    // buffer holds more than 500 lines, so 1200 rows are written as 501, 501 and a
                    // final 198.
                    var objWorkList = new List<string>();
                    foreach (DataRow objDrOutput in objDtOutput.Rows)
                    {
                        var objLine = new List<string>();
                        foreach (DataColumn objColumn in objDtOutput.Columns)
                        {
                            var objValue = objDrOutput[objColumn];
                            string strWork = null;

                            // Each field becomes text by type. Values flagged by IsNullValue
                            // become empty, booleans become True or False, dates become yyyy/MM/dd
                            // HH:mm:ss, and anything else uses its own ToString.
                            if (objValue.IsNullValue())
                            {
                                strWork = string.Empty;
                            }
                            else if (objValue.IsTypeOfBool())
                            {
                                strWork = objValue.ConvBoolean() ? Boolean.TrueString : Boolean.FalseString;
                            }
                            else if (objValue.IsTypeOfDate())
                            {
                                DateTime dtWork;
                                // Dates go through ToString and back through DateTime.TryParse
                                // under the current culture. A value that does not parse back, or
                                // that IsEmptyDate flags, is written as an empty field.
                                if (!DateTime.TryParse(objValue.ToString(), out dtWork) || dtWork.IsEmptyDate())
                                {
                                    strWork = string.Empty;
                                }
                                else
                                {
                                    // HH gives a 24-hour clock, so half past one in the afternoon
                                    // is written as 13:30:00.
                                    strWork = dtWork.ToString("yyyy/MM/dd HH:mm:ss");
                                }
                            }
                            else
                            {
                                strWork = objValue.ToString();
                            }

                            // Trimming removes leading and trailing spaces from every field, text
                            // included, so " AB " is written as AB.
                            objLine.Add(strWork.Trim());
                        }

                        // With the comma flag off, the fields are separated by a tab, as in
                        // OutputCsv. For example, "AB" and "12" give "AB\t12".
                        objWorkList.Add(string.Join(paramSeparatorIsComma ? "," : SClsCommonInfo.GCST_CHAR_TAB, objLine.ToArray()));

                        //--------------------------
                        // 行数が500行を超えた場合、ファイルへ書き込み
                        //--------------------------
                        if (objWorkList != null && objWorkList.Count > 500)
                        {
                            // Each batch is joined with newlines and written with WriteLine, so
                            // every line in the file, including the last, ends with a newline.
                            objStreamWriter.WriteLine(string.Join(Environment.NewLine, objWorkList.ToArray()));
                            // Clearing right after the write keeps the buffer at no more than 501
                            // lines.
                            objWorkList.Clear();
                        }
                    }

                    //--------------------------
                    // 取りこぼしをファイルへ書き込み
                    //--------------------------
                    if (objWorkList != null && objWorkList.Count > 0)
                    {
                        // This writes the remainder after the last full batch, which is under 501
                        // lines. With no rows at all, nothing is written, yet the empty file is
                        // still copied below.
                        objStreamWriter.WriteLine(string.Join(Environment.NewLine, objWorkList.ToArray()));
                        objWorkList.Clear();
                    }
                }
                #endregion

                //--------------------------
                // 出力先へ出力
                //--------------------------
                SClsCommonUtil.CloseStream(ref objStreamWriter);
                // Closing the writer before FileCopy makes sure all buffered text is in the
                // temporary file when it is copied to paramPath.
                strSavePath.FileCopy(paramPath, false, true);
            }
            catch (Exception ex)
            {
                //--------------------------
                //例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
            finally
            {
                //--------------------------
                // 作業用変数解放
                //--------------------------
                SClsCommonUtil.CloseStream(ref objStreamWriter);
                // The finally block runs on success and failure alike. On success the writer was
                // already closed before the copy, so this call matters when an exception left it
                // open.
                SClsCommonUtil.CloseDataTable(ref objDtOutput);

                //--------------------------
                // 作業用ファイル削除
                //--------------------------
                if (!strWorkPath.IsNullValue() && strWorkPath.IsDirectory())
                {
                    // DirectoryDelete is called on the working folder itself, not just the
                    // temporary file. It runs only when GetPathWork was reached and the folder
                    // exists. An exception here comes out of finally without the location wrapping
                    // used in the catch.
                    strWorkPath.DirectoryDelete(true, false);
                }
            }
        }

        /// <summary>
        /// OutputCsv
        /// </summary>
        /// <param name="paramPath">出力先ファイルパス</param>
        /// <param name="paramColumnOutput">列名を出力するか(既定値=true)</param>
        /// <param name="paramOverwrite">上書きするか(既定値=true)</param>
        /// <param name="paramSeparatorIsTab">区切り文字がタブか(既定値=false)</param>
        public void OutputCsv(string paramPath, bool paramColumnOutput = true, bool paramOverwrite = true, bool paramSeparatorIsTab = false)
        {
            StreamWriter objStreamWriter = null;
            DataTable objDtOutput = null;
            string strWorkPath = null;

            // The steps match Output, but a header line can be written first and each line is
            // joined through JoinCsv. The separator flag is the reverse of Output's, so the
            // default here is also a comma.
            try
            {
                #region 前提条件チェック
                // インスタンスがない場合
                if (_objTable == null)
                {
                    throw new ExCommonNullInstance();
                }

                // 出力先未設定時
                if (paramPath.IsNullValue())
                {
                    throw new ExCommonParameter();
                }

                // 出力先にファイル存在有り & 上書きOFF時
                if (paramPath.IsFile() && !paramOverwrite)
                {
                    throw new ExCommonSystem("出力先にファイルが存在します。");
                }

                // 作業用フォルダ無効時
                strWorkPath = SClsCommonDirectory.GetPathWork();
                if (strWorkPath.IsNullValue() || !strWorkPath.IsDirectory())
                {
                    // 処理スキップ
                    throw new ExCommonSystem("作業用フォルダが不明。");
                }
                #endregion

                //--------------------------
                // ディレクトリ補正
                //--------------------------
                SClsCommonDirectory.PathSeparator(ref strWorkPath, false);

                //--------------------------
                // 出力テーブルを準備
                //--------------------------
                objDtOutput = _objTable.CloneDataTable();

                //--------------------------
                // 作業時ファイル登録
                //--------------------------
                var strSavePath = string.Format("{0}{1}.txt", strWorkPath, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                if (strSavePath.IsFile())
                {
                    strSavePath.FileDelete(true);
                }

                //--------------------------
                // StreamWriterの準備
                //--------------------------
                objStreamWriter = strSavePath.FileOpenWrite(false, true, false);

                //--------------------------
                // CSV行を格納してファイルへ書き込み
                //--------------------------
                if (paramColumnOutput)
                {
                    // The header is written once, before any data, even when the table has no
                    // rows. An empty table therefore yields a file holding only the header line.
                    var objLine = new List<string>();

                    // 列名を格納
                    if (paramColumnOutput)
                    {
                        foreach (DataColumn objColumn in objDtOutput.Columns)
                        {
                            // The header uses Caption rather than ColumnName. DataColumn returns
                            // ColumnName as its Caption when no caption was set.
                            objLine.Add(objColumn.Caption);
                        }

                        // ファイルへ書き込み
                        objStreamWriter.WriteLine(objLine.JoinCsv(paramSeparatorIsTab, !paramSeparatorIsTab));
                    }
                }

                //--------------------------
                // データを行へ格納
                //--------------------------
                if (objDtOutput.Rows != null && objDtOutput.Rows.Count > 0)
                {
                    // Data lines get the same per-type conversion, trimming and 500-line batching
                    // as in Output.
                    var objWorkList = new List<string>();
                    foreach (DataRow objDrOutput in objDtOutput.Rows)
                    {
                        var objLine = new List<string>();
                        foreach (DataColumn objColumn in objDtOutput.Columns)
                        {
                            var objValue = objDrOutput[objColumn];
                            string strWork = null;

                            if (objValue.IsNullValue())
                            {
                                strWork = string.Empty;
                            }
                            else if (objValue.IsTypeOfBool())
                            {
                                strWork = objValue.ConvBoolean() ? Boolean.TrueString : Boolean.FalseString;
                            }
                            else if (objValue.IsTypeOfDate())
                            {
                                DateTime dtWork;
                                if (!DateTime.TryParse(objValue.ToString(), out dtWork) || dtWork.IsEmptyDate())
                                {
                                    strWork = string.Empty;
                                }
                                else
                                {
                                    strWork = dtWork.ToString("yyyy/MM/dd HH:mm:ss");
                                }
                            }
                            else
                            {
                                strWork = objValue.ToString();
                            }

                            objLine.Add(strWork.Trim());
                        }

                        // Header and data lines are joined with the same two flags derived from
                        // paramSeparatorIsTab, so both use one separator.
                        objWorkList.Add(objLine.JoinCsv(paramSeparatorIsTab, !paramSeparatorIsTab));

                        //--------------------------
                        // 行数が500行を超えた場合、ファイルへ書き込み
                        //--------------------------
                        if (objWorkList != null && objWorkList.Count > 500)
                        {
                            objStreamWriter.WriteLine(string.Join(Environment.NewLine, objWorkList.ToArray()));
                            objWorkList.Clear();
                        }
                    }

                    //--------------------------
                    // 取りこぼしをファイルへ書き込み
                    //--------------------------
                    if (objWorkList != null && objWorkList.Count > 0)
                    {
                        objStreamWriter.WriteLine(string.Join(Environment.NewLine, objWorkList.ToArray()));
                        objWorkList.Clear();
                    }
                }

                //--------------------------
                // 出力先へ出力
                //--------------------------
                SClsCommonUtil.CloseStream(ref objStreamWriter);
                // As in Output, closing first makes sure the temporary file is complete before it
                // is copied to paramPath.
                strSavePath.FileCopy(paramPath, false, true);
            }
            catch (Exception ex)
            {
                //--------------------------
                //例外の再スロー
                //--------------------------
                var strLogMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strLogMessage += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strLogMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strLogMessage += "--------------------------------------------------" + Environment.NewLine;
                strLogMessage += ex.Message;
                throw new Exception(strLogMessage, ex);
            }
            finally
            {
                //--------------------------
                // 作業用変数解放
                //--------------------------
                SClsCommonUtil.CloseStream(ref objStreamWriter);
                SClsCommonUtil.CloseDataTable(ref objDtOutput);

                //--------------------------
                // 作業用ファイル削除
                //--------------------------
                if (!strWorkPath.IsNullValue() && strWorkPath.IsDirectory())
                {
                    // The working folder goes through DirectoryDelete here too, whether the export
                    // succeeded or failed.
                    strWorkPath.DirectoryDelete(true, false);
                }
            }
        }
        #endregion
    }
}
