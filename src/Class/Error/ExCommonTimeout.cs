/*
 * Timeout exception with message forms for a plain timeout, a stated reason, an elapsed
 * millisecond count, a passed deadline, or a time window the call fell outside.
 */
namespace ZenvoLin.Class.Error
{
    using ZenvoLin.Class.Static;
    using System;
    using System.Text.RegularExpressions;

    public sealed class ExCommonTimeout : Exception
    {
        #region プライベート定数
        /// <summary>
        /// デフォルトメッセージ
        /// </summary>
        private const string PCST_DEFAULT_MESSAGE = "タイムアウトが発生しました。";
        /// <summary>
        /// 日時表示型式
        /// </summary>
        private const string PCST_DATE_FORMAT = "yyyy/MM/dd HH:mm:ss.fff";
        /// <summary>
        /// 日時表示型式(空白置換)
        /// </summary>
        private static string PCST_DATE = Regex.Replace(PCST_DATE_FORMAT, "[a-zA-Z]", "?");
        #endregion

        #region コンストラクタ
        public ExCommonTimeout()
        : base(ExCommonTimeout.PCST_DEFAULT_MESSAGE)
        { }
        public ExCommonTimeout(string paramReason)
        : base(string.Format("{0}[理由:{1}]", ExCommonTimeout.PCST_DEFAULT_MESSAGE, SClsCommonUtil.IsNullValue(paramReason) ? "不明" : paramReason))
        { }
        /// <summary>
        /// Values below 1 print a fixed word in place of a number, while 1500 prints as 1,500.
        /// </summary>
        public ExCommonTimeout(long paramElapsedMilliSecond)
        : base(string.Format("{0}ミリ秒経過したためタイムアウトしました。", paramElapsedMilliSecond < 1L ? "指定" : paramElapsedMilliSecond.ToString("#,##0")))
        { }
        /// <summary>
        /// An empty date prints as the display format with every letter replaced by ?, which gives
        /// ????/??/?? ??:??:??.???. Any other date is written as yyyy/MM/dd HH:mm:ss.fff.
        /// </summary>
        public ExCommonTimeout(DateTime paramEnd)
        : base(string.Format("指定時間を過ぎました。[{0}]", SClsCommonUtil.IsEmptyDate(paramEnd) ? PCST_DATE : paramEnd.ToString(PCST_DATE_FORMAT)))
        { }
        /// <summary>
        /// Each end of the window is judged separately, so one empty end shows placeholders while
        /// the other shows its time.
        /// </summary>
        public ExCommonTimeout(DateTime paramFrom, DateTime paramTo)
        : base(string.Format("指定時間外です。[{0} ～ {1}]", SClsCommonUtil.IsEmptyDate(paramFrom) ? PCST_DATE : paramFrom.ToString(PCST_DATE_FORMAT), SClsCommonUtil.IsEmptyDate(paramTo) ? PCST_DATE : paramTo.ToString(PCST_DATE_FORMAT)))
        { }
        #endregion
    }
}
