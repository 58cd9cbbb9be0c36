/*
 * Converts between Western dates and Japanese era (wareki) notation, using a ja-JP culture whose
 * calendar is set to JapaneseCalendar. The single instance's constructor probes that calendar for
 * the earliest date it can format and for the end of year 99 of the current era. It also reads the
 * era names by reflection into four parallel lists (long Japanese, short Japanese, alphabet,
 * numeric code) and works out each era's first and last day. The Is* methods test a string against
 * those lists, ConvGengo maps between the lists by shared index, and the ConvWareki* methods
 * format a date in era form once IsDateRange accepts it. ConvDate and the string overload of
 * ConvWarekiJapaneseMonth go the other way, trying several input patterns in turn. Every public
 * method wraps any exception in a new Exception that carries the method name, the stack-trace line
 * marker, the error type and the inner message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Class.Singleton {
    /// <summary>
    /// Reached only through GetInstance. The private constructor does all the table building, so
    /// later calls only read the lists, the dictionary and the range values.
    /// </summary>
    public sealed class STClsCommonWareki : IDisposable {
        /// <summary>
        /// Holds the one instance. GetInstance fills it on first use, and DoDispose sets it back to
        /// null so that the next GetInstance rebuilds everything.
        /// </summary>
        private static STClsCommonWareki _clsInstance = null;
        
        /// <summary>
        /// Every "gg"/"yy" format and every ParseExact with an era pattern in this class goes
        /// through this culture, so era names and era years come from the Japanese calendar set on
        /// it.
        /// </summary>
        private readonly CultureInfo _objCulture = null;
        
        /// <summary>
        /// Short Japanese era names, parallel by index to the long list. Where the runtime returns
        /// the long name as the abbreviation, only its first character is kept.
        /// </summary>
        private readonly List<string> _listGengoJapaneseShort = null;
        
        /// <summary>
        /// Long Japanese era names in the order used for the numeric codes. An era's long name is
        /// also its key into _dicDate.
        /// </summary>
        private readonly List<string> _listGengoJapaneseLarge = null;
        
        /// <summary>
        /// Abbreviated English era names, parallel by index to the Japanese lists.
        /// </summary>
        private readonly List<string> _listGengoAlphabet = null;
        
        /// <summary>
        /// Numeric codes built from list position, so an era's code is its index plus one, written
        /// with no leading zeros.
        /// </summary>
        private readonly List<string> _listGengoNumber = null;
        
        /// <summary>
        /// Maps each long era name to a two-element array: index 0 is the era's first day and index
        /// 1 its last day. The newest era ends at DateMax.
        /// </summary>
        private readonly Dictionary<string, DateTime[]> _dicDate = null;
        
        /// <summary>
        /// Long name of the era that DateTime.Now fell in when the instance was built.
        /// </summary>
        public string NowGengoJapaneseLarge { get; private set; } = null;
        
        /// <summary>
        /// Taken as the last entry of the short list, the position the constructor treats as the
        /// newest era; the alphabet and number properties below are picked the same way.
        /// </summary>
        public string NowGengoJapaneseShort { get; private set; } = null;
        
        public string NowGengoAlphabet { get; private set; } = null;
        
        public string NowGengoNumber { get; private set; } = null;
        
        /// <summary>
        /// Earliest date the Japanese calendar will format, found by the probing loops in the
        /// constructor. It is the lower bound of IsDateRange.
        /// </summary>
        public DateTime DateMin { get; private set; } = DateTime.MinValue;
        
        /// <summary>
        /// December 31 of year 99 of the era current at construction. It is the upper bound of
        /// IsDateRange and the end of the last era in _dicDate.
        /// </summary>
        public DateTime DateMax { get; private set; } = DateTime.MinValue;
        
        /// <summary>
        /// Western-form "min ～ max" text, shown in the out-of-range error messages.
        /// </summary>
        private readonly string _strRangeDate;
        
        /// <summary>
        /// The same range in era form, with a first year shown as 元年.
        /// </summary>
        private readonly string _strRangeWareki;
        
        private STClsCommonWareki() {
            try {
                this._objCulture = new CultureInfo("ja-JP", true);
                // With this calendar, "gg" and "yy" produce era names and era years instead of
                // Gregorian values.
                this._objCulture.DateTimeFormat.Calendar = new JapaneseCalendar();
                this.NowGengoJapaneseLarge = System.DateTime.Now.ToString("gg", this._objCulture);
                // Appends "99年12月31日" to the current era name and parses it with the era pattern.
                // The result is the last date that a two-digit era year can reach in the current
                // era.
                this.DateMax = System.DateTime.ParseExact(this.NowGengoJapaneseLarge + "99年12月31日", "ggyy年MM月dd日", this._objCulture);
                // Probing starts from a fixed Gregorian date. The first loop adds a year before
                // its first try, so that starting date itself is never tested.
                DateTime tmpDateChange = new System.DateTime(1868, 1, 1);
                // Each of the three probing loops has a 3000 ms budget measured with
                // GetBootMilliSecond. The difference is taken as an absolute value, and once it is
                // exceeded ExCommonTimeout is thrown.
                int tmpBeginCountMilliSecond = SClsCommonUtil.GetBootMilliSecond();
                int tmpWaitCountMilliSecond = tmpBeginCountMilliSecond;
                // Step 1: move forward a year at a time until ToString succeeds, that is, until
                // the date is inside the calendar's range. An ArgumentOutOfRangeException means
                // the date is still too early.
                while (true) {
                    try {
                        tmpDateChange = tmpDateChange.AddYears(1);
                        // Only whether this throws matters; the formatted text is discarded.
                        tmpDateChange.ToString("ggyy.MM.dd", this._objCulture);
                        break;
                    }
                    catch (ArgumentOutOfRangeException) {
                    }
                    catch (Exception) {
                        throw;                    }
                    if (Math.Abs(tmpBeginCountMilliSecond - tmpWaitCountMilliSecond) > 3000) {
                        throw new ExCommonTimeout(3000);                    }
                    tmpWaitCountMilliSecond = SClsCommonUtil.GetBootMilliSecond();
                }
                tmpBeginCountMilliSecond = SClsCommonUtil.GetBootMilliSecond();
                tmpWaitCountMilliSecond = tmpBeginCountMilliSecond;
                // Step 2: from the first formattable year, go back one month at a time until
                // formatting fails again. This leaves tmpDateChange on a date just before the
                // range starts, at most a month early.
                while (true) {
                    try {
                        tmpDateChange = tmpDateChange.AddMonths(-1);
                        tmpDateChange.ToString("ggyy.MM.dd", this._objCulture);
                    }
                    catch (ArgumentOutOfRangeException) {
                        break;
                    }
                    catch (Exception) {
                        throw;                    }
                    if (Math.Abs(tmpBeginCountMilliSecond - tmpWaitCountMilliSecond) > 3000) {
                        throw new ExCommonTimeout(3000);                    }
                    tmpWaitCountMilliSecond = SClsCommonUtil.GetBootMilliSecond();
                }
                tmpBeginCountMilliSecond = SClsCommonUtil.GetBootMilliSecond();
                tmpWaitCountMilliSecond = tmpBeginCountMilliSecond;
                // Step 3: go forward one day at a time to the first formattable day. Example: if
                // formatting first works on the 8th of a month, step 2 stops on the 1st of that
                // month, and step 3 tries the 2nd through the 8th, stopping at the 8th.
                while (true) {
                    try {
                        tmpDateChange = tmpDateChange.AddDays(1);
                        tmpDateChange.ToString("ggyy.MM.dd", this._objCulture);
                        break;
                    }
                    catch (ArgumentOutOfRangeException) {
                    }
                    catch (Exception) {
                        throw;                    }
                    if (Math.Abs(tmpBeginCountMilliSecond - tmpWaitCountMilliSecond) > 3000) {
                        throw new ExCommonTimeout(3000);                    }
                    tmpWaitCountMilliSecond = SClsCommonUtil.GetBootMilliSecond();
                }
                this.DateMin = tmpDateChange;
                System.Globalization.DateTimeFormatInfo tmpInternalInfo = this._objCulture.DateTimeFormat;
                // Era names are read by property name through reflection with the project's
                // binding flags. If the property is missing, construction ends with
                // ExCommonSystem.
                System.Reflection.PropertyInfo tmpInternalProperty = tmpInternalInfo.GetType().GetProperty("EraNames", SClsCommonInfo.GCST_BINDING_FLAGS_PROPERTY);
                if (tmpInternalProperty == null) {
                    throw new ExCommonSystem("年号情報(日・長)取得に失敗。");
                }
                this._listGengoJapaneseLarge = new List<string>();
                this._listGengoJapaneseLarge.AddRange((string[])tmpInternalProperty.GetValue(tmpInternalInfo, null));
                tmpInternalProperty = tmpInternalInfo.GetType().GetProperty("AbbreviatedEraNames", SClsCommonInfo.GCST_BINDING_FLAGS_PROPERTY);
                if (tmpInternalProperty == null) {
                    throw new ExCommonSystem("年号情報(日・短)取得に失敗。");
                }
                this._listGengoJapaneseShort = new List<string>();
                // Mono gives the long names here too; then the first character is the short name.
                this._listGengoJapaneseShort.AddRange(((string[])tmpInternalProperty.GetValue(tmpInternalInfo, null)).Select((g, i) => g.Equals(this._listGengoJapaneseLarge[i]) ? g.Substring(0, 1) : g));
                // The newest era is taken to be the last element. The numeric codes and the range
                // scan below rely on the same oldest-first order.
                this.NowGengoJapaneseShort = this._listGengoJapaneseShort[this._listGengoJapaneseShort.Count - 1];
                tmpInternalProperty = tmpInternalInfo.GetType().GetProperty("AbbreviatedEnglishEraNames", SClsCommonInfo.GCST_BINDING_FLAGS_PROPERTY);
                if (tmpInternalProperty == null) {
                    throw new ExCommonSystem("年号情報(英)取得に失敗。");
                }
                this._listGengoAlphabet = new List<string>();
                this._listGengoAlphabet.AddRange((string[])tmpInternalProperty.GetValue(tmpInternalInfo, null));
                this.NowGengoAlphabet = this._listGengoAlphabet[this._listGengoAlphabet.Count - 1];
                this._listGengoNumber = new List<string>();
                // Codes follow list order: with N eras the codes are "1" to "N", and the last era
                // gets "N".
                for (int i = 0; i < this._listGengoJapaneseShort.Count; i++) {
                    this._listGengoNumber.Add((i + 1).ToString("0"));                }
                this.NowGengoNumber = this._listGengoNumber[this._listGengoNumber.Count - 1];
                // Era ranges are found by scanning forward from DateMin, one era per pass, in list
                // order. Each probe date's "gg" text is compared to the long name at index i, so
                // the scan relies on the long list being oldest first.
                this._dicDate = new Dictionary<string, DateTime[]>();
                // The first era starts on DateMin, and the search for its end begins one day
                // later.
                DateTime tmpDateRangeBegin = this.DateMin;
                DateTime tmpDateRangeEnd = tmpDateRangeBegin.AddDays(1);
                // Every era except the last gets its end found here. The last one is closed at
                // DateMax after the loop.
                for (int i = 0; i < this._listGengoJapaneseLarge.Count - 1; i++) {
                    string tmpGengoPrevious = this._listGengoJapaneseLarge[i];
                    // The era's first day, kept before the scans move tmpDateRangeBegin on.
                    DateTime tmpDateGengoBegin = tmpDateRangeBegin;
                    tmpDateRangeBegin = tmpDateRangeEnd;
                    // Coarse pass: step a year at a time until the era name changes. This lands up
                    // to a year past the era's end.
                    while (true) {
                        string tmpGengoBegin = tmpDateRangeBegin.ToString("gg", this._objCulture);
                        if (!tmpGengoPrevious.Equals(tmpGengoBegin)) {
                            tmpDateRangeEnd = tmpDateRangeBegin;
                            break;
                        }
                        tmpDateRangeBegin = tmpDateRangeBegin.AddYears(1);
                    }
                    tmpDateRangeBegin = tmpDateRangeEnd;
                    // Step back a month at a time until the date is inside the era again, so the
                    // era's end lies less than a month ahead.
                    while (true) {
                        string tmpGengoBegin = tmpDateRangeBegin.ToString("gg", this._objCulture);
                        if (tmpGengoPrevious.Equals(tmpGengoBegin)) {
                            tmpDateRangeEnd = tmpDateRangeBegin;
                            break;
                        }
                        tmpDateRangeBegin = tmpDateRangeBegin.AddMonths(-1);
                    }
                    tmpDateRangeBegin = tmpDateRangeEnd;
                    // Step day by day to the first day of the next era; the day before it is
                    // stored as this era's last day. Example: if era A's last day is the 29th, the
                    // month pass leaves a date inside A, this pass stops on the 30th (the next
                    // era), and the 29th is stored.
                    while (true) {
                        string tmpGengoBegin = tmpDateRangeBegin.ToString("gg", this._objCulture);
                        if (!tmpGengoPrevious.Equals(tmpGengoBegin)) {
                            tmpDateRangeEnd = tmpDateRangeBegin.AddDays(-1);
                            break;
                        }
                        tmpDateRangeBegin = tmpDateRangeBegin.AddDays(1);
                    }
                    // While nothing has been stored yet, the dictionary is replaced by a new one.
                    // After the first Add, this check changes nothing.
                    if (_dicDate == null || _dicDate.Count < 1) {
                        this._dicDate = new Dictionary<string, DateTime[]>();
                    }
                    // Add throws on a repeated era name, which ends construction through the catch
                    // below.
                    this._dicDate.Add(tmpGengoPrevious, new DateTime[] { tmpDateGengoBegin, tmpDateRangeEnd });
                    // The next era starts the day after this one ends, and its end search again
                    // begins one day later.
                    tmpDateRangeBegin = tmpDateRangeEnd.AddDays(1);
                    tmpDateRangeEnd = tmpDateRangeBegin.AddDays(1);
                }
                // The last listed era runs from the day after the previous era's end up to
                // DateMax. With only one era the loop does not run, and that era runs from
                // DateMin.
                this._dicDate.Add(this._listGengoJapaneseLarge[this._listGengoJapaneseLarge.Count - 1], new DateTime[] { tmpDateRangeBegin, this.DateMax });
                // Any empty table means the era data could not be built.
                if (this._listGengoJapaneseLarge == null || this._listGengoJapaneseLarge.Count < 1 || this._listGengoJapaneseShort == null || this._listGengoJapaneseShort.Count < 1 || this._listGengoAlphabet == null || this._listGengoAlphabet.Count < 1 || this._listGengoNumber == null || this._listGengoNumber.Count < 1 || this._dicDate == null || this._dicDate.Count < 1) {
                    throw new ExCommonSystem("元号インスタンス生成に失敗。");
                }
                // The four lists and the dictionary must have equal counts. ConvGengo reads all
                // four lists by one shared index, and every era needs a range.
                if (this._listGengoJapaneseLarge.Count != this._listGengoJapaneseShort.Count || this._listGengoJapaneseLarge.Count != this._listGengoAlphabet.Count || this._listGengoJapaneseLarge.Count != this._listGengoNumber.Count || this._listGengoJapaneseLarge.Count != this._dicDate.Count || this._listGengoJapaneseShort.Count != this._listGengoAlphabet.Count || this._listGengoJapaneseShort.Count != this._listGengoNumber.Count || this._listGengoJapaneseShort.Count != this._dicDate.Count || this._listGengoAlphabet.Count != this._listGengoNumber.Count || this._listGengoAlphabet.Count != this._dicDate.Count) {
                    throw new ExCommonSystem("元号情報不整合。");
                }
                // The range texts are built once here and reused by the conversion methods' error
                // messages.
                this._strRangeDate = string.Format("{0} ～ {1}", DateMin.ToString("yyyy/MM/dd"), DateMax.ToString("yyyy/MM/dd"));
                // Replace turns year 01 into 元年, the usual way to write an era's first year. For
                // example, a minimum date in an era's first year reads 元年 rather than 01年.
                this._strRangeWareki = string.Format("{0} ～ {1}", DateMin.ToString("ggyy年MM月dd日", this._objCulture), DateMax.ToString("ggyy年MM月dd日", this._objCulture)).Replace("01年", "元年");
            }
            catch (Exception ex) {
                // Every method ends with this same catch. The new message gives the method that
                // wrapped the error, then the regex match on the trimmed stack trace's last line:
                // the marker 行 followed by digits, or an empty line if there is none. It then adds
                // the exception type and the original message, and keeps the original as
                // InnerException. Because each method wraps again, a failure nested through
                // several calls arrives with one layer per method.
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        /// <summary>
        /// The first call runs the whole constructor (reflection and date probing). Later calls
        /// return the stored instance until DoDispose clears it. A constructor failure reaches the
        /// caller wrapped twice: once by the constructor and once here.
        /// </summary>
        public static STClsCommonWareki GetInstance() {
            try {
                if (_clsInstance == null) {
                    _clsInstance = new STClsCommonWareki();                }
                return _clsInstance;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public static void DoDispose() {
            try {
                // Does nothing when no instance exists. Otherwise _clsInstance ends up null, so
                // the next GetInstance rebuilds all tables.
                if (_clsInstance != null) {
                    _clsInstance.Dispose();
                    GC.ReRegisterForFinalize(_clsInstance);
                    _clsInstance = null;
                    GC.Collect();                }
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        /// <summary>
        /// Has nothing to release. DoDispose calls it before dropping the reference.
        /// </summary>
        public void Dispose() { }
        
        public bool IsGengo(string paramGengo) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengo)) {
                    throw new ExCommonParameter();                }
                // XOR of the three checks. It is true when the value is found in exactly one kind
                // (or in all three), and false when it is found in two. Example: a value found
                // only in the alphabet table gives false ^ true ^ false = true. Empty input raises
                // ExCommonParameter, which arrives wrapped.
                return this.IsGengoJapanese(paramGengo) ^ this.IsGengoAlphabet(paramGengo) ^ this.IsGengoNumber(paramGengo);
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public bool IsGengoJapanese(string paramGengoJapanese) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengoJapanese)) {
                    throw new ExCommonParameter();                }
                // Also XOR, so a string present as both a long and a short name is not counted as
                // a Japanese era name.
                return this.IsGengoJapaneseLarge(paramGengoJapanese) ^ this.IsGengoJapaneseShort(paramGengoJapanese);
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public bool IsGengoJapaneseShort(string paramGengoJapaneseShort) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengoJapaneseShort)) {
                    throw new ExCommonParameter();                }
                // string.Equals is an exact ordinal comparison, so case and width must match the
                // table entry.
                System.Collections.Generic.List<string> tmpMatches = this._listGengoJapaneseShort.Where(g => g.Equals(paramGengoJapaneseShort)).ToList();
                if (tmpMatches == null || tmpMatches.Count < 1) {
                    return false;                }
                // Two equal entries in one table make the value ambiguous, so ExCommonSystem is
                // raised instead of returning true.
                if (tmpMatches.Count != 1) {
                    throw new ExCommonSystem("複数の元号が存在。[{0}]", paramGengoJapaneseShort);                }
                return true;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public bool IsGengoJapaneseLarge(string paramGengoJapaneseLarge) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengoJapaneseLarge)) {
                    throw new ExCommonParameter();                }
                // Same zero/one/many rule as the short-name check, against the long names.
                System.Collections.Generic.List<string> tmpMatches = this._listGengoJapaneseLarge.Where(g => g.Equals(paramGengoJapaneseLarge)).ToList();
                if (tmpMatches == null || tmpMatches.Count < 1) {
                    return false;                }
                if (tmpMatches.Count != 1) {
                    throw new ExCommonSystem("複数の元号が存在。[{0}]", paramGengoJapaneseLarge);                }
                return true;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public bool IsGengoAlphabet(string paramGengoAlphabet) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengoAlphabet)) {
                    throw new ExCommonParameter();                }
                // Same rule against the alphabet names.
                System.Collections.Generic.List<string> tmpMatches = this._listGengoAlphabet.Where(g => g.Equals(paramGengoAlphabet)).ToList();
                if (tmpMatches == null || tmpMatches.Count < 1) {
                    return false;                }
                if (tmpMatches.Count != 1) {
                    throw new ExCommonSystem("複数の元号が存在。[{0}]", paramGengoAlphabet);                }
                return true;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public bool IsGengoNumber(string paramGengoNumber) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengoNumber)) {
                    throw new ExCommonParameter();                }
                // Codes are unpadded decimal strings, so "1" matches while "01" returns false.
                System.Collections.Generic.List<string> tmpMatches = this._listGengoNumber.Where(g => g.Equals(paramGengoNumber)).ToList();
                if (tmpMatches == null || tmpMatches.Count < 1) {
                    return false;                }
                if (tmpMatches.Count != 1) {
                    throw new ExCommonSystem("複数の元号が存在。[{0}]", paramGengoNumber);                }
                return true;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public void ConvGengo(string paramGengo, out string resultGengoJapaneseLarge, out string resultGengoJapaneseShort, out string resultGengoAlphabet, out string resultGengoNumber) {
            try {
                // The outs are cleared first, so the caller's variables stay null if a later step
                // throws.
                resultGengoJapaneseLarge = null;
                resultGengoJapaneseShort = null;
                resultGengoAlphabet = null;
                resultGengoNumber = null;
                // Values that fail IsGengo, either unknown or matched by two kinds, are rejected
                // up front.
                if (SClsCommonUtil.IsNullValue(paramGengo) || !this.IsGengo(paramGengo)) {
                    throw new ExCommonParameter();                }
                List<string> tmpList = null;
                // The first kind that contains the value picks the list to search, checked in the
                // order long, short, alphabet, number.
                if (this.IsGengoJapaneseLarge(paramGengo)) {
                    tmpList = this._listGengoJapaneseLarge.Select(d => d).ToList();
                } else if (this.IsGengoJapaneseShort(paramGengo)) {
                    tmpList = this._listGengoJapaneseShort.Select(d => d).ToList();
                } else if (this.IsGengoAlphabet(paramGengo)) {
                    tmpList = this._listGengoAlphabet.Select(d => d).ToList();
                } else if (this.IsGengoNumber(paramGengo)) {
                    tmpList = this._listGengoNumber.Select(d => d).ToList();
                }                else {
                    throw new ExCommonSystem("元号表に存在しない元号です。[{0}]", paramGengo);                }
                // The match's index selects the same position in all four lists. Example: code "2"
                // sits at index 1, so the outs become the second long name, the second short name,
                // the second alphabet name and "2".
                for (int i = 0; i < tmpList.Count; i++) {
                    string tmpGengoOne = tmpList[i];
                    if (tmpGengoOne.Equals(paramGengo)) {
                        resultGengoJapaneseLarge = this._listGengoJapaneseLarge[i];
                        resultGengoJapaneseShort = this._listGengoJapaneseShort[i];
                        resultGengoAlphabet = this._listGengoAlphabet[i];
                        resultGengoNumber = this._listGengoNumber[i];
                        return;                    
                    }                }
                throw new ExCommonSystem("元号変換に失敗。[{0}]");
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public string ConvGengoJapanese(string paramGengo, bool paramShort = false) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengo)) {
                    throw new ExCommonParameter();                }
                string tmpGengoJapaneseLarge = null;
                string tmpGengoJapaneseShort = null;
                string tmpGengoAlphabet = null;
                string tmpGengoNumber = null;
                this.ConvGengo(paramGengo, out tmpGengoJapaneseLarge, out tmpGengoJapaneseShort, out tmpGengoAlphabet, out tmpGengoNumber);
                // paramShort picks the short name; otherwise the long name is returned, which is
                // the form _dicDate is keyed by.
                string ret = (paramShort) ? tmpGengoJapaneseShort : tmpGengoJapaneseLarge;
                if (SClsCommonUtil.IsNullValue(ret)) {
                    throw new ExCommonSystem("元号変換に失敗。[{0}]", paramGengo);                }
                return ret;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public string ConvGengoAlphabet(string paramGengo) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengo)) {
                    throw new ExCommonParameter();                }
                string tmpGengoJapaneseLarge = null;
                string tmpGengoJapaneseShort = null;
                string tmpGengoAlphabet = null;
                string tmpGengoNumber = null;
                // Accepts any of the four kinds and returns the alphabet entry at the same index.
                this.ConvGengo(paramGengo, out tmpGengoJapaneseLarge, out tmpGengoJapaneseShort, out tmpGengoAlphabet, out tmpGengoNumber);
                if (SClsCommonUtil.IsNullValue(tmpGengoAlphabet)) {
                    throw new ExCommonSystem("元号変換に失敗。[{0}]", paramGengo);                }
                return tmpGengoAlphabet;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public string ConvGengoNumber(string paramGengo) {
            try {
                if (SClsCommonUtil.IsNullValue(paramGengo)) {
                    throw new ExCommonParameter();                }
                string tmpGengoJapaneseLarge = null;
                string tmpGengoJapaneseShort = null;
                string tmpGengoAlphabet = null;
                string tmpGengoNumber = null;
                // Accepts any of the four kinds and returns the unpadded numeric code at the same
                // index.
                this.ConvGengo(paramGengo, out tmpGengoJapaneseLarge, out tmpGengoJapaneseShort, out tmpGengoAlphabet, out tmpGengoNumber);
                if (SClsCommonUtil.IsNullValue(tmpGengoNumber)) {
                    throw new ExCommonSystem("元号変換に失敗。[{0}]", paramGengo);                }
                return tmpGengoNumber;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public bool IsDateRange(DateTime paramDate) {
            try {
                if (SClsCommonUtil.IsNullValue(paramDate)) {
                    throw new ExCommonParameter();                }
                // Dates are compared as yyyyMMdd numbers, so the time of day is ignored. Example:
                // DateMax is midnight of its day, yet 15:00 on that same day gives an equal number
                // and passes.
                long tmpLongTarget = long.Parse(paramDate.ToString("yyyyMMdd"));
                long tmpLongDateMin = long.Parse(this.DateMin.ToString("yyyyMMdd"));
                long tmpLongDateMax = long.Parse(this.DateMax.ToString("yyyyMMdd"));
                // Inclusive at both ends: min <= target <= max.
                return tmpLongTarget >= tmpLongDateMin && !(tmpLongTarget > tmpLongDateMax);
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public string ConvWarekiJapanese(DateTime paramDate = new DateTime(), bool paramShort = false) {
            try {
                // A date that IsEmptyDate reports as empty, such as the default argument, is
                // replaced by DateTime.Now.
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? System.DateTime.Now : paramDate;
                if (!this.IsDateRange(paramDate)) {
                    throw new ExCommonSystem("有効範囲外日付。[{0}]", this._strRangeDate);                }
                // The era name comes from formatting the date with "gg" in the Japanese calendar,
                // then is converted to the long or short form requested.
                string tmpGengoJapanese = this.ConvGengoJapanese(paramDate.ToString("gg", this._objCulture), paramShort);
                if (SClsCommonUtil.IsNullValue(tmpGengoJapanese) || !this.IsGengo(tmpGengoJapanese)) {
                    throw new ExCommonSystem("元号取得に失敗。[{0}]", paramDate.ToString("yyyy/MM/dd"));                }
                // "yy" is the era year, and year 1 becomes 元年 by text replacement. Example: May 1
                // of an era's first year gives "01年05月01日", which is returned as the era name plus
                // "元年05月01日".
                string tmpDate = paramDate.ToString("yy年MM月dd日", this._objCulture).Replace("01年", "元年");
                if (SClsCommonUtil.IsNullValue(tmpDate)) {
                    throw new ExCommonSystem("年月日変換に失敗。[{0}]", paramDate.ToString("yyyy/MM/dd"));                }
                return tmpGengoJapanese + tmpDate;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public string ConvWarekiJapaneseMonth(DateTime paramDate = new DateTime(), bool paramShort = false) {
            try {
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? System.DateTime.Now : paramDate;
                if (!this.IsDateRange(paramDate)) {
                    throw new ExCommonSystem("有効範囲外日付。[{0}]", this._strRangeDate);                }
                // The full era string, which already shows a first year as 元年, is split back into
                // its parts by SplitWareki.
                string tmpWareki = this.ConvWarekiJapanese(paramDate, paramShort);
                if (SClsCommonUtil.IsNullValue(tmpWareki)) {
                    throw new ExCommonSystem("和暦変換に失敗。[{0}]", paramDate.ToString("yyyy/MM/dd"));                }
                string tmpGengo = null;
                int tmpYear = -1;
                int tmpMonth = -1;
                int tmpDay = -1;
                if (!SClsCommonUtil.SplitWareki(tmpWareki, out tmpGengo, out tmpYear, out tmpMonth, out tmpDay)) {
                    throw new ExCommonSystem("和暦分割に失敗。", tmpWareki);                }
                // Re-pads the year and month to two digits and drops the day; year 1 again becomes
                // 元年. Example: year 3, month 7 gives the era name plus "03年07月".
                return string.Format("{0}{1}年{2}月", tmpGengo, tmpYear.ToString("00"), tmpMonth.ToString("00")).Replace("01年", "元年");
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        /// <summary>
        /// Accepts free-form input and returns the era year and month. The day is set only as a
        /// placeholder for parsing and is never shown: DateMin's day for a Western year, and for
        /// an era year the 1st, or the era's first day in the month the era begins. Patterns
        /// tried in order: plain parse or full era form; six leading digits as yyyyMM; yyyy with a
        /// separator and month; five leading digits as era code, yy and MM; then era text split
        /// by SplitWareki.
        /// </summary>
        public string ConvWarekiJapaneseMonth(string paramDate, bool paramShort = false) {
            try {
                if (SClsCommonUtil.IsNullValue(paramDate)) {
                    throw new ExCommonParameter();                }
                // Spaces are removed and 元年 is turned back into 01年, so the era-year patterns
                // below can parse a first year.
                paramDate = Regex.Replace(paramDate, " +", string.Empty).Replace("元年", "01年").Trim();
                string tmpGengo = null;
                int tmpYear = -1;
                int tmpMonth = -1;
                System.DateTime tmpDate = new System.DateTime();
                // A plain parse with the current culture is tried first, then the exact era
                // pattern in the Japanese culture. The pattern chain runs only when both fail or
                // the result counts as an empty date.
                if ((!System.DateTime.TryParse(paramDate, out tmpDate) && !System.DateTime.TryParseExact(paramDate, "ggyy年MM月dd日", this._objCulture, DateTimeStyles.None, out tmpDate)) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                    // Any input starting with six digits takes this branch, so the era-code form
                    // needs exactly five leading digits. For example, "5060512" is read here as
                    // year 5060, month 51, and the parse fails.
                    if (Regex.IsMatch(paramDate, @"^\d{6}")) {
                        string tmpStrYear = paramDate.Substring(0, 4);
                        string tmpStrMonth = paramDate.Substring(4, 2);
                        // DateMin's day is used so that DateMin's own month passes IsDateRange. If
                        // DateMin is the 8th, day 01 of that month would fall before it.
                        string tmpStrDay = this.DateMin.ToString("dd");
                        if (!System.DateTime.TryParse(string.Format("{0}/{1}/{2}", tmpStrYear, tmpStrMonth, tmpStrDay), out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("仮日付変換に失敗。[{0}]", paramDate);                        }
                    } else if (Regex.IsMatch(paramDate, @"^\d{4}[\.\-/]\d{1,2}")) {
                        Match tmpRegMatch = Regex.Match(paramDate, @"^(?<Y>\d{4})[\.\-/](?<M>\d{1,2})");
                        if (tmpRegMatch == null || !tmpRegMatch.Success) {
                            throw new ExCommonSystem("仮日付判断に失敗。[{0}]", paramDate);                        }
                        string tmpStrYear = tmpRegMatch.Groups["Y"].Value;
                        string tmpStrMonth = tmpRegMatch.Groups["M"].Value;
                        string tmpStrDay = this.DateMin.ToString("dd");
                        if (!System.DateTime.TryParse(string.Format("{0}/{1}/{2}", tmpStrYear, tmpStrMonth, tmpStrDay), out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("仮日付変換に失敗。[{0}]", paramDate);                        }
                    } else if (Regex.IsMatch(paramDate, @"^\d{5}")) {
                        // The first digit is a numeric era code, turned into the long name that
                        // keys _dicDate. Only codes 1 to 9 fit this one-character form.
                        string tmpStrGengo = this.ConvGengoJapanese(paramDate.Substring(0, 1));
                        string tmpStrYear = paramDate.Substring(1, 2);
                        string tmpStrMonth = paramDate.Substring(3, 2);
                        // In an era's first year and starting month, the 1st may fall before the
                        // era began, so the era's first day is used instead. Example: for an era
                        // that starts on the 8th of month 05, input "50105" with code 5 gives day
                        // "08". Any other year or month uses "01".
                        string tmpStrDay = (tmpStrYear.Equals("01") && tmpStrMonth.Equals(this._dicDate[tmpStrGengo][0].ToString("MM"))) ? this._dicDate[tmpStrGengo][0].ToString("dd") : "01";
                        // TryConvDate parses the rebuilt era text and also applies ConvDate's
                        // range check; any failure ends here as ExCommonSystem.
                        if (!this.TryConvDate(string.Format("{0}{1}年{2}月{3}日", tmpStrGengo, tmpStrYear, tmpStrMonth, tmpStrDay), out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("仮日付変換に失敗。", paramDate);                        }
                    } else if (SClsCommonUtil.SplitWareki(paramDate, out tmpGengo, out tmpYear, out tmpMonth)) {
                        tmpGengo = this.ConvGengoJapanese(tmpGengo);
                        // Same first-day rule as the five-digit branch, comparing months as
                        // numbers.
                        string tmpStrDay = (tmpYear == 1 && tmpMonth == this._dicDate[tmpGengo][0].Month) ? this._dicDate[tmpGengo][0].ToString("dd") : "01";
                        if (!this.TryConvDate(string.Format("{0}{1}年{2}月{3}日", tmpGengo, tmpYear.ToString("00"), tmpMonth.ToString("00"), tmpStrDay), out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("仮日付変換に失敗。", paramDate);                        }
                    } else {
                        throw new ExCommonSystem("変換パターンが不明。[{0}]", paramDate);                    }
                }
                // Whichever branch produced tmpDate, the DateTime overload checks the range and
                // formats the result, so the placeholder day never appears in the output.
                return this.ConvWarekiJapaneseMonth(tmpDate, paramShort);
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        /// <summary>
        /// Produces the alphabet era name followed by era year, month and day, separated by dots,
        /// or by hyphens when paramHyphen is set. Unlike the Japanese form, year 1 stays "01".
        /// Example: alphabet name X, year 5, June 1 gives "X05.06.01" or "X05-06-01".
        /// </summary>
        public string ConvWarekiAlphabet(DateTime paramDate = new DateTime(), bool paramHyphen = false) {
            try {
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? System.DateTime.Now : paramDate;
                if (!this.IsDateRange(paramDate)) {
                    throw new ExCommonSystem("有効範囲外日付。[{0}]", this._strRangeDate);                }
                string tmpAlphabet = this.ConvGengoAlphabet(paramDate.ToString("gg", this._objCulture));
                // The dots come from the format string, so one Replace switches every separator at
                // once.
                string tmpDate = paramDate.ToString("yy.MM.dd", this._objCulture).Replace(".", (paramHyphen) ? "-" : ".");
                return tmpAlphabet + tmpDate;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        public string ConvWarekiNumber(DateTime paramDate = new DateTime(), string paramNengo = null) {
            try {
                // Empty dates become DateTime.Now, as in the other formatting methods.
                paramDate = SClsCommonUtil.IsEmptyDate(paramDate) ? System.DateTime.Now : paramDate;
                if (!this.IsDateRange(paramDate)) {
                    throw new ExCommonSystem("有効範囲外日付。[{0}]", this._strRangeDate);                }
                string tmpNumber = this.ConvGengoNumber(paramDate.ToString("gg", this._objCulture));
                // When paramNengo is empty or equals the date's own code, the result is the code
                // plus era yyMMdd. For example, "5" + "060501" gives "5060501", the seven-digit
                // form that ConvDate reads back. Any other paramNengo is not checked against the
                // tables and is prefixed to the eight-digit Western date instead.
                if (SClsCommonUtil.IsNullValue(paramNengo) || tmpNumber.Equals(paramNengo)) {
                    return tmpNumber + paramDate.ToString("yyMMdd", this._objCulture);
                } else {
                    return paramNengo + paramDate.ToString("yyyyMMdd");
                }            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        /// <summary>
        /// Returns false instead of throwing whenever ConvDate fails for any reason, including an
        /// out-of-range date; resultDate then keeps its empty default.
        /// </summary>
        public bool TryConvDate(string paramDate, out DateTime resultDate) {
            try {
                resultDate = new DateTime();
                try {
                    resultDate = this.ConvDate(paramDate);
                    // A successful parse still returns false if the date counts as empty.
                    return !SClsCommonUtil.IsEmptyDate(resultDate);                }
                catch (Exception) {
                    return false;                }
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
        
        /// <summary>
        /// Converts free-form text to a date by trying patterns in order, and rejects any result
        /// outside DateMin..DateMax.
        /// </summary>
        public DateTime ConvDate(string paramDate) {
            try {
                if (SClsCommonUtil.IsNullValue(paramDate)) {
                    throw new ExCommonParameter();                }
                // Spaces are removed and 元年 becomes 01年, so an era's first year parses with the
                // two-digit year pattern.
                paramDate = Regex.Replace(paramDate, " +", string.Empty).Trim().Replace("元年", "01年");
                string tmpGengo = null;
                int tmpYear = -1;
                int tmpMonth = -1;
                int tmpDay = -1;
                System.DateTime tmpDate = new System.DateTime();
                // Here the exact era pattern is tried before the plain parse, the reverse of the
                // order used in the string overload of ConvWarekiJapaneseMonth.
                if ((!DateTime.TryParseExact(paramDate, "ggyy年MM月dd日", this._objCulture, DateTimeStyles.None, out tmpDate) && !DateTime.TryParse(paramDate, out tmpDate)) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                    // Full year, month and day with ".", "-" or "/" separators. These regexes are
                    // anchored at both ends, so trailing text sends the input on to the later
                    // branches.
                    if (Regex.IsMatch(paramDate, @"^\d{4}[\.\-/]\d{1,2}[\.\-/]\d{1,2}$")) {
                        Match tmpRegMatch = Regex.Match(paramDate, @"^(?<Y>\d{4})[\.\-/](?<M>\d{1,2})[\.\-/](?<D>\d{1,2})$");
                        if (tmpRegMatch == null || !tmpRegMatch.Success) {
                            throw new ExCommonSystem("日付判断に失敗。[{0}]", paramDate);                        }
                        if (!DateTime.TryParse(string.Format("{0}/{1}/{2}", tmpRegMatch.Groups["Y"].Value, tmpRegMatch.Groups["M"].Value, tmpRegMatch.Groups["D"].Value), out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("日付変換に失敗。[{0}]", paramDate);                        }
                    } else if (Regex.IsMatch(paramDate, @"^\d{8}$")) {
                        if (!DateTime.TryParse(string.Format("{0}/{1}/{2}", paramDate.Substring(0, 4), paramDate.Substring(4, 2), paramDate.Substring(6, 2)), out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("日付変換に失敗。[{0}]", paramDate);                        }
                    } else if (Regex.IsMatch(paramDate, @"^\d{7}$")) {
                        tmpGengo = this.ConvGengoJapanese(paramDate.Substring(0, 1));
                        string tmpStrYear = paramDate.Substring(1, 2);
                        string tmpStrMonth = paramDate.Substring(3, 2);
                        string tmpStrDay = paramDate.Substring(5, 2);
                        if (!System.DateTime.TryParseExact(string.Format("{0}{1}年{2}月{3}日", tmpGengo, tmpStrYear, tmpStrMonth, tmpStrDay), "ggyy年MM月dd日", this._objCulture, DateTimeStyles.None, out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("GEEMMDD→日付変換に失敗。", paramDate);                        }
                    } else if (SClsCommonUtil.SplitWareki(paramDate, out tmpGengo, out tmpYear, out tmpMonth, out tmpDay)) {
                        tmpGengo = this.ConvGengoJapanese(tmpGengo);
                        if (!DateTime.TryParseExact(string.Format("{0}{1}年{2}月{3}日", tmpGengo, tmpYear.ToString("00"), tmpMonth.ToString("00"), tmpDay.ToString("00")), "ggyy年MM月dd日", this._objCulture, DateTimeStyles.None, out tmpDate) || SClsCommonUtil.IsEmptyDate(tmpDate)) {
                            throw new ExCommonSystem("和暦→日付変換に失敗。[{0}]", paramDate);                        }
                    } else {
                        throw new ExCommonSystem("変換パターンが不明。[{0}]", paramDate);                    }
                }
                // Every branch, including the direct parses, ends with this range check, so a
                // parsable date outside DateMin..DateMax still fails.
                if (!this.IsDateRange(tmpDate)) {
                    throw new ExCommonSystem("有効範囲外日付。[{0}]", this._strRangeDate);                }
                return tmpDate;
            }
            catch (Exception ex) {
                string tmpErrorMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                tmpErrorMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                tmpErrorMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                tmpErrorMessage += "--------------------------------------------------" + Environment.NewLine;
                tmpErrorMessage += ex.Message;
                throw new Exception(tmpErrorMessage, ex);
            }
        }
    }
}
