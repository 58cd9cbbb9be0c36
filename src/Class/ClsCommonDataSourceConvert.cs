/*
 * Collects value/display pairs in memory and turns them into a two-column DataTable, which can
 * then be bound to a ComboBox or ListBox. The value type is fixed at construction (string when
 * none is given), and every value passed to Add is checked against it. Pairs come in one at a time
 * or from every record of a ClsCommonRecordset; the recordset overload routes each record through
 * the single-pair Add. Values are kept unique by Equals: a repeat is either ignored or moved to
 * the end with its new display text. GetDataSource reads the list in insertion order, and
 * SetComboBox and SetListBox bind its result using the COLUMN_VALUE and COLUMN_DISPLAY constants
 * as ValueMember and DisplayMember.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Reflection;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Class
{
    /// <summary>
    /// データソース変換クラス
    /// </summary>
    public sealed class ClsCommonDataSourceConvert : IDisposable
    {

        // ********************************************************** 定数定義

        /// <summary>
        /// 表示値を格納する領域名
        /// </summary>
        public const string GCST_MEMBER_VALUE = "COLUMN_VALUE";

        /// <summary>
        /// 表示名を格納する領域名
        /// </summary>
        public const string GCST_MEMBER_DISP = "COLUMN_DISPLAY";

        // ********************************************************** 内部構造体定義

        private struct PStcData
        {
            /// <summary>
            /// Held as object so one struct serves whatever type _typeValue names; lookups use
            /// Equals, so boxed numbers of the same type match by value.
            /// </summary>
            internal object objValue;
            internal string strDisp;
        };

        // ********************************************************** クラス内ファイル

        List<PStcData> _listData;
        /// <summary>
        /// Exact runtime type that every value given to Add must have; it also becomes the DataType
        /// of the COLUMN_VALUE column in GetDataSource. With the default string type, Add(1, "x")
        /// is rejected because Int32 is not String.
        /// </summary>
        readonly Type _typeValue;

        // ********************************************************* コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClsCommonDataSourceConvert(Type paramValueType = null)
        {
            try
            {
                _listData = new List<PStcData>();
                // A null argument means string, so new ClsCommonDataSourceConvert() accepts only
                // string values.
                _typeValue = paramValueType == null ? typeof(string) : paramValueType;
            }
            catch (Exception e)
            {
                // Every method in both classes wraps failures the same way: the message holds the
                // class and method name, the trailing 行-with-digits match from the stack trace
                // (empty when absent), the exception type name and the original message, with the
                // original kept as InnerException. A failure inside a nested call, such as Add
                // calling Remove, therefore carries one such block per level.
                string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
                strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
                strErrMess += "--------------------------------------------------" + Environment.NewLine;
                strErrMess += e.Message;
                throw new Exception(strErrMess, e);
            }
        }

        /// <summary>
        /// Dispose処理
        /// </summary>
        public void Dispose()
        {
        }

        // ********************************************************** メソッド定義

        /// <summary>
        /// 値が一致するか判定
        /// </summary>
        /// <param name="paramValue">値</param>
        /// <returns>判定結果</returns>
        private bool IsSameValue(object paramValue)
        {

            // ********************************************************** 処理実行

            try
            {

                // ------------------------------------------------- 入力チェック

                if (SClsCommonUtil.IsNullValue(paramValue))
                {
                    // Both Add and Remove rely on this lookup. A null value cannot be looked up,
                    // so it is reported as a parameter error rather than answered with false.
                    throw new ExCommonParameter();
                }
                // A missing or empty list simply means no match.
                if (_listData == null || _listData.Count < 1)
                {
                    return (false);
				}

				// ------------------------------------------------ 取得値判定

				foreach (PStcData buf in _listData)
				{
					// Linear search using the argument's Equals; in an int store, a stored 5 is
					// found by 5 and the first match ends the search.
					if (paramValue.Equals(buf.objValue))
					{
						return (true);
					}
				}
				return (false);
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{

			// ********************************************************** 処理実行

			try
			{

				// -------------------------------------------------- クリア処理

				if (_listData != null)
				{
					// Empties the existing list; the else branch rebuilds it when it is null, so
					// after Clear the instance is ready for Add either way.
					_listData.Clear();
				}
				else
				{
					// リストの作り直し
					_listData = new List<PStcData>();
				}
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

		/// <summary>
		/// 対象を削除
		/// </summary>
		/// <param name="paramValue">値</param>
		public void Remove(object paramValue)
		{

			// ********************************************************** 処理実行

			try
			{

				// ------------------------------------------------- 入力チェック

				if (SClsCommonUtil.IsNullValue(paramValue))
				{
					throw new ExCommonParameter();
				}
				// IsSameValue already rejects null and answers false for an empty list, so the
				// loop below only runs when a match is known to exist.
				if (!IsSameValue(paramValue))
				{
					// 該当値なし
					return;
				}

				// ----------------------------------------------- 値の削除処理

				foreach (PStcData buf in _listData)
				{
					// The loop stops right after List.Remove because changing the list invalidates
					// the foreach enumerator; Add keeps values unique, so only one entry needs
					// removing. List.Remove compares the struct copy field by field, so it deletes
					// exactly that pair.
					if (buf.objValue.Equals(paramValue))
					{
						_listData.Remove(buf);
						break;
					}
				}
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

        /// <summary>
        /// 1レコード追加
        /// </summary>
        /// <param name="paramValue">値</param>
        /// <param name="paramDisp">表示名</param>
        /// <param name="paramOverwrite">上書き切替（true：有効）</param>
        public void Add(object paramValue, string paramDisp, bool paramOverwrite = false)
        {

			// ********************************************************* 変数宣言

			PStcData strWk_Data;

			// ********************************************************** 処理実行

			try
			{

				// ------------------------------------------------- 入力チェック

				if (SClsCommonUtil.IsNullValue(paramDisp))
				{
					// Display text is mandatory, and the value's type is checked next.
					throw new ExCommonParameter();
				}
				// The check is on the exact runtime type, so a subclass or a different numeric
				// width of the declared type is rejected.
				if (!paramValue.GetType().Equals(_typeValue))
				{
					throw new ExCommonSystem("値の型が一致しません。[{0}]", paramValue.GetType().Name);
				}
				// Duplicate rule: after Add(1, "A"), a later Add(1, "B") leaves "A" in place. With
				// paramOverwrite true the old pair is removed and (1, "B") is appended at the end,
				// so the item also moves to the last position.
				if (!SClsCommonUtil.IsNullValue(paramValue) && IsSameValue(paramValue))
				{
					if (paramOverwrite)
					{
						// 値を上書きする（削除してから追加）
						Remove(paramValue);
					}
					else
					{
						// 値重複
						return;
					}
				}
				// Makes sure a list exists before appending, for instance when the field was null.
				if (_listData == null || _listData.Count < 1)
				{
					// リストの作り直し
					_listData = new List<PStcData>();
				}

				// --------------------------------------------- 値の再レイアウト

				strWk_Data.objValue = paramValue;
				strWk_Data.strDisp = paramDisp;
				// PStcData is a struct, so the list stores a copy of the filled local.
				_listData.Add(strWk_Data);
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

		/// <summary>
		/// レコードセットを使って追加を行う
		/// </summary>
		/// <param name="paramRecordset">レコードセット</param>
		/// <param name="paramColumnValue">値を格納する列名（省略時：0列）</param>
		/// <param name="paramColumnDisp">表示名を格納する列名（省略時：1列）</param>
		/// <param name="paramOverwrite">上書き切替（true：有効）</param>
		public void Add(ClsCommonRecordset paramRecordset, string paramColumnValue = null, string paramColumnDisp = null, bool paramOverwrite = false)
        {

			// ********************************************************* 変数宣言

			int intWk_RecordIndex;
			string strWk_ColumnValue;
			string strWk_ColumnDisp;
			object objWk_Value;
			object objWk_Disp;

			// ********************************************************** 処理実行

			try
			{

				// ------------------------------------------------- 入力チェック

				if (paramRecordset == null || paramRecordset.RecordCount < 1)
				{
					// An empty or missing recordset is an error, not a no-op.
					throw new ExCommonParameter();
				}
				// Column names must be given together or not at all; giving only one is a
				// parameter error that names the missing one.
				if (SClsCommonUtil.IsNullValue(paramColumnValue) && !SClsCommonUtil.IsNullValue(paramColumnDisp))
				{
					throw new ExCommonParameter("paramColumnValue");
				}
				if (!SClsCommonUtil.IsNullValue(paramColumnValue) && SClsCommonUtil.IsNullValue(paramColumnDisp))
				{
					throw new ExCommonParameter("paramColumnDisp");
				}
				// Named columns are verified with IsColumn before any record is read.
				if (!SClsCommonUtil.IsNullValue(paramColumnValue) && !paramRecordset.IsColumn(paramColumnValue))
				{
					throw new ExCommonSystem("列名が存在しません。[{0}]", paramColumnValue);
				}
				if (!SClsCommonUtil.IsNullValue(paramColumnDisp) && !paramRecordset.IsColumn(paramColumnDisp))
				{
					throw new ExCommonSystem("列名が存在しません。[{0}]", paramColumnDisp);
				}

				// ------------------------------------------- 表示名列名の取得

				strWk_ColumnValue = paramColumnValue;
				strWk_ColumnDisp = paramColumnDisp;
				// When both names are omitted, the values come from column 0 and the display text
				// from column 1.
				if (SClsCommonUtil.IsNullValue(paramColumnValue) && SClsCommonUtil.IsNullValue(paramColumnDisp))
				{
					// 列名未指定の場合は、0列目、1列目を対象とする
					strWk_ColumnValue = paramRecordset.GetColumnName(0);
					strWk_ColumnDisp = paramRecordset.GetColumnName(1);
				}
				else if (SClsCommonUtil.IsNullValue(paramColumnValue) || SClsCommonUtil.IsNullValue(paramColumnDisp))
				{
					// 列名未指定
					throw new ExCommonSystem("取得対象列が不明。");
				}

				// ------------------------------------------------ データ変換

				intWk_RecordIndex = -1;											// 処理件数取得
				// The recordset is rewound first so every record is converted whatever its current
				// position; after the loop it is left at EOF.
				paramRecordset.MoveFirst();										// 先頭レコードへ移動
				while (!paramRecordset.EOF)
				{

					// --------------------------------------- データ取得/変換処理

					intWk_RecordIndex++;
					objWk_Value = paramRecordset.Value(strWk_ColumnValue);
					objWk_Disp = paramRecordset.Value(strWk_ColumnDisp);
					// Each record goes through the single-pair Add, so the type check and the
					// duplicate rule apply per row, and the display cell is turned into text with
					// ToString. If a row fails, the loop stops, and the pairs from earlier rows
					// stay in the list.
					Add(objWk_Value, objWk_Disp.ToString(), paramOverwrite);

					// -------------------------------------------------- 次処理

					paramRecordset.MoveNext();									// 次レコードへ移動
				}
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

		/// <summary>
		/// データソースの取得処理
		/// </summary>
		/// <param name="paramIsNotNull">NULL値表示無効（true：表示しない）</param>
		/// <param name="paramShowValue">値を表示するか（true：有効）</param>
		/// <returns>データソース</returns>
		public DataTable GetDataSource(bool paramIsNotNull = true, bool paramShowValue = false, string paramNullDisplay = null)
		{

			// ********************************************************* 変数宣言

			bool blnRet;
			DataTable dtbRet;
			DataRow strWk_DataRow;
			object objWk_Value;
			string strWk_Disp;
			DataRow strWk_Row;

			// ********************************************************** 処理実行

			blnRet = false;
			dtbRet = null;
			try
			{

				// ------------------------------------------------- 入力チェック

				if (_listData == null || _listData.Count < 1)
				{
					// Building from an empty store is an error, so a returned table always has at
					// least one data row.
					throw new ExCommonNullInstance();
				}

                // -------------------------------------------- データソースの作成

                dtbRet = new DataTable();
                // The value column is typed with the type fixed in the constructor, so the stored
                // objects go into it unchanged.
                dtbRet.Columns.Add(GCST_MEMBER_VALUE, this._typeValue);
                dtbRet.Columns.Add(GCST_MEMBER_DISP, typeof(string));

                // NULL値表示処理
                if (!paramIsNotNull)
				{
					// With paramIsNotNull false, a leading empty row is added. Its value cell
					// stays DBNull, and its display cell gets paramNullDisplay when one is given,
					// otherwise it also stays DBNull.
					strWk_DataRow = dtbRet.NewRow();
					if (!SClsCommonUtil.IsNullValue(paramNullDisplay))
					{
						strWk_DataRow[ClsCommonDataSourceConvert.GCST_MEMBER_DISP] = paramNullDisplay;
					}
					dtbRet.Rows.Add(strWk_DataRow);
				}

				// 表示処理
				foreach (PStcData buf in _listData)
				{
					objWk_Value = buf.objValue;
					strWk_Disp = buf.strDisp;
					// With paramShowValue the shown text becomes value:display, so the pair (3,
					// "Red") appears as "3:Red"; the stored display text itself is not changed.
					if (paramShowValue)
					{
						strWk_Disp = string.Format("{0}:{1}", objWk_Value.ToString(), strWk_Disp);
					}
					strWk_Row = dtbRet.NewRow();
					strWk_Row[ClsCommonDataSourceConvert.GCST_MEMBER_VALUE] = objWk_Value;
					strWk_Row[ClsCommonDataSourceConvert.GCST_MEMBER_DISP] = strWk_Disp;
					dtbRet.Rows.Add(strWk_Row);
				}
				// AcceptChanges marks the new rows as unchanged, so the table starts with no
				// pending additions.
				dtbRet.AcceptChanges();

				// ---------------------------------------------- 戻り値設定処理

				blnRet = dtbRet != null && dtbRet.Rows != null && dtbRet.Rows.Count > 0;
				// blnRet is true only when the table has rows. The finally block closes the table
				// when blnRet is false, including on any exception; a successful table is handed
				// to the caller still open.
				return (dtbRet);
			}
			catch (Exception e)
			{
				blnRet = false;
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
			finally
			{

				// ---------------------------------------------- 終了処理

				if (!blnRet)
				{
					SClsCommonUtil.CloseDataTable(ref dtbRet);
				}
			}
		}

		/// <summary>
		/// コンボボックスに設定する
		/// </summary>
		/// <param name="prmretComboBox">対象コンボボックス</param>
		/// <param name="paramIsNotNull">NULL値表示無効（true：表示しない）</param>
        /// <param name="paramShowValue">値を表示するか（true：有効）</param>
        public void SetComboBox(ref ComboBox prmretComboBox, bool paramIsNotNull = true, bool paramShowValue = false, string paramNullDisplay = null)
		{

			// ********************************************************* 変数宣言

			DataTable dtbWk_DataSource;
			bool blnWk_Recordset;

			// ********************************************************** 処理実行

			dtbWk_DataSource = null;
			blnWk_Recordset = false;
			try
			{

				// ------------------------------------------------- 入力チェック

				if (prmretComboBox == null)
				{
					throw new ExCommonParameter();
				}

                // データソース取得
                dtbWk_DataSource = GetDataSource(paramIsNotNull, paramShowValue,paramNullDisplay);
				// The row check is repeated here because this flag also decides, in finally,
				// whether the table gets closed.
				blnWk_Recordset = dtbWk_DataSource != null && dtbWk_DataSource.Rows != null && dtbWk_DataSource.Rows.Count > 0;
				if (!blnWk_Recordset)
				{
					throw new ExCommonSystem("データ変換に失敗。");
				}

				// --------------------------------------------- 画面部品へ代入

				SClsCommonUtil.ClearControl(ref prmretComboBox);
				// DropDownList limits the box to the bound items, so no free text can be typed.
				prmretComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				// BeginUpdate is paired with the EndUpdate in finally, which runs whether or not
				// binding succeeds.
				prmretComboBox.BeginUpdate();
				// ValueMember and DisplayMember are set before DataSource, so the binding uses
				// these columns as soon as the data arrives.
				prmretComboBox.ValueMember = ClsCommonDataSourceConvert.GCST_MEMBER_VALUE;
				prmretComboBox.DisplayMember = ClsCommonDataSourceConvert.GCST_MEMBER_DISP;
				prmretComboBox.DataSource = dtbWk_DataSource;
				// Clears the selection so the box starts with nothing chosen, even when the
				// optional null row is present.
				prmretComboBox.SelectedIndex = -1;
			}
			catch (Exception e)
			{
				blnWk_Recordset = false;
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
			finally
			{

				// -------------------------------------------------- 終了処理

				if (!blnWk_Recordset)
				{
					SClsCommonUtil.CloseDataTable(ref dtbWk_DataSource);
				}
				if (prmretComboBox != null)
				{
					prmretComboBox.EndUpdate();
				}
			}
		}

        /// <summary>
        /// リストボックスに設定する
        /// </summary>
        /// <param name="prmretListBox">対象リストボックス</param>
        /// <param name="paramShowValue">値を表示するか（true：有効）</param>
        public void SetListBox(ref ListBox prmretListBox, bool paramShowValue = false)
        {

            // ********************************************************* 変数宣言

            DataTable dtbWk_DataSource;
            bool blnWk_Recordset;

            // ********************************************************** 処理実行

            dtbWk_DataSource = null;
            blnWk_Recordset = false;
            try
            {

                // ------------------------------------------------- 入力チェック

                if (prmretListBox == null)
                {
                    throw new ExCommonParameter();
                }

                // データソース取得
                dtbWk_DataSource = GetDataSource(true, paramShowValue);
                blnWk_Recordset = dtbWk_DataSource != null && dtbWk_DataSource.Rows != null && dtbWk_DataSource.Rows.Count > 0;
                if (!blnWk_Recordset)
                {
                    throw new ExCommonSystem("データ変換に失敗。");
                }

                // --------------------------------------------- 画面部品へ代入

                SClsCommonUtil.ClearControl(ref prmretListBox);
                prmretListBox.BeginUpdate();
                prmretListBox.ValueMember = ClsCommonDataSourceConvert.GCST_MEMBER_VALUE;
                prmretListBox.DisplayMember = ClsCommonDataSourceConvert.GCST_MEMBER_DISP;
                prmretListBox.DataSource = dtbWk_DataSource;
                // ListBox rejects setting SelectedIndex when SelectionMode is None, so the
                // selection reset is skipped in that mode.
                if (prmretListBox.SelectionMode != SelectionMode.None)
                {
                    prmretListBox.SelectedIndex = -1;
                }
            }
            catch (Exception e)
            {
                blnWk_Recordset = false;
                string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
                strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
                strErrMess += "--------------------------------------------------" + Environment.NewLine;
                strErrMess += e.Message;
                throw new Exception(strErrMess, e);
            }
            finally
            {

                // -------------------------------------------------- 終了処理

                if (!blnWk_Recordset)
                {
                    // On failure the newly built table is closed; on success it stays alive as the
                    // control's DataSource.
                    SClsCommonUtil.CloseDataTable(ref dtbWk_DataSource);
                }
                if (prmretListBox != null)
                {
                    prmretListBox.EndUpdate();
                }
            }
        }
    }
}
