/*
 * Holds an ID and up to five values, all typed as object, so callers can pass rows or pairs of any
 * type. The parameterized constructor first runs the parameterless one, which clears every
 * property to null, and then requires ID and VALUE_1 to be non-null. Clone makes a shallow copy,
 * so referenced objects are shared between the copy and the original. Dispose does nothing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZenvoLin.Class
{
    /// <summary>
    /// ID値データ
    /// </summary>
    public class ClsCommonIDValue : IDisposable, ICloneable
    {
        //---------------------------------------------------------------------
        //  プロパティ
        //---------------------------------------------------------------------
        public object ID { get; set; }
        /// <summary>
        /// All properties have public setters, so the non-null rule in the constructor is not
        /// enforced after construction.
        /// </summary>
        public object VALUE_1 { get; set; }
        public object VALUE_2 { get; set; }
        public object VALUE_3 { get; set; }
        public object VALUE_4 { get; set; }
        public object VALUE_5 { get; set; }

        //---------------------------------------------------------------------
        //  関数
        //---------------------------------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClsCommonIDValue()
        {
            try
            {
                // Sets every property to null explicitly, so a parameterless instance starts fully
                // empty.
                this.ID = null;
                this.VALUE_1 = null;
                this.VALUE_2 = null;
                this.VALUE_3 = null;
                this.VALUE_4 = null;
                this.VALUE_5 = null;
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
        /// コンストラクタ
        /// </summary>
        public ClsCommonIDValue(object paramId, object paramValue1, object paramValue2 = null, object paramValue3 = null, object paramValue4 = null, object paramValue5 = null)
            : this()
        {
            try
            {
                // Only ID and VALUE_1 are required: new ClsCommonIDValue(1, "A") leaves VALUE_2 to
                // VALUE_5 null, while new ClsCommonIDValue(1, null) throws, and the catch below
                // wraps it with location and type details.
                if (paramId == null || paramValue1 == null) { throw new Error.ExCommonParameter(); }

                this.ID = paramId;
                this.VALUE_1 = paramValue1;
                // Optional values default to null, so unpassed slots stay null.
                this.VALUE_2 = paramValue2;
                this.VALUE_3 = paramValue3;
                this.VALUE_4 = paramValue4;
                this.VALUE_5 = paramValue5;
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
        }

        /// <summary>
        /// クローン
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            try
            {
                // MemberwiseClone copies only the six references, so a mutable object held in ID
                // or a VALUE slot is shared by the clone and the original.
                return this.MemberwiseClone();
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
