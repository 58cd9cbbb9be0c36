namespace ZenvoLin.EnumCommon
{
    #region " 日付計算 "
    /// <summary>
    /// 日付の間隔(STClsCommonDateCalc の DateAdd / DateDiff で使用)
    /// </summary>
    public enum DateInterval
    {
        /// <summary>年</summary>
        YEAR,
        /// <summary>四半期</summary>
        QUARTER,
        /// <summary>月</summary>
        MONTH,
        /// <summary>日</summary>
        DAY,
        /// <summary>週</summary>
        WEEK,
        /// <summary>週日</summary>
        WEEKDAY,
        /// <summary>時</summary>
        HOUR,
        /// <summary>分</summary>
        MINUTE,
        /// <summary>秒</summary>
        SECOND
    }
    #endregion

    #region " パスワード "
    /// <summary>
    /// パスワードに使用する文字の種類
    /// </summary>
    public enum PasswordPattern
    {
        /// <summary>英字・数字・記号</summary>
        ALL,
        /// <summary>英字</summary>
        ALPHABET,
        /// <summary>数字</summary>
        NUMBER,
        /// <summary>記号</summary>
        SYMBOL,
        /// <summary>英字・数字</summary>
        ALPHABET_NUMBER,
        /// <summary>英字・記号</summary>
        ALPHABET_SYMBOL,
        /// <summary>数字・記号</summary>
        NUMBER_SYMBOL
    }
    #endregion

    #region " カレンダー "
    /// <summary>
    /// カレンダーの表示位置(呼出元コントロールに対する位置)
    /// </summary>
    public enum CalendarPosition
    {
        /// <summary>左</summary>
        LEFT,
        /// <summary>右</summary>
        RIGHT,
        /// <summary>上</summary>
        UPPER,
        /// <summary>下</summary>
        LOWER,
        /// <summary>中央</summary>
        CENTER
    }
    #endregion

    #region " ネットワーク共有管理 "
    /// <summary>
    /// ネットワーク共有の接続状態
    /// </summary>
    public enum ShareMode
    {
        /// <summary>未接続</summary>
        DISCONNECT,
        /// <summary>接続</summary>
        CONNECT
    }
    #endregion
}
