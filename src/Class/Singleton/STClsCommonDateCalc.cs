/*
 * Computes calendar values by passing dates to VBScript functions run through a COM ScriptControl,
 * held as one lazily created shared instance. The constructor loads script text from the
 * VbsSTClsCommonDateCalc resource, strips comments, blank lines and tabs, and adds it to the
 * control. Every later call goes through Run with a function name and an argument array. DateAdd
 * and DateDiff first map a DateInterval to a VBScript interval code, then parse the returned text
 * as a DateTime or an int. Each Try method wraps its counterpart and turns failures into false
 * with a zeroed or null output, while the other methods throw wrapped exceptions.
 */
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
using ZenvoLin.EnumCommon;
using ZenvoLin.Properties;
using MSScriptControl;
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZenvoLin.Class.Singleton
{
    public sealed class STClsCommonDateCalc : IDisposable
    {
        #region プライベートフィールド
        /// <summary>
        /// Null until GetInstance first runs and again after DoDispose, so the next GetInstance
        /// builds a fresh ScriptControl and reloads the script.
        /// </summary>
        private static STClsCommonDateCalc _clsInstance;
        /// <summary>
        /// Set once in the constructor, and every calculation method calls Run on it, so all of
        /// them depend on the script having loaded without error.
        /// </summary>
        private readonly ScriptControl _objSc;
        #endregion

        #region コンストラクタ
        private STClsCommonDateCalc()
        {
            try
            {
                // Trimming first keeps leading and trailing whitespace of the resource from
                // surviving as empty lines.
                string strVbs = Resources.VbsSTClsCommonDateCalc.Trim();
                // Removes each apostrophe and the rest of its line, which is how VBScript marks
                // comments. This runs first so that lines which held only a comment become empty
                // and are merged by the next step.
                strVbs = Regex.Replace(strVbs, "'[^\\r\\n]+", string.Empty).Trim();
                // Collapses each run of CRLF pairs into one Environment.NewLine, so blank lines
                // between functions disappear and only single line breaks remain.
                strVbs = Regex.Replace(strVbs, "(\\r\\n)+", Environment.NewLine).Trim();
                // Turns each run of tabs into one space, so indentation shrinks but neighbouring
                // tokens stay separated.
                strVbs = Regex.Replace(strVbs, "\t+", " ").Trim();

                // Language is set before AddCode so the control parses the added text as VBScript.
                // A script syntax error surfaces here and is wrapped by the catch below.
                this._objSc = new ScriptControlClass();
                this._objSc.Language = "VBScript";
                this._objSc.AddCode(strVbs);
            }
            catch (Exception ex)
            {
                // When construction fails this way, GetInstance does not store an instance, so a
                // later GetInstance call attempts the whole load again.
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        #endregion

        #region パブリックメソッド(静的API)
        /// <summary>
        /// インスタンス取得
        /// </summary>
        /// <returns>インスタンス</returns>
        public static STClsCommonDateCalc GetInstance()
        {
            // Creates the instance on the first call and returns the same one afterwards. If the
            // constructor throws, _clsInstance stays null, the error reaches the caller wrapped
            // once more by this method's catch, and the next call tries again.
            try
            {
                if (STClsCommonDateCalc._clsInstance == null)
                {
                    STClsCommonDateCalc._clsInstance = new STClsCommonDateCalc();
                }
                return STClsCommonDateCalc._clsInstance;
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        /// <summary>
        /// 破棄 ※Finalizerの明示的な呼出し
        /// </summary>
        public static void DoDispose()
        {
            // Disposes and drops the shared instance so that later GetInstance calls rebuild it,
            // and does nothing when no instance exists.
            try
            {
                if (STClsCommonDateCalc._clsInstance != null)
                {
                    STClsCommonDateCalc._clsInstance.Dispose();
                    GC.ReRegisterForFinalize(STClsCommonDateCalc._clsInstance);
                    STClsCommonDateCalc._clsInstance = null;
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        #endregion

        #region パブリックメソッド
        public void Dispose()
        {
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 加算単位変換
        /// </summary>
        /// <param name="paramEnum">加算単位</param>
        /// <returns>加算単位変換後の値</returns>
        private string ConvDateIntervalToChar(DateInterval paramEnum)
        {
            // Maps each of the nine handled DateInterval members to the interval string used by
            // VBScript's DateAdd and DateDiff. For example, MINUTE gives n because m is taken by
            // MONTH, and WEEK gives ww while WEEKDAY gives w. Any other value falls to default and
            // throws ExCommonParameter, which the catch wraps.
            string result = null;
            try
            {
                switch (paramEnum)
                {
                    case DateInterval.YEAR:
                        result = "yyyy";
                        break;
                    case DateInterval.MONTH:
                        result = "m";
                        break;
                    case DateInterval.DAY:
                        result = "d";
                        break;
                    case DateInterval.HOUR:
                        result = "h";
                        break;
                    case DateInterval.MINUTE:
                        result = "n";
                        break;
                    case DateInterval.SECOND:
                        result = "s";
                        break;
                    case DateInterval.WEEKDAY:
                        result = "w";
                        break;
                    case DateInterval.WEEK:
                        result = "ww";
                        break;
                    case DateInterval.QUARTER:
                        result = "q";
                        break;
                    default:
                        throw new ExCommonParameter();
                }
                return result;
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 第何週か取得
        /// </summary>
        /// <param name="resultWeekRound">月の何週目か(月始めの土日は「1」になる。2週目以後は「月始めの土日」～「その日以後の次の土日」を「1」としてカウント)</param>
        /// <param name="resultWeekCount">曜日の値(1～7)</param>
        /// <param name="paramDate">日時(default:null(当日))</param>
        /// <returns>正常:true ※エラー:false</returns>
        internal bool CalendarWeekPart(out int resultWeekRound, out int resultWeekCount, DateTime paramDate = default(DateTime))
        {
            // Runs FuncIntWeekRound and then FuncIntWeekCount on the same date and parses each
            // answer as an int into the matching out parameter. A missing, non-numeric or below-1
            // answer throws, so such failures reach the caller as wrapped exceptions rather than
            // as false.
            bool result = false;
            try
            {
                // Because these are out parameters, the caller's variables hold -1, which is
                // outside the accepted range, if a later step throws part way through.
                resultWeekRound = -1;
                resultWeekCount = -1;
                // A date that IsEmptyDate reports empty is replaced once by the current time, so
                // both script calls see the same moment.
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? DateTime.Now : paramDate;

                object ret;

                // 月の何週目か取得
                object[] objRoundParams = new object[] { paramDate };
                // ScriptControl.Run takes its argument array by ref, so a local array variable is
                // passed for each call.
                ret = this._objSc.Run("FuncIntWeekRound", ref objRoundParams);
                // The answer is converted with ToString and then int.TryParse, so a numeric string
                // and a numeric variant both pass. For example, a returned 3 sets resultWeekRound
                // to 3, while 0 or text throws.
                if (SClsCommonUtil.IsNullValue(ret) || !int.TryParse(ret.ToString(), out resultWeekRound) || resultWeekRound < 1)
                {
                    throw new ExCommonSystem("第何週かが不明。");
                }

                // 曜日の値取得
                object[] objCountParams = new object[] { paramDate };
                ret = this._objSc.Run("FuncIntWeekCount", ref objCountParams);
                if (SClsCommonUtil.IsNullValue(ret) || !int.TryParse(ret.ToString(), out resultWeekCount) || resultWeekCount < 1)
                {
                    throw new ExCommonSystem("曜日値が不明。");
                }

                // Both values are already at least 1 here, so this is false only when
                // resultWeekCount is 8 or more. For example, 2 and 5 give true.
                result = (resultWeekRound > 0 && resultWeekCount > 0 && resultWeekCount < 8);
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
            return result;
        }
        /// <summary>
        /// 加算(試行)
        /// </summary>
        /// <param name="paramDateInterval">加算余部分列挙型</param>
        /// <param name="paramAdd">加算値</param>
        /// <param name="resultDate">結果</param>
        /// <param name="paramDate">対象日時(default:null(当日))</param>
        /// <returns>正常:true ※エラー:false</returns>
        public bool TryDateAdd(DateInterval paramDateInterval, int paramAdd, out DateTime resultDate, DateTime paramDate = default(DateTime))
        {
            // Reports DateAdd's outcome as a bool, but a zero paramAdd is treated as a caller
            // error. It throws ExCommonParameter inside the outer try, and the outer catch
            // rethrows it wrapped, even though DateAdd itself accepts zero.
            bool result;
            try
            {
                // Assigned first so the out parameter is set on every path, including the throw
                // for zero.
                resultDate = default(DateTime);
                if (paramAdd == 0)
                {
                    throw new ExCommonParameter();
                }
                try
                {
                    // Any failure inside DateAdd, such as an unmapped interval or an unparsable
                    // script answer, is swallowed and leaves the default date in place.
                    resultDate = this.DateAdd(paramDateInterval, paramAdd, paramDate);
                }
                catch (Exception)
                {
                    resultDate = default(DateTime);
                }
                // Success is judged from the date alone, using the same IsEmptyDate test that
                // DateAdd applies to its own parsed result.
                result = !SClsCommonUtil.IsEmptyDate(resultDate);
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
            return result;
        }
        /// <summary>
        /// 加算(実行)
        /// </summary>
        /// <param name="paramDateInterval">加算余部分列挙型</param>
        /// <param name="paramAdd">加算値</param>
        /// <param name="paramDate">日時(default:null(当日))</param>
        /// <returns>加算結果</returns>
        public DateTime DateAdd(DateInterval paramDateInterval, int paramAdd, DateTime paramDate = default(DateTime))
        {
            // Adds paramAdd units of the chosen interval to a date by calling FuncDateDateAdd and
            // parsing the answer back with DateTime.TryParse. The interval is mapped before the
            // zero shortcut, so an unmapped DateInterval throws even when paramAdd is 0.
            DateTime result;
            try
            {
                string strDateInterval = this.ConvDateIntervalToChar(paramDateInterval);
                if (SClsCommonUtil.IsNullValue(strDateInterval))
                {
                    throw new ExCommonSystem("加算対象が不明。");
                }
                // An empty date becomes DateTime.Now, so DateAdd(DAY, 0) returns the current time.
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? DateTime.Now : paramDate;

                // A zero amount skips the script and returns the date unchanged.
                if (paramAdd == 0)
                {
                    result = paramDate;
                }
                else
                {
                    DateTime dtResult = default(DateTime);
                    // The arguments are, in order, the interval code, the amount and the date. For
                    // MONTH and 2 the array is {"m", 2, date}.
                    object[] objParams = new object[] { strDateInterval, paramAdd, paramDate };
                    object ret = this._objSc.Run("FuncDateDateAdd", ref objParams);

                    // The answer is parsed as text with DateTime.TryParse under the current
                    // culture, so the script's date output must be readable in that culture. Null,
                    // unparsable or empty results throw.
                    if (SClsCommonUtil.IsNullValue(ret) || !DateTime.TryParse(ret.ToString(), out dtResult) || SClsCommonUtil.IsEmptyDate(dtResult))
                    {
                        throw new ExCommonSystem("結果取得に失敗。");
                    }
                    result = dtResult;
                }

                return result;
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        /// <summary>
        /// 差分取得(試行)
        /// </summary>
        /// <param name="paramDateInterval">DateInterval型</param>
        /// <param name="resultDiff">結果</param>
        /// <param name="paramDate1">日時1</param>
        /// <param name="paramDate2">日時2</param>
        /// <returns>取得結果</returns>
        public bool TryDateDiff(DateInterval paramDateInterval, out int resultDiff, DateTime paramDate1 = default(DateTime), DateTime paramDate2 = default(DateTime))
        {
            // Returns false with resultDiff 0 when DateDiff throws for any reason, and true
            // otherwise. This includes the 0 that DateDiff returns for two empty or two equal
            // dates.
            try
            {
                resultDiff = 0;
                try
                {
                    resultDiff = this.DateDiff(paramDateInterval, paramDate1, paramDate2);
                }
                catch (Exception)
                {
                    resultDiff = 0;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        /// <summary>
        /// 差分取得(実行)
        /// </summary>
        /// <param name="paramDateInterval">DateInterval型</param>
        /// <param name="paramDate1">日時1</param>
        /// <param name="paramDate2">日時2</param>
        /// <returns>取得結果</returns>
        public int DateDiff(DateInterval paramDateInterval, DateTime paramDate1 = default(DateTime), DateTime paramDate2 = default(DateTime))
        {
            // Gets the difference in the chosen interval from FuncIntDateDiff, passing the
            // interval code, paramDate1 and paramDate2 in that order, and parses the answer as an
            // int.
            int result = 0;
            try
            {
                // When both dates are empty it returns 0 before the interval is mapped, so an
                // unmapped DateInterval is not reported in this case.
                if (SClsCommonUtil.IsEmptyDate(paramDate1) && SClsCommonUtil.IsEmptyDate(paramDate2))
                {
                    return result;
                }
                // Equal non-empty dates also return 0 without calling the script.
                if (!SClsCommonUtil.IsEmptyDate(paramDate1) && !SClsCommonUtil.IsEmptyDate(paramDate2) && paramDate1.Equals(paramDate2))
                {
                    return result;
                }
                // Read once so an empty date on either side is replaced by the same instant. For
                // example, with only paramDate2 empty, the result is the difference from
                // paramDate1 to now.
                DateTime dtNow = DateTime.Now;

                paramDate1 = SClsCommonUtil.IsEmptyDate(paramDate1) ? dtNow : paramDate1;
                paramDate2 = SClsCommonUtil.IsEmptyDate(paramDate2) ? dtNow : paramDate2;

                string strDateInterval = ConvDateIntervalToChar(paramDateInterval);
                if (SClsCommonUtil.IsNullValue(strDateInterval))
                {
                    throw new ExCommonSystem("加算対象が不明。");
                }

                object[] objParams = new object[] { strDateInterval, paramDate1, paramDate2 };
                object ret = this._objSc.Run("FuncIntDateDiff", ref objParams);
                // An answer that is not a whole number within int range, such as text or a very
                // large value, throws instead of returning a partial value.
                if (SClsCommonUtil.IsNullValue(ret) || !int.TryParse(ret.ToString(), out result))
                {
                    throw new ExCommonSystem("結果取得に失敗。");
                }
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
            return result;
        }
        /// <summary>
        /// 日本語曜日取得(試行)
        /// </summary>
        /// <param name="resultName">日本語曜日名(NULL:なし)</param>
        /// <param name="paramDate">日時(標準: NULL　※指定なしの場合は、システム現在日付にて判定する)</param>
        /// <param name="paramShort">true:短縮表示 ※false:通常表示</param>
        /// <returns>正常:true ※エラー:false</returns>
        public bool TryWeekdayName(out string resultName, DateTime paramDate = default(DateTime), bool paramShort = false)
        {
            // Returns the name from WeekdayName and true, or null and false when WeekdayName
            // throws or returns a value that IsNullValue reports empty.
            try
            {
                resultName = null;
                try
                {
                    resultName = this.WeekdayName(paramDate, paramShort);
                }
                catch (Exception)
                {
                    resultName = null;
                }
                return !SClsCommonUtil.IsNullValue(resultName);
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }
        }
        /// <summary>
        /// 日本語曜日取得(実行)
        /// </summary>
        /// <param name="paramDate">日時(標準: NULL　※指定なしの場合は、システム現在日付にて判定する)</param>
        /// <param name="paramShort">true:短縮表示 ※false:通常表示</param>
        /// <returns>日本語曜日名</returns>
        public string WeekdayName(DateTime paramDate = default(DateTime), bool paramShort = false)
        {
            // Passes the date and the paramShort flag to FuncStrWeekdayName and returns the answer
            // as text. Only a null-like answer is rejected, so any string the script gives comes
            // back unchanged.
            string result;
            try
            {
                // A date that IsEmptyDate reports empty is replaced by the current time before the
                // script call.
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? DateTime.Now : paramDate;

                object[] objParams = new object[] { paramDate, paramShort };
                object ret = this._objSc.Run("FuncStrWeekdayName", ref objParams);
                if (SClsCommonUtil.IsNullValue(ret))
                {
                    throw new ExCommonSystem("結果取得に失敗。");
                }

                result = ret.ToString();
            }
            catch (Exception ex)
            {
                string strExceptionMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strExceptionMsg += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
                strExceptionMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strExceptionMsg += "--------------------------------------------------" + Environment.NewLine;
                strExceptionMsg += ex.Message;
                throw new Exception(strExceptionMsg, ex);
            }

            return result;
        }
        #endregion
    }
}
