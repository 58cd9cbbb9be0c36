/*
 * Shows a month picker: a year combo lists each year from the wareki helper's maximum date down to
 * its minimum, labelled with era and Western year, above a 4×3 grid of month buttons. The public
 * constructor fills the combo and checks the caller's initial year-month against that range. Only
 * then does it reattach the combo's change handler and select the initial year, so CreateCalendar
 * enables, labels and highlights the month buttons for that year. Clicking a month stores year and
 * month in SelectedYYYYMM and closes the form; the close button clears the value to null. In
 * fiscal-year mode the grid starts at April, and the click handler undoes that shift when it turns
 * a button name into a month.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

using ZenvoLin.Class;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;
using ZenvoLin.Properties;

namespace ZenvoLin.Window {
    /// <summary>
    /// 月カレンダー
    /// </summary>
    internal sealed class FrmCommonMonthlyCalendar : Form
    {
        #region " メンバ定数 "

        /// <summary>既定メッセージ</summary>
        private const string PCST_DEFAULT_MESSAGE = "月を選択";

        #endregion

        #region " フィールド "

        /// <summary>
        /// Japanese culture whose calendar the constructor switches to JapaneseCalendar, so the gg
        /// and yy patterns used for the year combo give the era name and the year within the era.
        /// </summary>
        readonly System.Globalization.CultureInfo _objCulture;

        /// <summary>日付計算</summary>
        private readonly STClsCommonDateCalc _clsDate;

        /// <summary>和暦</summary>
        private readonly STClsCommonWareki _clsWareki;

        /// <summary>最小</summary>
        private readonly DateTime _dateMin = new DateTime();
        /// <summary>最大</summary>
        private readonly DateTime _dateMax = new DateTime();
        /// <summary>年度モード？</summary>
        private readonly bool _booModeNendo;

        #endregion

        #region " メンバ変数 "

        #region " FIELD : (公開) フィールド "

        /// <summary>
        /// フィールド : (属性) 選択年月
        /// </summary>
        internal string SelectedYYYYMM { get; private set; }

        /// <summary>
        /// フィールド : (属性) 選択年月(和暦/西暦)
        /// </summary>
        internal string SelectedYYYYMMWareki
        {
            // Builds the era form of the selection from the slash form and returns null when
            // nothing valid is selected. Months after 201904 bypass the converter's era and year:
            // the year becomes the Western year minus 2018, zero-padded and prefixed with 令和, and
            // the converted text from its fifth character onward is appended. For 202003 the year
            // part is 令和02. 201904 and earlier months return the converter's output, with 元年
            // rewritten as 01年.
            get
            {
                string strYYYYMM;
                string strConvJapaneseMonth;
                int intWarekiYear;
                string gengo, strWarekiYear, strAfterEraYear;

                try
                {
                    strYYYYMM = SelectedYYYYMMSlash;

                    // Guards the int.Parse calls below, since SelectedYYYYMMSlash is null unless
                    // SelectedYYYYMM is exactly six digits.
                    if ((SClsCommonUtil.IsNullValue(strYYYYMM)) || (!Regex.IsMatch(strYYYYMM, @"^\d{4}/\d{2}$")))
                    {
                        return null;
                    }

                    if (int.Parse(SelectedYYYYMM) > 201904 )
                    {
                        strConvJapaneseMonth = _clsWareki.ConvWarekiJapaneseMonth(strYYYYMM, false).Replace("元年", "01年");
                        intWarekiYear = int.Parse(SelectedYYYYMM.Substring(0, 4)) - 2018;
                        strWarekiYear = intWarekiYear.ToString().PadLeft(2,'0');

                        gengo = "令和";
                        strAfterEraYear = strConvJapaneseMonth.Substring(4);

                        return gengo + strWarekiYear+strAfterEraYear;
                    }


                    return _clsWareki.ConvWarekiJapaneseMonth(strYYYYMM, false).Replace("元年", "01年");
                }
                catch (Exception ex)
                {
                    // Rethrows any failure as a new Exception whose message gives the declaring
                    // class and member, any line marker found at the end of the original stack
                    // trace (an empty string when none matches), the original exception type and
                    // its message; the original exception is kept as InnerException. The same
                    // wrapper recurs throughout this class.
                    throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// フィールド : (属性) 選択年月(スラッシュ付)
        /// </summary>
        internal string SelectedYYYYMMSlash
        {
            // Turns a six-digit selection into slash form, so 201905 becomes 2019/05; anything
            // else, including null, yields null.
            get
            {
                string strYYYYMM;

                try
                {
                    strYYYYMM = SelectedYYYYMM;

                    if ((SClsCommonUtil.IsNullValue(strYYYYMM)) || (!Regex.IsMatch(strYYYYMM, @"^\d{6}$")))
                    {
                        return null;
                    }

                    return strYYYYMM.Substring(0, 4) + "/" + strYYYYMM.Substring(4, 2);
                }
                catch (Exception ex)
                {
                    throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
                }
            }
        }


        #endregion

        #region " FIELD : (非公開) プロパティ "

        /// <summary>
        /// フィールド : (属性) 選択年
        /// </summary>
        private string SelectedYYYY
        {
            // Reads the combo's SelectedValue as text; the result is null when IsNullValue treats
            // the selected value as empty.
            get
            {
                object objTmp;

                try
                {
                    objTmp = cboYYYY.SelectedValue;

                    return SClsCommonUtil.IsNullValue(objTmp) ? null : objTmp.ToString();
                }
                catch (Exception ex)
                {
                    throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
                }
            }
            // Sets the shown year through SelectedValue; any value that is not four digits clears
            // the selection with index -1. Once the change handler is attached, an index change
            // from either path redraws or clears the month buttons through
            // cboYYYY_SelectedIndexChanged.
            set
            {
                try
                {
                    if ((SClsCommonUtil.IsNullValue(value)) || (!Regex.IsMatch(value, @"^\d{4}$")))
                    {
                        cboYYYY.SelectedIndex = -1;
                    }
                    else
                    {
                        cboYYYY.SelectedValue = value;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// フィールド : (属性) 選択月
        /// </summary>
        private string SelectedMM
        {
            // Month part of SelectedYYYYMM, such as 05 for 201905, or null when the selection is
            // not six digits. CreateCalendar uses it only to require a month before it compares
            // the full selection.
            get
            {
                string strYYYYMM;

                try
                {
                    strYYYYMM = SelectedYYYYMM;

                    if ((SClsCommonUtil.IsNullValue(strYYYYMM)) || (!Regex.IsMatch(strYYYYMM, @"^\d{6}$")))
                    {
                        return null;
                    }

                    return strYYYYMM.Substring(4, 2);
                }
                catch (Exception ex)
                {
                    throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
                }
            }
        }

        #endregion

        #endregion

        #region " メソッド("Form系) "

        /// <summary>
        /// メソッド : (イベント) フォーム生成
        /// </summary>
        private FrmCommonMonthlyCalendar() 
        {
            // Shared setup that the public constructor runs first through this(). It builds the
            // controls, takes the date and wareki singletons, prepares the Japanese-calendar
            // culture and detaches the combo change handler that InitializeComponent wired. The
            // selected-month button stays disabled until an initial month is accepted.
            try
            {
                // フォーム初期化
                InitializeComponent();

                this.Icon = Resources.IcoCalendar;

                // 日付クラスインスタンス取得
                _clsDate = STClsCommonDateCalc.GetInstance();

                // 和暦クラスインスタンス取得
                _clsWareki = STClsCommonWareki.GetInstance();

                // Inclusive range of selectable dates from the wareki helper. It bounds the years
                // in the combo, the check of the initial year-month, and which month buttons
                // CreateCalendar enables in the first and last year.
                _dateMin = _clsWareki.DateMin;
                _dateMax = _clsWareki.DateMax;

                // 和暦情報取得
                _objCulture = new System.Globalization.CultureInfo("ja-JP");
                // A CultureInfo built with new is writable, so its calendar can be replaced; with
                // the default Gregorian calendar the era pattern would not give Japanese era
                // names.
                _objCulture.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();

                // 月選択モード
                _booModeNendo = false;

                // 月カレンダー
                cboYYYY.SelectedIndexChanged -= new EventHandler(cboYYYY_SelectedIndexChanged);

                // 初期状態
                btnMonthSelect.Enabled = false;
                lblMessage.Text = PCST_DEFAULT_MESSAGE;
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }
        /// <summary>
        /// Order matters here. The base constructor has already detached the combo handler, so the
        /// combo is filled and the initial month validated first. Only after SelectedYYYYMM is
        /// settled is the handler attached again and the year selected, which draws the first
        /// calendar with the correct highlight. paramModeNendo makes the grid start at April, and
        /// paramMessage replaces the default prompt when it is not empty.
        /// </summary>
        internal FrmCommonMonthlyCalendar(string paramYYYYMM, string paramMessage = null, bool paramModeNendo = false) : this()
        {
            // Created inside the year loop and disposed in the finally block when it exists,
            // whether or not filling the combo throws.
            ClsCommonDataSourceConvert clsCommonDataConvert = null;

            try
            {
                int inti;
                DateTime dateTmp;
                DateTime currDate;

                string strYYYY, strYYYYmm, strWarekiWk;

                try
                {
                    // 月選択モード
                    _booModeNendo = paramModeNendo;

                    // Walks from the maximum year down to the minimum, so combo index 0 is the
                    // newest year and the last index the oldest; the year arrows rely on that
                    // order. If the minimum year is above the maximum, nothing is added.
                    for (inti = _dateMax.Year; inti >= _dateMin.Year; inti--)
                    {
                        // For the minimum year dateTmp becomes _dateMin itself, but only its Year
                        // is used next, so each entry is labelled from 31 December of its year.
                        dateTmp = DateTime.Parse(inti.ToString("0000") + "/01/01");
                        if (inti == _dateMin.Year)
                        {
                            dateTmp = _dateMin;
                        }

                        // Labels are taken on 31 December, so a year with an era change is named
                        // after the era in force at year end; 2018 gives 平成30年(2018).
                        currDate = DateTime.Parse(dateTmp.Year.ToString("0000") + "/12/31");

                        if (clsCommonDataConvert == null)
                        {
                            clsCommonDataConvert = new ClsCommonDataSourceConvert();
                        }
            
                        strYYYY = currDate.ToString("yyyy");
                        // In a .NET format string "mm" means minutes. currDate is midnight, so strYYYYmm
                        // is the year followed by "00", for example 201900. The test below is
                        // therefore true from 2019 onward and false for 2018.
                        strYYYYmm = currDate.ToString("yyyymm");
                        
                        //3月31日までは平成対応をする
                        strWarekiWk = String.Format("{0}({1})", currDate.ToString("ggyy年", _objCulture), strYYYY).Replace("元年","01年");

                        //平成30年4月から令和
                        if (int.Parse(strYYYYmm) > 201804)
                        {
                            // From 2019 on, the culture's label is replaced by a fixed 令和 year,
                            // the Western year minus 2018 padded to two digits. 2019 gives
                            // 令和01年(2019) and 2025 gives 令和07年(2025).
                            strWarekiWk = "令和" + (int.Parse(strYYYY) - 2018).ToString().PadLeft(2, '0') + "年" +
                                           "(" + strYYYY + ")";
                        }

                        // Pairs the four-digit year, the same form SelectedYYYY reads and writes
                        // through SelectedValue, with the era label the user sees.
                        clsCommonDataConvert.Add(strYYYY, strWarekiWk);
                    }

                    
                    // The combo's change handler is still detached here, so binding the list does
                    // not build a calendar before the initial selection is known.
                    clsCommonDataConvert.SetComboBox(ref cboYYYY);

                    // 初期表示年月セット
                    var blnParamYYYYMM = true;
                    // Null input becomes empty and is rejected below. Surrounding spaces are
                    // trimmed and the separators /, . and - are removed, so 2019/05, 2019-05 and
                    // 2019.05 all become 201905.
                    paramYYYYMM = SClsCommonUtil.IsNullValue(paramYYYYMM) ? string.Empty : paramYYYYMM.Trim();
                    paramYYYYMM = Regex.Replace(paramYYYYMM, @"[/\.\-]", string.Empty);

                    if ((SClsCommonUtil.IsNullValue(paramYYYYMM)) || (!Regex.IsMatch(paramYYYYMM, @"^\d{6}$")))
                    {
                        blnParamYYYYMM = false;
                    }
                    else
                    {
                        // The value passed the six-digit pattern, so both parses succeed. The
                        // branches reject a year outside the range, a month outside 1 to 12, a
                        // month before the minimum month in the minimum year, and a month after
                        // the maximum month in the maximum year.
                        var strYear = paramYYYYMM.Substring(0,4);
                        var strMonth = paramYYYYMM.Substring(4,2);

                        var intYear = int.Parse(strYear);
                        var intMonth = int.Parse(strMonth);

                        if (intYear < _dateMin.Year || intYear > _dateMax.Year)
                        {
                            blnParamYYYYMM = false;
                        }else if (intMonth < 1 || intMonth > 12)
                        {
                            blnParamYYYYMM = false;
                        }else if (intYear == _dateMin.Year && intYear == _dateMax.Year)
                        {
                           // When the minimum and maximum fall in the same year, both month limits
                           // apply here; each branch below checks only one of them.
                           if ((intMonth < _dateMin.Month) || (intMonth > _dateMax.Month))
                           {
                               blnParamYYYYMM = false;
                           }
                        }else if (intYear == _dateMin.Year)
                        {
                            // With a minimum in March 2000, 200002 is rejected and 200003 is
                            // accepted.
                            if (intMonth < _dateMin.Month)
                            {
                                blnParamYYYYMM = false;
                            }
                        }else if (intYear == _dateMax.Year)
                        {
                            if (intMonth > _dateMax.Month)
                            {
                                blnParamYYYYMM = false;
                            }
                        }

                    }

                    // Only a validated value becomes the initial selection and enables the
                    // selected-month button, so CreateCalendar can highlight that month when the
                    // year is selected below.
                    if (blnParamYYYYMM)
                    {
                        SelectedYYYYMM = paramYYYYMM;
                        btnMonthSelect.Enabled  = true;
                    }
                    else
                    {
                        // After invalid input no month is selected, and the current month only
                        // decides which year is shown first.
                        paramYYYYMM = DateTime.Now.ToString("yyyyMM");
                    }



                    // 月カレンダー
                    cboYYYY.SelectedIndexChanged += new EventHandler(cboYYYY_SelectedIndexChanged);

                    // 年初期表示
                    SelectedYYYY = paramYYYYMM.Substring(0, 4);

                    // メッセージ
                    paramMessage = ((SClsCommonUtil.IsNullValue(paramMessage)) ? string.Empty : paramMessage).Trim();
                    // A message that IsNullValue treats as empty after trimming is replaced by the
                    // default prompt.
                    lblMessage.Text = ((SClsCommonUtil.IsNullValue(paramMessage)) ? PCST_DEFAULT_MESSAGE : paramMessage).Trim();
                }
                catch (Exception ex)
                {
                    throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
                }
            }
            finally
            {
                // The converter is needed only while the combo is bound, so it is disposed here
                // whether or not binding threw.
                if (clsCommonDataConvert != null)
                {
                    clsCommonDataConvert.Dispose();
                    GC.ReRegisterForFinalize(clsCommonDataConvert);
                    clsCommonDataConvert = null;
                }
            }
        }

        /// <summary>
        /// メソッド : (オーバーライド) クリエイトパラメータ
        /// </summary>
        protected override CreateParams CreateParams
        {
            // Adds a window class style bit to the parameters read when the window handle is
            // created, so the bit applies from the first handle.
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                CreateParams tCreateParams = base.CreateParams;
                tCreateParams.ClassStyle |= 0x200;

                return tCreateParams;
            }
        }

        #endregion

        #region " メソッド(イベント系) "

        /// <summary>
        /// メソッド : (イベント) 月カレンダー SelectedIndexChanged
        /// </summary>
        private void cboYYYY_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws the month grid for the newly shown year, or clears the grid when no year is
            // selected, then updates the arrows. Index 0 is the newest year, so ← (btnYearBefore)
            // is disabled on the last, oldest entry and → on the first. With no selection (index
            // -1) both arrows stay enabled.
            try
            {
                string strYYYY;

                strYYYY = SelectedYYYY;
                if (SClsCommonUtil.IsNullValue(strYYYY))
                {
                    InitializeMonthButton();
                }
                else
                {
                    CreateCalendar(strYYYY);
                }

                // 表示切替ボタンの活性制御
                btnYearBefore.Enabled = (!(cboYYYY.SelectedIndex == cboYYYY.Items.Count - 1));
                btnYearAfter.Enabled = (!(cboYYYY.SelectedIndex == 0));
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// メソッド (イベント) : (イベント) 年進む・戻る Click
        /// </summary>
        private void btnYearBeforeAfter_Click(object sender, EventArgs e)
        {
            Button btnTmp;

            try
            {
                if ((sender == null) || (!(sender is Button)))
                {
                    throw new ExCommonParameter();
                }
                btnTmp = (Button)sender;

                // 年を進める・戻す
                if (btnTmp.Equals(btnYearBefore))
                {
                    // ← moves to an older year by raising the index and does nothing at the last
                    // entry. The index change raises SelectedIndexChanged, which redraws the grid;
                    // from index -1 it moves to index 0, the newest year.
                    if (cboYYYY.SelectedIndex >= cboYYYY.Items.Count - 1)
                    {
                        // 範囲外
                        return;
                    }
                    else
                    {
                        // 年Combo
                        cboYYYY.SelectedIndex += 1;
                    }
                }
                else if (btnTmp.Equals(btnYearAfter))
                {
                    // → moves to a newer year by lowering the index; at index 0, or with no
                    // selection, it does nothing.
                    if (cboYYYY.SelectedIndex < 1)
                    {
                        // 範囲外
                        return;
                    }
                    else
                    {
                        // 年Combo
                        cboYYYY.SelectedIndex -= 1;
                    }
                }
                else
                {
                    // InitializeComponent wires only the two arrow buttons to this handler; any
                    // other button raises ExCommonSystem with its name.
                    throw new ExCommonSystem("ボタンが不明。[{0}]", btnTmp.Name);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// メソッド : (イベント) 今月or選択月 Click
        /// </summary>
        private void btnMonthTodaySelect_Click(object sender, EventArgs e)
        {
            Button btnTmp;

            try
            {
                if ((sender == null) || (!(sender is Button)))
                {
                    throw new ExCommonParameter();
                }
                btnTmp = (Button)sender;

                // Neither button picks a month or closes the form; each only changes the shown
                // year. If that year is already shown, no index change occurs and the grid stays
                // as drawn.
                if (btnTmp.Equals(btnMonthToday))
                {
                    SelectedYYYY = DateTime.Now.ToString("yyyy");
                }
                else if (btnTmp.Equals(btnMonthSelect))
                {
                    // Returns without change when there is no selection; the button is also
                    // disabled unless the constructor accepted an initial month.
                    if (SClsCommonUtil.IsNullValue(SelectedYYYYMM))
                    {
                        return;
                    }

                    SelectedYYYY = SelectedYYYYMM.Substring(0, 4);
                }
                else
                {
                    throw new ExCommonSystem("ボタンが不明。[{0}]", btnTmp.Name);
                }
            }
            catch (Exception ex) 
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// メソッド : (イベント) 閉じる Click
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the selection before closing means that after this button, or Escape
                // through CancelButton, SelectedYYYYMM is null.
                SelectedYYYYMM = null;

                this.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// メソッド : (イベント) 月 Click
        /// </summary>
        private void btnMonth_Click(object sender, EventArgs e)
        {
            int intM;
            string strYYYY;
            Button btnTmp;
            Match regexTmp;

            try
            {
                if ((sender == null) || (!(sender is Button)))
                {
                    throw new ExCommonParameter();
                }

                // 選択年月セット
                strYYYY = SelectedYYYY;
                if (SClsCommonUtil.IsNullValue(strYYYY))
                {
                    // 年無し
                    return;
                }

                btnTmp = (Button)sender;

                // The month comes from the button's name, so btn01 to btn12 must keep those names;
                // the pattern accepts one or two digits.
                regexTmp = Regex.Match(btnTmp.Name, @"^btn(?<M>\d{1,2})$");
                if ((regexTmp == null) || (!(regexTmp.Success)))
                {
                    throw new ExCommonSystem("月ボタンとして不正。[{0}]", btnTmp.Name);
                }
                // In fiscal mode button n shows month n+3, wrapping past 12, as CreateCalendar
                // places January on btn10. So btn01 gives April, btn09 gives December and btn10
                // gives 13, which wraps to January.
                intM = int.Parse(regexTmp.Groups["M"].Value);
                //年度を選択していたら
                if (_booModeNendo) {
                    //ボタン位置を3つ足す
                    intM = intM + 3;
                    //12を超えたら
                    if (intM >12) {
                        //12を引く
                        intM = intM - 12;
                    }
                }

                // The year always comes from the combo, even for January to March in fiscal mode;
                // 2024 with btn10 in fiscal mode yields 202401.
                SelectedYYYYMM = strYYYY + intM.ToString("00");

                Close();
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }

        #endregion

        #region " メソッド(関数) "

        /// <summary>
        /// メソッド : (月)ボタンを初期化
        /// </summary>
        private void InitializeMonthButton()
        {
            Control[] ctlButtons;
            Button btnM;

            // Jan～Dec
            try
            {
                // Collects buttons to reset and casts each to Button. Only names that are btn plus
                // exactly two digits are touched, so the arrows, footer buttons and close button
                // keep their state.
                ctlButtons = SClsCommonUtil.GetAllControls(this, typeof(Button));
                if ((ctlButtons == null) || (ctlButtons.Length < 1))
                {
                    throw new ExCommonSystem("ボタンが見つかりません。");
                }

                // ツールチップ初期化
                toolTipSelect.RemoveAll();
                // Tooltips set on highlighted months of the previous year are dropped before
                // CreateCalendar sets new ones.
                toolTipNow.RemoveAll();
                toolTipBoth.RemoveAll();

                foreach (var cy in ctlButtons)
                {
                     btnM = (Button)cy;

                    if (Regex.IsMatch(btnM.Name, @"^btn\d{2}$"))
                    {
                        // 月
                        btnM.Click -= new EventHandler(btnMonth_Click);

                        // Without a click handler a cleared button does nothing; CreateCalendar
                        // reattaches the handler only for months in range. The split bitmap drawn
                        // for a month that is both current and selected is disposed here, so each
                        // redraw releases the previous one.
                        btnM.Image = null;
                        Image imgOld = btnM.BackgroundImage;
                        btnM.BackgroundImage = null;
                        if (imgOld != null)
                        {
                            imgOld.Dispose();
                        }
                        Graphics gClear = btnM.CreateGraphics();
                        gClear.Clear(btnM.BackColor);
                        gClear.Dispose();
                        btnM.Font = new Font(btnM.Font, FontStyle.Regular);
                        // Reset colours come from the hidden lblDefault label, so restyling that
                        // label restyles every cleared month. The text is emptied and the button
                        // disabled until CreateCalendar fills it.
                        btnM.BackColor = lblDefault.BackColor;
                        btnM.ForeColor = lblDefault.ForeColor;
                        btnM.Text = string.Empty;
                        btnM.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// メソッド : (月)ボタンをセット
        /// </summary>
        /// <param name="paramYYYY">(I) 指定年</param>
        private void CreateCalendar(string paramYYYY)
        {
            string strYYYYMM, strMM;
            Button btnTmp;
            Control[] ctlButtons;
            Bitmap bmpTmp;
            Graphics gTmp;
            Point p1, p2, p3, p4;
            Color colTmp;
            Pen penTmp;
            Point[] ary1, ary2;

            // Jan～Dec
            try
            {
                // Validates the year before any button is touched. A value that is not four digits
                // throws ExCommonParameter and a year outside the range throws ExCommonSystem; the
                // outer catch wraps both.
                if ((SClsCommonUtil.IsNullValue(paramYYYY)) || (!Regex.IsMatch(paramYYYY, @"^\d{4}$")))
                {
                    throw new ExCommonParameter();
                }

                if ((int.Parse(paramYYYY) < _dateMin.Year) || (int.Parse(paramYYYY) > _dateMax.Year))
                {
                    throw new ExCommonSystem("指定年が範囲外です。");
                }

                // 初期化処理
                InitializeMonthButton();
                
                // 指定年選択年月
                strYYYYMM = SelectedYYYYMM;
                // 指定年選択月
                strMM = SelectedMM;

                //年度だったら4月からにする
                var intBtnNo = _booModeNendo ? 10 : 1;

                // 指定年を分解して、月ボタンをセット
                for (int i = 1; i <= 12; i++)
                {
                    try
                    {
                        // Calendar month i runs from 1 to 12 while intBtnNo names the button. It
                        // starts at 1, or at 10 in fiscal mode, and wraps from 13 back to 1, so in
                        // fiscal mode January to March land on btn10 to btn12 and April to
                        // December on btn01 to btn09.
                        intBtnNo = (intBtnNo > 12) ? 1 : intBtnNo ;

                        //月が期間中かどうか
                        var blnTmp = true;
                        // In the minimum year, months before its month are skipped, and in the
                        // maximum year, months after its month. Skipped buttons stay blank and
                        // disabled from InitializeMonthButton.
                        if (paramYYYY.Equals(_dateMin.ToString("yyyy"))) {blnTmp = blnTmp && ( (i < _dateMin.Month) ? false : true );}
                        if (paramYYYY.Equals(_dateMax.ToString("yyyy"))) {blnTmp = blnTmp && ( (i > _dateMax.Month) ? false : true );}

                        if (blnTmp == false) {continue;}

                        
                        // Searches only the form's direct children, so a month button moved into a
                        // container would not be found.
                        ctlButtons = this.Controls.Find("btn" + intBtnNo.ToString("00"), false);
                        if ((ctlButtons == null) || (ctlButtons.Length != 1) || (!(ctlButtons[0] is Button)))
                        {
                            throw new ExCommonSystem("月ボタンが見つかりません。[btn{0}]", i.ToString("00"));
                        }


                        // クリックイベント
                        btnTmp = (Button)ctlButtons[0];
                        btnTmp.Enabled = true;
                        // Removing the handler before adding it avoids a second subscription when
                        // one is already attached.
                        btnTmp.Click -= new EventHandler(btnMonth_Click);
                        btnTmp.Click += new EventHandler(btnMonth_Click);



                        //月_和英を配列から取得
                        string btnText = null;
                        // Text, today and selection checks all use calendar month i, while the
                        // button is picked by intBtnNo. In fiscal mode the label therefore follows
                        // the shifted position.
                        string[] tempMonth = _aryStrMonth[i - 1];
                        

                        // Single-digit months put & before the digit, such as &4月 above Apr,
                        // giving Alt plus digit access keys. 10月 to 12月 fail the pattern and get
                        // the key on the English name instead, such as 10月 above &Oct, so Alt with
                        // O, N or D picks them.
                        if (Regex.IsMatch(tempMonth[0], @"^\d月$"))
                        {
                            btnText = string.Join(Environment.NewLine, string.Format("&{0}月", tempMonth[0].Substring(0, 1)), tempMonth[1]);
                        }
                        else
                        {
                            btnText = string.Join(Environment.NewLine, tempMonth[0], "&" + tempMonth[1].Substring(0, 1) + tempMonth[1].Substring(1, tempMonth[1].Length - 1));
                        }

                        //ボタンに月_和英を表示
                        btnTmp.Text = btnText;




                        bool booToday, booSelect;
                        booToday = false;
                        booSelect = false;
                        // Today is matched by calendar month i in the current year. The selection
                        // is matched by year plus two-digit i against SelectedYYYYMM, so 2024 and
                        // i = 4 compare 202404.
                        if (paramYYYY.Equals(DateTime.Now.Year.ToString("0000")))
                        {
                            if (i == DateTime.Now.Month)
                            {
                                booToday = true;
                            }
                        }
                        if ((!(SClsCommonUtil.IsNullValue(strYYYYMM))) && (!(SClsCommonUtil.IsNullValue(strMM))))
                        {
                            if ((paramYYYY + i.ToString("00")).Equals(strYYYYMM))
                            {
                                booSelect = true;
                            }
                        }

                        ToolTip tipTmp = null;
                        if ((booToday) && (booSelect == true))
                        {
                            // A month that is both current and selected gets a bitmap slightly
                            // smaller than the client area, split along the diagonal from
                            // bottom-left to top-right. The upper-left triangle takes the today
                            // colour and the lower-right the selection colour, with a 2-pixel line
                            // in the blended colour over the seam. The bitmap becomes the
                            // BackgroundImage, which InitializeMonthButton disposes on the next
                            // redraw.
                            bmpTmp = new Bitmap(btnTmp.ClientSize.Width - 1, btnTmp.ClientSize.Height - 1);
                            gTmp = Graphics.FromImage(bmpTmp);
                            p1 = new Point(1, 1);
                            p2 = new Point(1, btnTmp.ClientSize.Height - 2);
                            p3 = new Point(btnTmp.ClientSize.Width - 2, 1);
                            p4 = new Point(btnTmp.ClientSize.Width - 2, btnTmp.ClientSize.Height - 2);
                            colTmp = SClsCommonUtil.CreateIntermediateColor(btnMonthToday.BackColor, btnMonthSelect.BackColor);
                            penTmp = new Pen(colTmp, 2);
                            ary1 = new Point[] { p1, p3, p2 };
                            ary2 = new Point[] { p2, p3, p4 };

                            SolidBrush brsToday = new SolidBrush(btnMonthToday.BackColor);
                            SolidBrush brsSelect = new SolidBrush(btnMonthSelect.BackColor);

                            gTmp.FillPolygon(brsToday, ary1, FillMode.Winding);
                            gTmp.FillPolygon(brsSelect, ary2, FillMode.Winding);
                            gTmp.DrawLine(penTmp, p2, p3);

                            brsToday.Dispose();
                            brsSelect.Dispose();
                            penTmp.Dispose();

                            gTmp.Dispose();

                            btnTmp.BackgroundImage = bmpTmp;

                            tipTmp = toolTipBoth;
                            btnTmp.ForeColor = SClsCommonUtil.CreateIntermediateColor(btnMonthToday.ForeColor, btnMonthSelect.ForeColor);
                        }
                        else if (booToday)
                        {
                            // 今月
                            tipTmp = toolTipNow;
                            // A today-only month takes the today button's colours and a
                            // selected-only month the selected button's, so restyling those two
                            // buttons restyles the highlights.
                            btnTmp.BackColor = btnMonthToday.BackColor;
                            btnTmp.ForeColor = btnMonthToday.ForeColor;
                        }
                        else if (booSelect)
                        {
                            // 選択月
                            tipTmp = toolTipSelect;
                            btnTmp.BackColor = btnMonthSelect.BackColor;
                            btnTmp.ForeColor = btnMonthSelect.ForeColor;
                        }
                        if (tipTmp != null)
                        {
                            // The tooltip text is the component's Tag, set in InitializeComponent
                            // to 今月, 選択月 or the combined text.
                            tipTmp.SetToolTip(btnTmp, tipTmp.Tag.ToString());
                        }
                        if ((booToday) || (booSelect))
                        {
                            // Boldにする
                            btnTmp.Font = new Font(btnTmp.Font, FontStyle.Bold);
                            // Highlighted months are bolded and focused. When the current and
                            // selected months differ within the shown year, the later one in month
                            // order keeps focus.
                            btnTmp.Focus();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        // This runs in finally, so intBtnNo still advances when an out-of-range month
                        // is skipped with continue. Button placement stays aligned with i.
                        intBtnNo++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine + (Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value) + Environment.NewLine + "エラー種類：" + ex.GetType().Name + Environment.NewLine + "--------------------------------------------------" + Environment.NewLine + ex.Message, ex);
            }
        }
        #endregion

        #region " Windows フォーム デザイナで生成されたコード "

    	/// <summary>
    	/// 必要なデザイナ変数です。
    	/// </summary>
    	private System.ComponentModel.IContainer components;
        /// <summary>
        /// フォーム デザイナでは、このメソッドを必ず使用する
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the three tooltips, so disposing it releases them along
            // with the form.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 年カレンダー
        /// </summary>
        private Button btn01;
        /// <summary> 年カレンダー </summary>
        private Button btn02;
        /// <summary> 年カレンダー </summary>
        private Button btn03;
        /// <summary> 年カレンダー </summary>
        private Button btn04;
        /// <summary> 年カレンダー </summary>
        private Button btn08;
        /// <summary> 年カレンダー </summary>
        private Button btn07;
        /// <summary> 年カレンダー </summary>
        private Button btn06;
        /// <summary> 年カレンダー </summary>
        private Button btn05;
        /// <summary> 年カレンダー </summary>
        private Button btn12;
        /// <summary> 年カレンダー </summary>
        private Button btn11;
        /// <summary> 年カレンダー </summary>
        private Button btn10;
        /// <summary> 年カレンダー </summary>
        private Button btn09;

        /// <summary>
        /// 月カレンダー
        /// </summary>
        private ComboBox cboYYYY;
        /// <summary>
        /// 年変更
        /// </summary>
        private Button btnYearBefore;
        /// <summary>
        /// 年変更
        /// </summary>
        private Button btnYearAfter;
        /// <summary>
        /// 選択月
        /// </summary>
        private Button btnMonthSelect;
        /// <summary>
        /// 当月
        /// </summary>
        private Button btnMonthToday;
        /// <summary>
        /// 閉じる
        /// </summary>
        private Button btnClose;
        /// <summary>
        /// メッセージ
        /// </summary>
        private Label lblMessage;
        /// <summary>
        /// 当月
        /// </summary>
        private ToolTip toolTipNow;
        /// <summary>
        /// 選択月
        /// </summary>
        private ToolTip toolTipSelect;
        /// <summary>
        /// 当月/選択月
        /// </summary>
        private ToolTip toolTipBoth;
        /// <summary>
        /// 標準
        /// </summary>
        private Label lblDefault;

        /// <summary>
        /// Lays out the twelve 60×60 month buttons in four columns and three rows, btn01 to btn04
        /// on top, below the row of ←, the combo and →. The today, selected and close buttons and
        /// the message label fill the bottom. The cboYYYY handler wired here is removed again by
        /// the private constructor. lblDefault stays hidden and only supplies default month
        /// colours, and CreateCalendar replaces the month texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.btn01 = new System.Windows.Forms.Button();
            this.btn02 = new System.Windows.Forms.Button();
            this.btn03 = new System.Windows.Forms.Button();
            this.btn04 = new System.Windows.Forms.Button();
            this.btn08 = new System.Windows.Forms.Button();
            this.btn07 = new System.Windows.Forms.Button();
            this.btn06 = new System.Windows.Forms.Button();
            this.btn05 = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.btn11 = new System.Windows.Forms.Button();
            this.btn10 = new System.Windows.Forms.Button();
            this.btn09 = new System.Windows.Forms.Button();
            this.cboYYYY = new System.Windows.Forms.ComboBox();
            this.btnYearBefore = new System.Windows.Forms.Button();
            this.btnYearAfter = new System.Windows.Forms.Button();
            this.btnMonthSelect = new System.Windows.Forms.Button();
            this.btnMonthToday = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.toolTipNow = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSelect = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipBoth = new System.Windows.Forms.ToolTip(this.components);
            this.lblDefault = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn01
            // 
            this.btn01.BackColor = System.Drawing.SystemColors.Control;
            this.btn01.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn01.Location = new System.Drawing.Point(0, 21);
            this.btn01.Margin = new System.Windows.Forms.Padding(0);
            this.btn01.Name = "btn01";
            this.btn01.Size = new System.Drawing.Size(60, 60);
            this.btn01.TabIndex = 100;
            this.btn01.Tag = "";
            this.btn01.Text = "1月\r\nJan";
            this.btn01.UseVisualStyleBackColor = false;
            // 
            // btn02
            // 
            this.btn02.BackColor = System.Drawing.SystemColors.Control;
            this.btn02.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn02.Location = new System.Drawing.Point(60, 21);
            this.btn02.Margin = new System.Windows.Forms.Padding(0);
            this.btn02.Name = "btn02";
            this.btn02.Size = new System.Drawing.Size(60, 60);
            this.btn02.TabIndex = 101;
            this.btn02.Tag = "";
            this.btn02.Text = "2月\r\nFeb";
            this.btn02.UseVisualStyleBackColor = false;
            // 
            // btn03
            // 
            this.btn03.BackColor = System.Drawing.SystemColors.Control;
            this.btn03.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn03.Location = new System.Drawing.Point(120, 21);
            this.btn03.Margin = new System.Windows.Forms.Padding(0);
            this.btn03.Name = "btn03";
            this.btn03.Size = new System.Drawing.Size(60, 60);
            this.btn03.TabIndex = 102;
            this.btn03.Tag = "";
            this.btn03.Text = "3月\r\nMar";
            this.btn03.UseVisualStyleBackColor = false;
            // 
            // btn04
            // 
            this.btn04.BackColor = System.Drawing.SystemColors.Control;
            this.btn04.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn04.Location = new System.Drawing.Point(180, 21);
            this.btn04.Margin = new System.Windows.Forms.Padding(0);
            this.btn04.Name = "btn04";
            this.btn04.Size = new System.Drawing.Size(60, 60);
            this.btn04.TabIndex = 103;
            this.btn04.Tag = "";
            this.btn04.Text = "4月\r\nApr";
            this.btn04.UseVisualStyleBackColor = false;
            // 
            // btn08
            // 
            this.btn08.BackColor = System.Drawing.SystemColors.Control;
            this.btn08.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn08.Location = new System.Drawing.Point(180, 81);
            this.btn08.Margin = new System.Windows.Forms.Padding(0);
            this.btn08.Name = "btn08";
            this.btn08.Size = new System.Drawing.Size(60, 60);
            this.btn08.TabIndex = 203;
            this.btn08.Tag = "";
            this.btn08.Text = "8月\r\nAug";
            this.btn08.UseVisualStyleBackColor = false;
            // 
            // btn07
            // 
            this.btn07.BackColor = System.Drawing.SystemColors.Control;
            this.btn07.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn07.Location = new System.Drawing.Point(120, 81);
            this.btn07.Margin = new System.Windows.Forms.Padding(0);
            this.btn07.Name = "btn07";
            this.btn07.Size = new System.Drawing.Size(60, 60);
            this.btn07.TabIndex = 202;
            this.btn07.Tag = "";
            this.btn07.Text = "7月\r\nJul";
            this.btn07.UseVisualStyleBackColor = false;
            // 
            // btn06
            // 
            this.btn06.BackColor = System.Drawing.SystemColors.Control;
            this.btn06.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn06.Location = new System.Drawing.Point(60, 81);
            this.btn06.Margin = new System.Windows.Forms.Padding(0);
            this.btn06.Name = "btn06";
            this.btn06.Size = new System.Drawing.Size(60, 60);
            this.btn06.TabIndex = 201;
            this.btn06.Tag = "";
            this.btn06.Text = "6月\r\nJun";
            this.btn06.UseVisualStyleBackColor = false;
            // 
            // btn05
            // 
            this.btn05.BackColor = System.Drawing.SystemColors.Control;
            this.btn05.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn05.Location = new System.Drawing.Point(0, 81);
            this.btn05.Margin = new System.Windows.Forms.Padding(0);
            this.btn05.Name = "btn05";
            this.btn05.Size = new System.Drawing.Size(60, 60);
            this.btn05.TabIndex = 200;
            this.btn05.Tag = "";
            this.btn05.Text = "5月\r\nMay";
            this.btn05.UseVisualStyleBackColor = false;
            // 
            // btn12
            // 
            this.btn12.BackColor = System.Drawing.SystemColors.Control;
            this.btn12.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn12.Location = new System.Drawing.Point(180, 141);
            this.btn12.Margin = new System.Windows.Forms.Padding(0);
            this.btn12.Name = "btn12";
            this.btn12.Size = new System.Drawing.Size(60, 60);
            this.btn12.TabIndex = 303;
            this.btn12.Tag = "";
            this.btn12.Text = "12月\r\nDec";
            this.btn12.UseVisualStyleBackColor = false;
            // 
            // btn11
            // 
            this.btn11.BackColor = System.Drawing.SystemColors.Control;
            this.btn11.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn11.Location = new System.Drawing.Point(120, 141);
            this.btn11.Margin = new System.Windows.Forms.Padding(0);
            this.btn11.Name = "btn11";
            this.btn11.Size = new System.Drawing.Size(60, 60);
            this.btn11.TabIndex = 302;
            this.btn11.Tag = "";
            this.btn11.Text = "11月\r\nNov";
            this.btn11.UseVisualStyleBackColor = false;
            // 
            // btn10
            // 
            this.btn10.BackColor = System.Drawing.SystemColors.Control;
            this.btn10.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn10.Location = new System.Drawing.Point(60, 141);
            this.btn10.Margin = new System.Windows.Forms.Padding(0);
            this.btn10.Name = "btn10";
            this.btn10.Size = new System.Drawing.Size(60, 60);
            this.btn10.TabIndex = 301;
            this.btn10.Tag = "";
            this.btn10.Text = "10月\r\nOct";
            this.btn10.UseVisualStyleBackColor = false;
            // 
            // btn09
            // 
            this.btn09.BackColor = System.Drawing.SystemColors.Control;
            this.btn09.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.btn09.Location = new System.Drawing.Point(0, 141);
            this.btn09.Margin = new System.Windows.Forms.Padding(0);
            this.btn09.Name = "btn09";
            this.btn09.Size = new System.Drawing.Size(60, 60);
            this.btn09.TabIndex = 300;
            this.btn09.Tag = "";
            this.btn09.Text = "9月\r\nSep";
            this.btn09.UseVisualStyleBackColor = false;
            // 
            // cboYYYY
            // 
            this.cboYYYY.BackColor = System.Drawing.SystemColors.Window;
            this.cboYYYY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboYYYY.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cboYYYY.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboYYYY.FormattingEnabled = true;
            this.cboYYYY.Location = new System.Drawing.Point(60, 0);
            this.cboYYYY.Margin = new System.Windows.Forms.Padding(0);
            this.cboYYYY.Name = "cboYYYY";
            this.cboYYYY.Size = new System.Drawing.Size(120, 21);
            this.cboYYYY.TabIndex = 1;
            this.cboYYYY.SelectedIndexChanged += new System.EventHandler(this.cboYYYY_SelectedIndexChanged);
            // 
            // btnYearBefore
            // 
            this.btnYearBefore.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnYearBefore.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnYearBefore.Location = new System.Drawing.Point(0, 0);
            this.btnYearBefore.Margin = new System.Windows.Forms.Padding(0);
            this.btnYearBefore.Name = "btnYearBefore";
            this.btnYearBefore.Size = new System.Drawing.Size(60, 21);
            this.btnYearBefore.TabIndex = 0;
            this.btnYearBefore.Text = "←";
            this.btnYearBefore.UseVisualStyleBackColor = true;
            this.btnYearBefore.Click += new System.EventHandler(this.btnYearBeforeAfter_Click);
            // 
            // btnYearAfter
            // 
            this.btnYearAfter.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnYearAfter.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnYearAfter.Location = new System.Drawing.Point(180, 0);
            this.btnYearAfter.Margin = new System.Windows.Forms.Padding(0);
            this.btnYearAfter.Name = "btnYearAfter";
            this.btnYearAfter.Size = new System.Drawing.Size(60, 21);
            this.btnYearAfter.TabIndex = 2;
            this.btnYearAfter.Text = "→";
            this.btnYearAfter.UseVisualStyleBackColor = true;
            this.btnYearAfter.Click += new System.EventHandler(this.btnYearBeforeAfter_Click);
            // 
            // btnMonthSelect
            // 
            this.btnMonthSelect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(255)))), ((int)(((byte)(207)))));
            this.btnMonthSelect.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
            this.btnMonthSelect.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnMonthSelect.Location = new System.Drawing.Point(120, 201);
            this.btnMonthSelect.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthSelect.Name = "btnMonthSelect";
            this.btnMonthSelect.Size = new System.Drawing.Size(120, 30);
            this.btnMonthSelect.TabIndex = 1001;
            this.btnMonthSelect.Text = "選択月(&S)";
            this.btnMonthSelect.UseVisualStyleBackColor = false;
            this.btnMonthSelect.Click += new System.EventHandler(this.btnMonthTodaySelect_Click);
            // 
            // btnMonthToday
            // 
            this.btnMonthToday.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(119)))));
            this.btnMonthToday.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
            this.btnMonthToday.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnMonthToday.Location = new System.Drawing.Point(0, 201);
            this.btnMonthToday.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthToday.Name = "btnMonthToday";
            this.btnMonthToday.Size = new System.Drawing.Size(120, 30);
            this.btnMonthToday.TabIndex = 1000;
            this.btnMonthToday.Text = "今月(&M)";
            this.btnMonthToday.UseVisualStyleBackColor = false;
            this.btnMonthToday.Click += new System.EventHandler(this.btnMonthTodaySelect_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
            this.btnClose.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnClose.Location = new System.Drawing.Point(0, 231);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(240, 30);
            this.btnClose.TabIndex = 1002;
            this.btnClose.Text = "閉じる(&C)";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessage.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMessage.Location = new System.Drawing.Point(0, 261);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(2);
            this.lblMessage.Size = new System.Drawing.Size(240, 18);
            this.lblMessage.TabIndex = 1003;
            this.lblMessage.Text = "メッセージ";
            // 
            // toolTipNow
            // 
            this.toolTipNow.AutomaticDelay = 0;
            this.toolTipNow.AutoPopDelay = 10000;
            this.toolTipNow.InitialDelay = 0;
            this.toolTipNow.ReshowDelay = 0;
            this.toolTipNow.ShowAlways = true;
            this.toolTipNow.Tag = "今月";
            // 
            // toolTipSelect
            // 
            this.toolTipSelect.AutomaticDelay = 0;
            this.toolTipSelect.AutoPopDelay = 10000;
            this.toolTipSelect.InitialDelay = 0;
            this.toolTipSelect.ReshowDelay = 0;
            this.toolTipSelect.ShowAlways = true;
            this.toolTipSelect.Tag = "選択月";
            // 
            // toolTipBoth
            // 
            this.toolTipBoth.AutomaticDelay = 0;
            this.toolTipBoth.AutoPopDelay = 10000;
            this.toolTipBoth.InitialDelay = 0;
            this.toolTipBoth.ReshowDelay = 0;
            this.toolTipBoth.ShowAlways = true;
            this.toolTipBoth.Tag = "今月 / 選択月";
            // 
            // lblDefault
            // 
            this.lblDefault.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(236)))), ((int)(((byte)(189)))));
            this.lblDefault.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDefault.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDefault.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDefault.Location = new System.Drawing.Point(204, 261);
            this.lblDefault.Margin = new System.Windows.Forms.Padding(0);
            this.lblDefault.Name = "lblDefault";
            this.lblDefault.Size = new System.Drawing.Size(36, 18);
            this.lblDefault.TabIndex = 104;
            this.lblDefault.Text = "標準";
            this.lblDefault.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDefault.Visible = false;
            // 
            // FrmCommonMonthlyCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(240, 280);
            this.Controls.Add(this.lblDefault);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnMonthSelect);
            this.Controls.Add(this.btnMonthToday);
            this.Controls.Add(this.btnYearAfter);
            this.Controls.Add(this.btnYearBefore);
            this.Controls.Add(this.cboYYYY);
            this.Controls.Add(this.btn12);
            this.Controls.Add(this.btn11);
            this.Controls.Add(this.btn10);
            this.Controls.Add(this.btn09);
            this.Controls.Add(this.btn08);
            this.Controls.Add(this.btn07);
            this.Controls.Add(this.btn06);
            this.Controls.Add(this.btn05);
            this.Controls.Add(this.btn04);
            this.Controls.Add(this.btn03);
            this.Controls.Add(this.btn02);
            this.Controls.Add(this.btn01);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCommonMonthlyCalendar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "月カレンダー";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Indexed by calendar month minus one; the first entry is the Japanese name and the second
        /// the English abbreviation. CreateCalendar's label code expects the Japanese entry to be
        /// one or two digits followed by 月.
        /// </summary>
        private static readonly string[][] _aryStrMonth = new string[][] {
            new string[] { "1月", "Jan" },
            new string[] { "2月", "Feb" },
            new string[] { "3月", "Mar" },
            new string[] { "4月", "Apr" },
            new string[] { "5月", "May" },
            new string[] { "6月", "Jun" },
            new string[] { "7月", "Jul" },
            new string[] { "8月", "Aug" },
            new string[] { "9月", "Sep" },
            new string[] { "10月", "Oct" },
            new string[] { "11月", "Nov" },
            new string[] { "12月", "Dec" }
        };
    	#endregion
    }
}
