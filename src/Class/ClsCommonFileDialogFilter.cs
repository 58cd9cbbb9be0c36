/*
 * Builds the Filter string for a Windows Forms file dialog from type/pattern pairs added in order.
 * The three collections are created together on the first Add. _listData keeps insertion order,
 * because Hashtable key order is not defined. A type added twice keeps its first pattern.
 * GetFilter turns each entry into "Type(pattern)|pattern" and joins them with "|". It adds an
 * all-files entry when nothing was added or when asked to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZenvoLin.Class
{
    /// <summary>
    /// WindowsFormfilter生成クラス
    /// </summary>
    public sealed class ClsCommonFileDialogFilter : IDisposable
    {
        //---------------------------------------------------------------------
        //  変数
        //---------------------------------------------------------------------

        //フィルタ情報
        private Hashtable _hsType = null;       //タイプ情報
        /// <summary>
        /// Maps each type to its pattern; _hsType maps each type to itself and is used here only
        /// for the duplicate check.
        /// </summary>
        private Hashtable _hsFilter = null;     //フィルタ情報
        /// <summary>
        /// Insertion order of types; GetFilter walks this list, not the hashtables.
        /// </summary>
        private List<string> _listData = null;      //フィルタ表示順序のデータ

        //---------------------------------------------------------------------
        //  関数
        //---------------------------------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClsCommonFileDialogFilter()
            : base()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClsCommonFileDialogFilter(string paramType, string paramFilter)
            : this()
        {
            try
            {
                if (Static.SClsCommonUtil.IsNullValue(paramType) == true || Static.SClsCommonUtil.IsNullValue(paramFilter) == true) { throw new Error.ExCommonParameter(); }
                // Arguments are checked here as well as in Add, so a blank type or pattern fails
                // construction.
                this.Add(paramType, paramFilter);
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
                // Only the two hashtables are cleared here; _listData is not touched.
                Static.SClsCommonUtil.ClearCollection(ref _hsType);
                Static.SClsCommonUtil.ClearCollection(ref _hsFilter);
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
        /// filterにタイプを追加
        /// </summary>
        /// <param name="paramType">種類</param>
        /// <param name="paramFilter">拡張子</param>
        public void Add(string paramType, string paramFilter)
        {
            try
            {
                //引数ﾁｪｯｸ
                if (Static.SClsCommonUtil.IsNullValue(paramType) == true || Static.SClsCommonUtil.IsNullValue(paramFilter) == true) { throw new Error.ExCommonParameter(); }
                // A duplicate type is ignored and the first pattern kept: Add("CSV","*.csv") then
                // Add("CSV","*.txt") leaves *.csv.
                if (_hsFilter != null && _hsType != null && _hsType.ContainsKey(paramType) == true) { return;/*既にﾀｲﾌﾟが存在する場合終了*/}

                //パラメータ設定終了後、初回登録時にインスタンス生成
                if (_hsFilter == null && _hsType == null && _listData == null)
                {
                    // All three collections are created together, so later code can treat them as
                    // all set or all null.
                    this._hsType = new Hashtable();
                    this._hsFilter = new Hashtable();
                    this._listData = new List<string>();
                }
                //追加
                this._hsType.Add(paramType, paramType);//タイプ
                this._hsFilter.Add(paramType, paramFilter);//フィルタ
                // The order list is what fixes the display order in GetFilter.
                this._listData.Add(paramType); //順番をmapした単純なのリストを用意　※HAshtableのKeyだけでは順序が固定できないため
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
        /// filterを取得
        /// </summary>
        /// <param name="paramAddAll">trueの場合、フィルタがない場合も,全てのﾌｧｲﾙﾌｨﾙﾀを追加する</param>
        public string GetFilter(bool paramAddAll = false)
        {
            List<string> listFilter = new List<string>();

            try
            {
                //引数ﾁｪｯｸ
                if (this._hsFilter == null || this._hsType == null || this._listData == null || this._listData.Count < 1)
                {
                    // With nothing added, the result is "全てのﾌｧｲﾙ(*.*)|*.*", whatever paramAddAll
                    // is.
                    listFilter.Add("全てのﾌｧｲﾙ(*.*)|*.*");
                }
                else
                {
                    foreach (string typeOne in this._listData)
                    {
                        // Every listed type must have a pattern in _hsFilter, or this throws.
                        if (this._hsFilter.ContainsKey(typeOne) == false) { throw new Error.ExCommonSystem("タイプに対するフィルタが不明。[{0}]", typeOne); }
                        string strFil = (string)this._hsFilter[typeOne];
                        // For example type "CSV" with pattern "*.csv" gives "CSV(*.csv)|*.csv".
                        listFilter.Add(string.Format("{0}({1})|{1}", typeOne, strFil));
                    }
                    // On this branch the list already has at least one entry, so the all-files
                    // entry is added last only when paramAddAll is true.
                    if (paramAddAll == true || listFilter == null || listFilter.Count < 1)
                    {
                        listFilter.Add("全てのﾌｧｲﾙ(*.*)|*.*");
                    }
                }
                // With CSV and Text added and paramAddAll true, this returns
                // "CSV(*.csv)|*.csv|Text(*.txt)|*.txt|全てのﾌｧｲﾙ(*.*)|*.*".
                return string.Join("|", listFilter.ToArray());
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
