/*
 * Month-grid date picker: the user chooses a date between the bounds supplied by
 * STClsCommonWareki. The constructor fills a year combo in descending order, labelled with
 * Japanese era names. The year combo's handler rebuilds the month combo, and the month combo's
 * handler calls CreateCalendar. CreateCalendar lays the month's days onto 42 day buttons named
 * btn<column><row>. Selection-changed handlers are detached and reattached around programmatic
 * fills so that each step runs only after the list it reads is bound. A day click stores
 * SelectedDate and closes the form, while the close button resets SelectedDate to
 * default(DateTime), which callers read as no choice.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using ZenvoLin.Class;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;
using ZenvoLin.Class.Error;
using ZenvoLin.Properties;

using System.Text.RegularExpressions;

namespace ZenvoLin.Window {
    /// <summary>
    /// ★月付カレンダーフォームクラス
    /// </summary>
    /// <remarks>
    /// <para>初　版：2019/06/22</para>
    /// <para>最　終：2019/11/09</para>
    /// </remarks>
    internal sealed class FrmCommonCalendar : Form {
        #region 内部定数宣言

        /// <summary>
        /// メッセージのデフォルト[PCST_DEFAULT_MESSAGE=日付を選択]
        /// </summary>
        private const string PCST_DEFAULT_MESSAGE = "日付を選択";
        #endregion

        #region フィールド宣言

        /// <summary>
        /// カルチャ[_objCulture=CultureInfo]
        /// </summary>
        private readonly CultureInfo _objCulture;

        /// <summary>
        /// 最小日付[_dateMin=DateTime]
        /// </summary>
        DateTime _dateMin = new DateTime();

        /// <summary>
        /// 最大日付[_dateMax=DateTime]
        /// </summary>
        DateTime _dateMax = new DateTime();
        /// <summary>
        /// 共通部品：日付計算クラス[_clsDate=STClsCommonDateCalc]
        /// </summary>
        readonly STClsCommonDateCalc _clsDate;

        /// <summary>
        /// 共通部品：和暦クラス[_clsWareki=STClsCommonWareki]
        /// </summary>
        readonly STClsCommonWareki _clsWareki;

        /// <summary>
        /// 曜日位置キャッシュ[_dicWeekPart=Dictionary&lt;DateTime, int[]>]
        /// </summary>
        Dictionary<DateTime, int[]> _dicWeekPart;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// 関数：通常コンストラクタ
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        private FrmCommonCalendar() {
            
            // Runs before the public constructor's body, because that constructor chains here with
            // : this(); every helper, bound and control it uses is prepared in this block.
            try {
                // InitializeComponent
                InitializeComponent();

                this.Icon = Resources.IcoCalendar;

                // Both helpers come from GetInstance singletons, and the wareki helper's DateMin
                // and DateMax become the selectable range: they bound the year list, the first
                // month of the earliest year, the first day of the earliest month and the clamping
                // of the default date.
                _clsDate = STClsCommonDateCalc.GetInstance();
                _clsWareki = STClsCommonWareki.GetInstance();
                _dateMax = _clsWareki.DateMax;
                _dateMin = _clsWareki.DateMin;

                // _objCulture初期化
                _objCulture = new CultureInfo("ja-JP", true);
                // Setting JapaneseCalendar on the culture makes the gg and yy specifiers in the
                // year labels produce era name and era year. The two combo handlers attached by
                // InitializeComponent are then detached so that filling the lists does not fire
                // them early; the year handler is reattached by the public constructor, the month
                // handler by the year handler.
                _objCulture.DateTimeFormat.Calendar = new JapaneseCalendar();

                // cboYYYYイベントを非活性化
                cboYYYY.SelectedIndexChanged -= new EventHandler(cboYYYY_SelectedIndexChanged);

                // cboMMイベントを非活性化
                cboMM.SelectedIndexChanged -= new EventHandler(cboMM_SelectedIndexChanged);
            } catch (Exception ex) {
                // Every catch in this class builds the same text: declaring type and method name
                // from reflection, a position taken from the stack trace, the exception type name,
                // a divider and the original message. Each level wraps again, so an error raised
                // inside a chain such as SelectedYYYYMM setter, year handler, month handler,
                // CreateCalendar carries one nested layer per method it passed through.
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // Regex.Match yields an empty match when the trimmed stack trace does not end in 行
                // followed by digits, and this part of the message is then just a blank line.
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                // The original exception is kept as InnerException; callers receive
                // System.Exception, and a specific type such as ExCommonSystem is reachable only
                // through that inner exception.
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：通常コンストラクタ
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        internal FrmCommonCalendar(DateTime paramDefaultDate = default(DateTime), string paramMessage = null)
            : this() {
            // 共通UI部品のセットから //
            ClsCommonDataSourceConvert objConvert = null;
            // The order matters: the year combo is bound while its handler is detached, the labels
            // and day buttons are reset, and the default date is normalised. Only then is the year
            // handler attached, so that assigning SelectedYYYYMM cascades into the month list and
            // the grid. An empty default becomes DateTime.Now without a range check.
            try {

                // --------------------
                // 年付コンボボックスをセットする //
                // --------------------
                for (int i = _dateMax.Year; i >= _dateMin.Year; i--) {
                    // Years run from _dateMax's year down to _dateMin's year, so index 0 is the
                    // latest year and the last index the earliest; the month-step handlers and
                    // SetEnabledBeforeAfterButton depend on this descending order.
                    DateTime dtWk = DateTime.Parse(i.ToString("0000") + "/01/01");
                    if (i == _dateMin.Year) {
                        // Whatever is assigned here, the next statement reparses the value as 31
                        // December of the same year, so every label is computed from the last day
                        // of its year.
                        dtWk = _dateMin;
                    }
                    // Using the year's last day means a year in which the era changed is labelled
                    // with the era in force at its end.
                    dtWk = DateTime.Parse(dtWk.Year.ToString("0000") + "/12/31");
                    if (objConvert == null) {
                        objConvert = new ClsCommonDataSourceConvert(null);
                    }
                    string strYYYY = dtWk.ToString("yyyy");
                    // The yyyymm format puts the minute after the year, and the parsed time is
                    // midnight, so 2019 gives 201900 and 2018 gives 201800; compared with 201804
                    // below, the hand-built label applies to 2019 and every later year.
                    string strYYYYmm = dtWk.ToString("yyyymm");

                    // Base label: era name and two-digit era year from the Japanese calendar, then
                    // the Gregorian year in parentheses; a 元年 produced for an era's first year is
                    // rewritten as 01年 so all labels share one shape.
                    string strWarekiWk = string.Format("{0}({1})", dtWk.ToString("ggyy年", _objCulture), strYYYY).Replace("元年", "01年");
                    if (int.Parse(strYYYYmm) > 201804) {
                        // From 2019 on, the era part is built by hand as 令和 plus (year − 2018)
                        // padded to two digits: 2019 gives 令和01年(2019), 2020 gives 令和02年(2020).
                        strWarekiWk = string.Format("{0}{1}{2}({3})", "令和", (int.Parse(strYYYY) - 2018).ToString().PadLeft(2, '0'), "年", strYYYY);
                    }
                    // The four-digit year is the item value; the SelectedYYYYMM setter compares
                    // years against column 0 of each bound row, so that column must hold this
                    // value, and the era label is display text only.
                    objConvert.Add(strYYYY, strWarekiWk , false);
                        
                }
                // The list is bound in one call after all years are added; the year handler is
                // still detached, so binding does not build the month list yet.
                objConvert.SetComboBox(ref cboYYYY, true, false, null);

                // --------------------
                // 全てのラベルを取得する //
                // --------------------
                System.Windows.Forms.Control[] ctlWk = SClsCommonUtil.GetAllControls(this, typeof(Label));
                // Every Label on the form is collected; finding none is treated as a broken layout
                // and aborts construction.
                if (ctlWk == null || ctlWk.Length < 1) {
                    throw new ExCommonSystem("ラベル部品が見つかりません。");
                }

                // --------------------
                // 全曜日をセットする //
                // --------------------
                foreach (Control ctlLoopWk in ctlWk) {
                    Label lblLoopWk = (Label)ctlLoopWk;
                    // Weekday header labels (names starting lblWeek, except those ending Sun and
                    // Sat) take the colours of the hidden lblUsualDay legend, the same colours
                    // InitializeDateButton gives columns 2 to 6. The cast above relies on
                    // GetAllControls returning only Labels for this query.
                    if (lblLoopWk.Name.StartsWith("lblWeek") && (!lblLoopWk.Name.EndsWith("Sun") && !lblLoopWk.Name.EndsWith("Sat"))) {
                        lblLoopWk.ForeColor = lblUsualDay.ForeColor;
                        lblLoopWk.BackColor = lblUsualDay.BackColor;
                    }
                }

                // --------------------
                // 日付ボタンを初期化する //
                // --------------------
                InitializeDateButton();

                // --------------------
                // 画面を初期化する //
                // --------------------
                // 選択月ボタンを非活性化する
                btnMonthSelect.Enabled = false;

                // デフォルト日付存在チェック
                if (SClsCommonUtil.IsEmptyDate(paramDefaultDate)) {
                    // 日付が未設定 >>> 現在日付をデフォルト値とする
                    paramDefaultDate = DateTime.Now;
                } else {
                    // 存在する場合、最小値を越える場合
                    if (int.Parse(paramDefaultDate.ToString("yyyyMMdd")) < int.Parse(_dateMin.ToString("yyyyMMdd"))) {
                        // A default date earlier than the range only moves the shown month to
                        // _dateMin's month; SelectedDate stays empty and btnMonthSelect stays
                        // disabled, so no day is marked selected. Comparing yyyyMMdd integers
                        // ignores the time of day.
                        paramDefaultDate = _dateMin;
                    } else if (int.Parse(paramDefaultDate.ToString("yyyyMMdd")) > int.Parse(_dateMax.ToString("yyyyMMdd"))) {
                        // Likewise, a date after the range only moves the shown month to
                        // _dateMax's month and leaves SelectedDate empty.
                        paramDefaultDate = _dateMax;
                    } else {
                        // 画面にセットする
                        this.SelectedDate = paramDefaultDate;

                        // 選択月ボタンを活性化する
                        btnMonthSelect.Enabled = true;
                    }
                }

                // cboYYYYイベントを活性化
                cboYYYY.SelectedIndexChanged += new EventHandler(cboYYYY_SelectedIndexChanged);

                // 年月をセットする
                this.SelectedYYYYMM = paramDefaultDate.ToString("yyyy/MM");

                // メッセージをセットする
                paramMessage = (SClsCommonUtil.IsNullValue(paramMessage) ? string.Empty : paramMessage).Trim();
                // A null message becomes an empty string before trimming; the label shows
                // PCST_DEFAULT_MESSAGE whenever SClsCommonUtil.IsNullValue judges the trimmed text
                // empty.
                lblMessage.Text = (SClsCommonUtil.IsNullValue(paramMessage) ? PCST_DEFAULT_MESSAGE : paramMessage).Trim();
            } catch (Exception ex) {
                // 呼び出しもとのデバッグ情報よりメッセージを作成
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            } finally {
                // The converter is disposed whether or not the constructor body succeeded; it is
                // needed only while the year list is being bound.
                if (objConvert != null) {
                    objConvert.Dispose();
                    GC.ReRegisterForFinalize(objConvert);
                    objConvert = null;
                }
            }
        }

        /// <summary>
        /// オーバライド関数：CreateParamsプロパティ
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        protected override CreateParams CreateParams {
            // The attribute places a link demand for unmanaged-code permission on callers of this
            // getter; it matters only where code access security is enforced.
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
            get {
                // Starting from the base parameters keeps every other window style the form
                // already has.
                CreateParams cpWk = base.CreateParams;
                // システムメニューの閉じるを無効をに //
                cpWk.ClassStyle |= 0x200;

                // Adding 0x200 to ClassStyle sets the Win32 CS_NOCLOSE class style, which disables
                // Close on the system menu and the title-bar close box. The form is then left
                // through a day button or btnClose, which is also the CancelButton, so Esc reaches
                // it too.
                return cpWk;
            }
        }
        #endregion

        #region イベント関数

        /// <summary>
        /// 関数：年付コンボイベント[cboYYYY_SelectedIndexChanged=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void cboYYYY_SelectedIndexChanged(object sender, EventArgs e) {
            // Runs whenever the year selection changes, including when the SelectedYYYY setter
            // assigns one; it rebuilds the month list for the new year and keeps the previous
            // month where that month still exists.
            ClsCommonDataSourceConvert objConvert = null;
            try {
                // --------------------
                // パラメータ取得
                // --------------------
                string strValueMMOld = this.SelectedMM;

                // The old month must be read before the list is rebound, since rebinding replaces
                // the items it comes from. The year is parsed with int.Parse below, so a year must
                // be selected when this runs.
                string strValueYYYY = this.SelectedYYYY;

                // --------------------
                // cboMMイベントを非活性化
                // --------------------
                cboMM.SelectedIndexChanged -= new EventHandler(cboMM_SelectedIndexChanged);

                // --------------------
                // コンボボックスをセットする //
                // --------------------
                bool blMMExists = false;
                // Months always end at 12; only the earliest year starts later, at _dateMin's
                // month, e.g. a _dateMin in month 4 gives 04 to 12 for that year and 01 to 12 for
                // every other year.
                int intMonthStart = 1;
                int intMonthEnd = 12;
                if (_dateMin.Year == int.Parse(strValueYYYY)) {
                    intMonthStart = _dateMin.Month;
                }
                for (int intMMLoop = intMonthStart; intMMLoop <= intMonthEnd; intMMLoop++) {
                    if (objConvert == null) {
                        objConvert = new ClsCommonDataSourceConvert(null);
                    }
                    // Values are two-digit strings 01 to 12, matching the ^\d{2}$ check in the
                    // SelectedMM setter and the last-two-character month read in
                    // EventDateButton_Click.
                    string strValueMM = intMMLoop.ToString("00");
                    string strDisplayMM = strValueMM + "月";
                    objConvert.Add(strValueMM, strDisplayMM, false);

                    if (!SClsCommonUtil.IsNullValue(strValueMMOld)) {
                        // blMMExists becomes true only when the old month is still in the new
                        // list. For example, switching to _dateMin's year keeps month 03 only if
                        // _dateMin.Month <= 3.
                        blMMExists = blMMExists || strValueMM.Equals(strValueMMOld);
                    }
                }
                // Bound while the month handler is detached, so rebinding alone does not redraw
                // the grid.
                objConvert.SetComboBox(ref cboMM, true, false, null);

                // --------------------
                // cboMMイベントを活性化
                // --------------------
                cboMM.SelectedIndexChanged += new EventHandler(cboMM_SelectedIndexChanged);

                // 月付設定
                if (blMMExists) {
                    // With the month handler attached again, this assignment or the index-0
                    // fallback is what normally runs cboMM_SelectedIndexChanged and redraws the
                    // grid; when the index does not actually change, no event fires.
                    this.SelectedMM = strValueMMOld;
                } else {
                    // With no previous month, or one missing from the new list, the first listed
                    // month is chosen, e.g. switching to the earliest year from month 02 while
                    // _dateMin is in month 04 lands on 04.
                    cboMM.SelectedIndex = 0;
                }
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            } finally {
                if (objConvert != null) {
                    objConvert.Dispose();
                    GC.ReRegisterForFinalize(objConvert);
                    objConvert = null;
                }
            }
        }

        /// <summary>
        /// 関数：月付コンボイベント[cboMM_SelectedIndexChanged=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void cboMM_SelectedIndexChanged(object sender, EventArgs e) {
            // カレンダー作成の使用

            try {
                // --------------------
                // パラメータ取得
                // --------------------
                string strYYYYMM = this.SelectedYYYYMM;

                // 未設定の場合、初期化して中止
                if (SClsCommonUtil.IsNullValue(strYYYYMM)) {
                    // With either combo empty there is no month to show, so the grid is only reset
                    // to blank, disabled cells and CreateCalendar is skipped.
                    InitializeDateButton();
                    return;
                }
                
                // --------------------
                // 日付ボタンにセットする //
                // --------------------
                CreateCalendar(strYYYYMM);
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：日付ボタンイベント[EventDateButton_Click=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void EventDateButton_Click(object sender, EventArgs e) {
            // Handles a click on one of the 42 day buttons; CreateCalendar attaches this handler
            // only to cells that received a day of the shown month.
            try {
                // --------------------
                // パラメータチェック
                // --------------------
                if (sender == null || !(sender is Button)) {
                    // A sender that is not a Button is rejected before the cast below.
                    throw new ExCommonParameter();
                }

                // The year and month come from the combos, because a button carries only the
                // two-digit day.
                string strYYYYMM = this.SelectedYYYYMM;
                if (SClsCommonUtil.IsNullValue(strYYYYMM)) {
                    throw new ExCommonSystem("選択月が不明。");
                }

                Button btnWk = (Button)sender;
                // Only names of btn plus two digits pass, the same pattern InitializeDateButton
                // uses to find day cells.
                if (!Regex.IsMatch(btnWk.Name, @"^btn\d{2}$")) {
                    throw new ExCommonSystem("ボタンが不正。[{0}]", btnWk.Name);
                }
                string strDD = btnWk.Text;
                // CreateCalendar writes the day with ToString("00"), so valid text is exactly two
                // digits; a cleared cell's empty text fails here.
                if (SClsCommonUtil.IsNullValue(strDD) || !Regex.IsMatch(strDD, @"^\d{2}$")) {
                    throw new ExCommonSystem("選択日が不正。");
                }

                // 戻り値データ初期化
                DateTime dtWk = new DateTime();
                // The year is the first four characters of yyyy/MM and the month its last two,
                // e.g. 2020/03 with button text 15 gives 2020/03/15 00:00:00.
                if (!DateTime.TryParse(string.Format("{0}/{1}/{2} 00:00:00",
                               strYYYYMM.Substring(0, 4), strYYYYMM.Substring(strYYYYMM.Length - 2, 2), strDD), out dtWk) || SClsCommonUtil.IsEmptyDate(dtWk)) {
                    throw new ExCommonSystem("日付変換に失敗。");
                }

                // Assigned only after a successful parse, so a failing click leaves SelectedDate
                // unchanged; closing right after lets the caller read the chosen value.
                this.SelectedDate = dtWk;

                // フォームを閉じる
                Close();
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：日付設定ボタンイベント[btnMonthSet_Click=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void btnMonthSet_Click(object sender, EventArgs e) {
            // Shared by the current-month and selected-month buttons; it only changes the month on
            // display and never SelectedDate.
            try {
                // --------------------
                // パラメータチェック
                // --------------------
                if (sender == null || !(sender is Button)) {
                    throw new ExCommonParameter();
                }
                Button btnWk = (Button)sender;

                // 日付未確定 //
                DateTime dtWk = new DateTime();
                // The two buttons are told apart by reference, so any other button wired to this
                // handler throws.
                if (btnWk.Equals(btnMonthToday)) {
                    // 当月
                    dtWk = DateTime.Now;
                } else if (btnWk.Equals(btnMonthSelect)) {
                    // 選択月
                    dtWk = this.SelectedDate;
                } else {
                    throw new ExCommonSystem("ボタン部品が不正。[{0}]", btnWk.Name);
                }
                // An empty date leaves the view unchanged; btnMonthSelect is disabled by the
                // constructor unless a default date inside the range was given. The yyyyMM text is
                // then handed to SelectedYYYYMM, which accepts it without a slash and clears both
                // combos when the year is not listed.
                if (SClsCommonUtil.IsEmptyDate(dtWk)) {
                    return;
                }

                // 月を設定
                this.SelectedYYYYMM = dtWk.ToString("yyyyMM");
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：前月ボタンイベント[btnMonthBefore_Click=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void btnMonthBefore_Click(object sender, EventArgs e) {
            // Steps the view back one month by moving combo indexes, not dates; because the year
            // list is descending, an earlier year is a higher year index.
            try {
                // --------------------
                // コンボボックスチェック
                // --------------------
                if (cboYYYY.Items == null || cboYYYY.Items.Count < 1) {
                    throw new ExCommonSystem("年コンボが未設定。");
                }

                // --------------------
                // cboMMイベントを非活性化
                // --------------------
                cboMM.SelectedIndexChanged -= new EventHandler(cboMM_SelectedIndexChanged);

                // イベント開始チェック用[新]
                int intYYYYOld = cboYYYY.SelectedIndex;
                // The starting indexes are kept so the grid is redrawn below only if something
                // actually moved.
                int intMMOld = cboMM.SelectedIndex;

                if (cboYYYY.SelectedIndex < 0 && cboMM.SelectedIndex < 0) {
                    // With nothing selected, going back starts from the latest year at index 0 and
                    // the last month of its list.
                    cboYYYY.SelectedIndex = 0;
                    cboMM.SelectedIndex = cboMM.Items.Count - 1;
                } else if (cboMM.SelectedIndex < 0) {
                    // A year without a month gets its last listed month.
                    cboMM.SelectedIndex = cboMM.Items.Count - 1;
                } else if (cboMM.SelectedIndex != 0) {
                    // Within a year, going back is the previous month entry.
                    cboMM.SelectedIndex--;
                } else if (cboYYYY.SelectedIndex != cboYYYY.Items.Count - 1) {
                    // At the first month of a year that is not the earliest, the year index rises
                    // by one (an earlier year). That assignment runs cboYYYY_SelectedIndexChanged,
                    // which rebuilds the month list and reattaches the month handler itself, and
                    // then month 12, the last entry, is chosen. At the first month of the earliest
                    // year nothing moves.
                    cboYYYY.SelectedIndex++;
                    cboMM.SelectedIndex = cboMM.Items.Count - 1;
                }

                // --------------------
                // cboMMイベントを活性化
                // --------------------
                cboMM.SelectedIndexChanged += new EventHandler(cboMM_SelectedIndexChanged);

                if (cboYYYY.SelectedIndex != intYYYYOld || cboMM.SelectedIndex != intMMOld) {
                    // The month handler is called directly, with a null EventArgs it does not
                    // read, to redraw the grid once for the new position.
                    cboMM_SelectedIndexChanged(cboMM, null);
                }
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：翌月ボタンイベント[btnMonthAfter_Click=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void btnMonthAfter_Click(object sender, EventArgs e) {
            // Mirror of btnMonthBefore_Click: forward is the next month entry, or a lower year
            // index for a later year.
            try {
                // --------------------
                // コンボボックスチェック
                // --------------------
                if (cboYYYY.Items == null || cboYYYY.Items.Count < 1) {
                    throw new ExCommonSystem("年コンボが未設定。");
                }

                // --------------------
                // cboMMイベントを非活性化
                // --------------------
                cboMM.SelectedIndexChanged -= new EventHandler(cboMM_SelectedIndexChanged);

                // イベント開始チェック用[新]
                int intYYYYOld = cboYYYY.SelectedIndex;
                int intMMOld = cboMM.SelectedIndex;

                if (cboYYYY.SelectedIndex < 0 && cboMM.SelectedIndex < 0) {
                    // With nothing selected, going forward starts from the earliest year (last
                    // index) and its first listed month, which for that year is _dateMin's month.
                    cboYYYY.SelectedIndex = cboYYYY.Items.Count - 1;
                    cboMM.SelectedIndex = 0;
                } else if (cboMM.SelectedIndex < 0) {
                    // A year without a month gets its first listed month.
                    cboMM.SelectedIndex = 0;
                } else if (cboMM.SelectedIndex != cboMM.Items.Count - 1) {
                    // Within a year, going forward is the next month entry.
                    cboMM.SelectedIndex++;
                } else if (cboYYYY.SelectedIndex != 0) {
                    // At the last month of a year that is not the latest, the year index drops by
                    // one (a later year), the year handler rebuilds the months, and the first
                    // month is chosen; at the last month of the latest year nothing moves.
                    cboYYYY.SelectedIndex--;
                    cboMM.SelectedIndex = 0;
                }

                // --------------------
                // cboMMイベントを活性化
                // --------------------
                cboMM.SelectedIndexChanged += new EventHandler(cboMM_SelectedIndexChanged);

                // Redraw only when an index changed, as in the previous-month handler.
                if (cboYYYY.SelectedIndex != intYYYYOld || cboMM.SelectedIndex != intMMOld) {
                    cboMM_SelectedIndexChanged(cboMM, null);
                }
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：閉じるボタンイベント[btnClose_Click=EventHandler]
        /// </summary>
        /// <param name="sender">呼出し元クラス</param>
        /// <param name="e">イベントパラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void btnClose_Click(object sender, EventArgs e) {
            // The close button resets SelectedDate to default(DateTime) before closing, so a
            // cancelled dialog reports the same empty value as one where nothing was ever picked;
            // Esc takes this path too through CancelButton.
            try {
                // 選択日付を未設定
                this.SelectedDate = new DateTime();

                // フォームを閉じる
                Close();
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }
        #endregion

        #region 定義関数
        
        /// <summary>
        /// プロパティ：選択日付[SelectedDate=DateTime]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        internal DateTime SelectedDate { get; private set; }
        
        /// <summary>
        /// プロパティ：選択年付[SelectedYYYY=string]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        string SelectedYYYY {
            // Returns the bound value of the year combo as a string, the four-digit year added by
            // the constructor, or null when nothing usable is selected.
            get {
                // 取得値に対するチェック
                object objReturn;
                try {
                    // 取得
                    objReturn = cboYYYY.SelectedValue;
                    
                    return SClsCommonUtil.IsNullValue(objReturn) ? null : objReturn.ToString();
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
            set {
                try {
                    // Anything but exactly four digits deselects the year; setting SelectedIndex
                    // to -1 still raises the year handler when the index actually changes.
                    if (SClsCommonUtil.IsNullValue(value) || !Regex.IsMatch(value, @"^\d{4}$")) {
                        cboYYYY.SelectedIndex = -1;
                    } else {
                        // A valid year is selected by value, which raises
                        // cboYYYY_SelectedIndexChanged and rebuilds the month list when the
                        // selection moves.
                        cboYYYY.SelectedValue = value;
                    }
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }
        
        /// <summary>
        /// プロパティ：選択月付[SelectedMM=string]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        string SelectedMM {
            get {
                // 取得値に対するチェック
                object objReturn;
                try {
                    // 取得
                    objReturn = cboMM.SelectedValue;
                    
                    // Same as SelectedYYYY, for the month combo, whose values are 01 to 12.
                    return SClsCommonUtil.IsNullValue(objReturn) ? null : objReturn.ToString();
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
            set {
                try {
                    // Only two-digit text selects a month, so 6 is rejected while 06 is accepted;
                    // a change raises cboMM_SelectedIndexChanged whenever that handler is
                    // attached.
                    if (SClsCommonUtil.IsNullValue(value) || !Regex.IsMatch(value, @"^\d{2}$")) {
                        cboMM.SelectedIndex = -1;
                    } else {
                        cboMM.SelectedValue = value;
                    }
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }

        /// <summary>
        /// プロパティ：選択月付[SelectedYYYYMM=string]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        string SelectedYYYYMM {
            // Joins the two combos as yyyy/MM, e.g. 2020 and 03 give 2020/03, or returns null if
            // either is missing; CreateCalendar's callers, EventDateButton_Click and
            // SelectedMonthDate read the shown month this way.
            get {
                // 取得値に対するチェック
                string strYYYY;
                string strMM;
                try {
                    // 取得
                    strYYYY = this.SelectedYYYY;
                    strMM = this.SelectedMM;
                    if (SClsCommonUtil.IsNullValue(strYYYY) || SClsCommonUtil.IsNullValue(strMM)) {
                        return null;
                    }

                    return string.Format("{0}/{1}", strYYYY, strMM);
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
            set {
                try {
                    // Accepts yyyy/MM or yyyyMM; any other text clears both combos and returns.
                    if (SClsCommonUtil.IsNullValue(value) || !Regex.IsMatch(value, @"^\d{4}/?\d{2}$")) {
                        this.SelectedYYYY = null;
                        this.SelectedMM = null;
                        return ;
                    }
                    // After the slash is removed the first four characters are the year and the
                    // next two the month, e.g. 2020/03 becomes 202003, year 2020, month 03.
                    value = value.Replace("/", string.Empty);
                    string strYYYY = value.Substring(0, 4);
                    string strMM = value.Substring(4, 2);

                    bool blWk = false;
                    // Items are cast to DataRowView with the value in column 0; the year is
                    // searched for before it is assigned, so an unlisted year clears both combos
                    // instead of leaving a stale month.
                    foreach (DataRowView drvWk in cboYYYY.Items) {
                                                string strWk = drvWk[0].ToString();
                        if (strYYYY.Equals(strWk)) {
                            blWk = true;
                            break;
                        }
                    }
                    // The year must be assigned before the month is searched, because assigning it
                    // runs the year handler, which rebuilds cboMM for that year; the loop below
                    // therefore checks the new year's months.
                    if (blWk) {
                        this.SelectedYYYY = strYYYY;
                    } else {
                        this.SelectedYYYY = null;
                        this.SelectedMM = null;
                        return;
                    }

                    blWk = false;
                    // For the earliest year the list starts at _dateMin's month, so a month before
                    // it is not found.
                    foreach (DataRowView drvWk in cboMM.Items) {
                                                string strWk = drvWk[0].ToString();
                        if (strMM.Equals(strWk)) {
                            blWk = true;
                            break;
                        }
                    }
                    // A month missing from the list deselects the month, and
                    // cboMM_SelectedIndexChanged then blanks the grid.
                    if (blWk) {
                        this.SelectedMM = strMM;
                    } else {
                        this.SelectedMM = null;
                    }
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }
        
        /// <summary>
        /// プロパティ：選択月付初日[SelectedMonthDate=DateTime]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        DateTime SelectedMonthDate {
            // Gives the first day of the selected month, e.g. 2020/03 gives 2020/03/01, or
            // default(DateTime) when the combos are incomplete or the text does not parse.
            get {
                // 取得値に対するチェック
                string strYYYYMM;
                try {
                    // 取得
                    strYYYYMM = this.SelectedYYYYMM;
                    if (SClsCommonUtil.IsNullValue(strYYYYMM)) {
                        return new DateTime();
                    }

                    return DateTime.TryParse(strYYYYMM + "/01", out DateTime dtWk) ? dtWk : new DateTime();
                } catch (Exception ex) {
                    string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                    strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                    strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                    strMessage += "--------------------------------------------------" + Environment.NewLine;
                    strMessage += ex.Message;
                    throw new Exception(strMessage, ex);
                }
            }
        }

        /// <summary>
        /// 関数：日付ボタン初期化[InitializeDateButton=void]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void InitializeDateButton() {
            // Resets every day button to an empty, disabled cell in its column colours and drops
            // all highlight tooltips. CreateCalendar calls it before filling a month, and
            // cboMM_SelectedIndexChanged calls it alone to blank the grid.
            Control[] ctlArrayWk;
            Color colorBackWk;
            Color colorForeWk;
            try {
                // --------------------
                // 全てのボタンを取得する //
                // --------------------
                ctlArrayWk = SClsCommonUtil.GetAllControls(this, typeof(Button));
                // Every Button on the form is collected; finding none aborts with an error.
                if (ctlArrayWk == null || ctlArrayWk.Length < 1) {
                    throw new ExCommonSystem("ボタンが見つかりません。");
                }

                // ツールチップを削除
                toolTipSelect.RemoveAll();
                // All three highlight tooltips are emptied; CreateCalendar sets them again on the
                // new today or selected cell.
                toolTipNow.RemoveAll();
                toolTipBoth.RemoveAll();

                // --------------------
                // 全曜日をセットする //
                // --------------------
                foreach (Control ctlLoopWk in ctlArrayWk) {
                    Button btnLoopWk = (Button)ctlLoopWk;
                    // Only names of btn plus two digits are day cells; btnClose and the month
                    // buttons fall outside the pattern and are left alone.
                    if (Regex.IsMatch(btnLoopWk.Name, @"^btn\d{2}$")) {
                        // --------------------
                        // 日付ボタンにセットする //
                        // --------------------
                        Button btnDDWk = btnLoopWk;

                        // Removing the click handler keeps an empty cell from reaching
                        // EventDateButton_Click; CreateCalendar attaches it again only to filled
                        // cells.
                        btnDDWk.Click -= new EventHandler(EventDateButton_Click);

                        // Columns 2 to 6 keep lblUsualDay's colours, the weekday legend label that
                        // is hidden on the form.
                        colorBackWk = lblUsualDay.BackColor;
                        colorForeWk = lblUsualDay.ForeColor;

                        // ボタンをクリアする
                        btnDDWk.Image = null;
                        // Only CreateCalendar sets a background image, for a cell that is both
                        // today and selected; the old bitmap is detached first and then disposed
                        // so the button no longer refers to it.
                        Image imgOldWk = btnDDWk.BackgroundImage;
                        btnDDWk.BackgroundImage = null;
                        if (imgOldWk != null) {
                            imgOldWk.Dispose();
                        }
                        // The surface is cleared to the button's back colour at once through a
                        // temporary Graphics, disposed right after use.
                        Graphics grsClearWk = btnDDWk.CreateGraphics();
                        grsClearWk.Clear(btnDDWk.BackColor);
                        grsClearWk.Dispose();
                        // The font returns to regular because highlighted cells are made bold.
                        btnDDWk.Font = new Font(btnDDWk.Font, FontStyle.Regular);

                        // The first digit of the name is the column: 1 is the Sunday column and 7
                        // the Saturday column, matching the header labels at the same x positions.
                        if (Regex.IsMatch(btnDDWk.Name, @"^btn1\d$")) {
                            // 日曜日
                            colorBackWk = lblWeekSun.BackColor;
                            colorForeWk = lblWeekSun.ForeColor;
                        } else if (Regex.IsMatch(btnDDWk.Name, @"^btn7\d$")) {
                            // 土曜日
                            colorBackWk = lblWeekSat.BackColor;
                            // Columns 2 to 6 keep the weekday colours; a first digit of 0, 8 or 9
                            // is treated as a broken layout and aborts.
                            colorForeWk = lblWeekSat.ForeColor;
                        } else if (!Regex.IsMatch(btnDDWk.Name, @"^btn[2-6]\d$")) {
                            // それ以外
                            throw new ExCommonSystem("ボタン部品名が不正。[{0}]", btnLoopWk.Name);
                        }
                        btnDDWk.BackColor = colorBackWk;
                        btnDDWk.ForeColor = colorForeWk;
                        btnDDWk.Text = string.Empty;
                        // The cell ends blank and disabled until CreateCalendar writes a day into
                        // it.
                        btnDDWk.Enabled = false;
                    }
                }
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        /// <summary>
        /// 関数：カレンダー生成[CreateCalendar=void]
        /// </summary>
        /// <param name="paramMonth">年月</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void CreateCalendar(string paramMonth) {
            // Lays the days of one month onto the button grid, starting at the cell for the first
            // shown day; it highlights today and the selected date and enables only cells that
            // hold a day.
            try {
                // --------------------
                // パラメータチェック
                // --------------------
                if (SClsCommonUtil.IsNullValue(paramMonth) || !Regex.IsMatch(paramMonth, @"^\d{4}/?\d{2}$")) {
                    throw new ExCommonParameter();
                }

                // The argument is normalised to yyyy/MM whether or not it had a slash, so it can
                // be compared with _dateMin's yyyy/MM text.
                paramMonth = paramMonth.Replace("/", string.Empty);
                paramMonth = string.Format("{0}/{1}", paramMonth.Substring(0, 4), paramMonth.Substring(4, 2));
                DateTime dtSttWk = new DateTime();
                int intSttWk = -1;
                int intEndWk = -1;

                String strMin = _dateMin.ToString("yyyy/MM");
                if (paramMonth.Equals(strMin)) {
                    // In the earliest month the grid starts at _dateMin's own day, not the 1st;
                    // earlier days get no text and stay disabled. The start date is _dateMin
                    // itself, so the week position fetched below belongs to that day.
                    dtSttWk = _dateMin;
                    intSttWk = dtSttWk.Day;
                    intEndWk = SClsCommonUtil.GetLastDay(dtSttWk).Day;
                } else {
                    // 年月初
                    if (!DateTime.TryParse(paramMonth + "/01 00:00:00", out DateTime dtWk1) || SClsCommonUtil.IsEmptyDate(dtWk1)) {
                        throw new ExCommonSystem("年月日付変換に失敗。[{0}]", paramMonth);
                    }
                    // For every other month the start date is the 1st, from which GetFirstDay and
                    // GetLastDay give the first and last day numbers.
                    dtSttWk = dtWk1;

                    // カレンダーから取得
                    intSttWk = SClsCommonUtil.GetFirstDay(dtSttWk).Day;
                    intEndWk = SClsCommonUtil.GetLastDay(dtSttWk).Day;
                }

                int intWeek = -1;
                int intWeekPart = -1;
                // The column and row of a start date are fetched once and kept in _dicWeekPart for
                // the life of the form, so returning to a month already shown skips
                // CalendarWeekPart.
                if (_dicWeekPart == null || !_dicWeekPart.ContainsKey(dtSttWk)) {
                    // The button name is built as btn{intWeek}{intWeekPart}, so the first out
                    // argument receives the row and the second the column; a false result aborts
                    // the drawing.
                    if (!_clsDate.CalendarWeekPart(out intWeekPart, out intWeek, dtSttWk)) {
                        throw new ExCommonSystem("曜日位置情報取得に失敗。[{0}]", dtSttWk.ToString("yyyy/MM"));
                    }
                    _dicWeekPart = (_dicWeekPart == null ? new Dictionary<DateTime, int[]>() : _dicWeekPart);
                    // The cached array stores column first and row second, the order the else
                    // branch reads back.
                    _dicWeekPart.Add(dtSttWk, new int[] { intWeek, intWeekPart });
                } else {
                    int[] intArrayWk = _dicWeekPart[dtSttWk];
                    // A cached entry must hold exactly two numbers, otherwise drawing stops with
                    // an error.
                    if (intArrayWk == null || intArrayWk.Length != 2) {
                        throw new ExCommonSystem("曜日位置情報が不正。[{0}]", dtSttWk.ToString("yyyy/MM"));
                    }
                    intWeek = intArrayWk[0];
                    intWeekPart = intArrayWk[1];
                }

                // The arrow buttons are updated from the combo indexes before the cells are
                // redrawn.
                SetEnabledBeforeAfterButton();

                // --------------------
                // ボタン初期化
                // --------------------
                InitializeDateButton();


                // --------------------
                // ボタンに場所にセット
                // --------------------
                for (int ddLoop = intSttWk; ddLoop <= intEndWk; ddLoop++) {
                    // ------------
                    // ボタン取得
                    // ------------
                    Control[] ctlWk = this.Controls.Find(string.Format("btn{0}{1}", intWeek.ToString("0"), intWeekPart.ToString("0")), false);
                    // Controls.Find with false searches only the form's direct children, where all
                    // day buttons sit; exactly one Button must carry the computed name, e.g.
                    // column 4 and row 1 give btn41.
                    if (ctlWk == null || ctlWk.Length != 1 || !(ctlWk[0] is Button)) {
                        throw new ExCommonSystem("ボタン位置が不明。[{0}][btn{1}{2}]", paramMonth, intWeek.ToString("0"), intWeekPart.ToString("0"));
                    }
                    Button btnWk = (Button)ctlWk[0];

                    // 日付ボタン //
                    btnWk.Text = ddLoop.ToString("00");
                    // Filled cells are enabled, and the click handler is removed before being
                    // added so each one carries it exactly once.
                    btnWk.Enabled = true;

                    // 日付ボタンイベントを非活性化
                    btnWk.Click -= new EventHandler(EventDateButton_Click);

                    // 日付ボタンイベントを活性化
                    btnWk.Click += new EventHandler(EventDateButton_Click);

                    // 当日 / 選択日の区分
                    bool blNowFlg = false;
                    // Today is marked only when the shown month is the current month; the selected
                    // day only when SelectedDate is set and falls in the shown month.
                    bool blSelectFlg = false;

                    // 当月か？
                    if (dtSttWk.ToString("yyyyMM").Equals(DateTime.Now.ToString("yyyyMM"))) {
                        // 当日か？
                        if (ddLoop == DateTime.Now.Day) {
                            blNowFlg = true;
                        }
                    }
                    if (!SClsCommonUtil.IsEmptyDate(this.SelectedDate)) {
                        // 選択月か？
                        if (dtSttWk.ToString("yyyyMM").Equals(this.SelectedDate.ToString("yyyyMM"))) {
                            // 選択日か？
                            if (ddLoop == this.SelectedDate.Day) {
                                blSelectFlg = true;
                            }
                        }
                    }
                    ToolTip tipWk = null;
                    // A cell that is both today and the selected day gets a drawn background split
                    // along its diagonal instead of one solid colour.
                    if (blNowFlg && blSelectFlg != false) {
                        // The bitmap is one pixel smaller than the client area each way, e.g. a 36
                        // by 30 client area would give 35 by 29.
                        Bitmap bmpWk = new Bitmap(btnWk.ClientSize.Width - 1, btnWk.ClientSize.Height - 1);
                        Graphics grsWk = Graphics.FromImage(bmpWk);
                        // Corners top-left, top-right and bottom-left: the upper-left half, filled
                        // in the current-month button's colour.
                        Point[] pntArrayWk1 = new Point[] {
                            new Point(1, 1),
                            new Point(btnWk.ClientSize.Width - 2, 1),
                            new Point(1, btnWk.ClientSize.Height - 2)
                        };
                        // Corners bottom-left, top-right and bottom-right: the lower-right half,
                        // filled in the selected-month button's colour.
                        Point[] pntArrayWk2 = new Point[] {
                            new Point(1, btnWk.ClientSize.Height - 2),
                            new Point(btnWk.ClientSize.Width - 2, 1),
                            new Point(btnWk.ClientSize.Width - 2, btnWk.ClientSize.Height - 2)
                        };
                        // The diagonal seam is drawn 2 pixels wide in a colour
                        // CreateIntermediateColor derives from the two fill colours.
                        Color colorPenWk = SClsCommonUtil.CreateIntermediateColor(btnMonthToday.BackColor, btnMonthSelect.BackColor);
                        Pen penWk = new Pen(colorPenWk, 2f);

                        SolidBrush brsTodayWk = new SolidBrush(btnMonthToday.BackColor);
                        SolidBrush brsSelectWk = new SolidBrush(btnMonthSelect.BackColor);

                        grsWk.FillPolygon(brsTodayWk, pntArrayWk1, FillMode.Winding);
                        grsWk.FillPolygon(brsSelectWk, pntArrayWk2, FillMode.Winding);
                        grsWk.DrawLine(penWk, new Point(1, btnWk.ClientSize.Height - 2), new Point(btnWk.ClientSize.Width - 2, 1));

                        // Brushes, pen and Graphics are disposed here; the bitmap stays alive as
                        // the background until InitializeDateButton disposes it.
                        brsTodayWk.Dispose();
                        brsSelectWk.Dispose();
                        penWk.Dispose();
                        grsWk.Dispose();

                        btnWk.BackgroundImage = bmpWk;
                        tipWk = toolTipBoth;
                        // The text colour is likewise derived from the two buttons' text colours.
                        btnWk.ForeColor = SClsCommonUtil.CreateIntermediateColor(btnMonthToday.ForeColor, btnMonthSelect.ForeColor);
                    } else if (blNowFlg) {
                        // A cell that is only today, or only selected, takes the solid colours of
                        // btnMonthToday or btnMonthSelect, the buttons that act as the legend.
                        tipWk = toolTipNow;
                        btnWk.BackColor = btnMonthToday.BackColor;
                        btnWk.ForeColor = btnMonthToday.ForeColor;
                    } else if (blSelectFlg) {
                        tipWk = toolTipSelect;
                        btnWk.BackColor = btnMonthSelect.BackColor;
                        btnWk.ForeColor = btnMonthSelect.ForeColor;
                    }

                    if (blNowFlg || blSelectFlg) {
                        btnWk.Font = new Font(btnWk.Font, FontStyle.Bold);
                        // Highlighted cells turn bold and take focus; when today and the selected
                        // day are different cells, the later day of the month ends up focused.
                        btnWk.Focus();
                    }

                    if (tipWk != null) {
                        // The tooltip text is each ToolTip's Tag, set in InitializeComponent; a
                        // ToolTip without a Tag would fail here.
                        tipWk.SetToolTip(btnWk, tipWk.Tag.ToString());
                    }

                    // 曜日の位置を計算する //
                    intWeek++;
                    // After column 7 the position wraps to column 1 of the next row, e.g. day 4 in
                    // btn71 is followed by day 5 in btn12.
                    if (intWeek > 7) {
                        // 翌週日曜
                        intWeek = 1;
                        intWeekPart++;
                    }
                }
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }
        
        /// <summary>
        /// 関数：前月・翌月ボタン活性設定[SetEnabledBeforeAfterButton=void]
        /// </summary>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        void SetEnabledBeforeAfterButton() {
               // Sets the previous- and next-month buttons from the combo indexes alone, relying
               // on the year list being descending with index 0 as the latest year.
               try {
                // --------------------
                // コンボボックスチェック
                // --------------------
                if (cboYYYY.Items == null || cboYYYY.Items.Count < 1) {
                    throw new ExCommonSystem("年コンボが未設定。");
                }

                // 選択活性項目を退避
                System.Windows.Forms.Control ctlActive = this.ActiveControl;

                // ボタンを非活性化する //
                btnMonthBefore.Enabled = false;
                // Both arrows are disabled first and then set; restoring the saved ActiveControl
                // afterwards returns focus to where it was if disabling an arrow moved it.
                btnMonthAfter.Enabled = false;

                // 選択していない場合、ボタンを活性化する //
                if (cboYYYY.SelectedIndex < 0 || cboMM.SelectedIndex < 0) {
                    // Without a full selection both arrows stay usable, since the step handlers
                    // can then choose a starting month. Otherwise previous is off only at the
                    // first month of the last index (earliest year), and next only at month 12 of
                    // index 0 (latest year).
                    btnMonthBefore.Enabled = true;
                    btnMonthAfter.Enabled = true;
                } else {
                    // ----------
                    // 前月ボタン
                    // ----------
                    // 最小年月ではない
                    btnMonthBefore.Enabled = !(cboYYYY.SelectedIndex == cboYYYY.Items.Count - 1 && cboMM.SelectedIndex == 0);

                    // ----------
                    // 翌月ボタン
                    // ----------
                    // 最大年月ではない
                    btnMonthAfter.Enabled = !(cboYYYY.SelectedIndex == 0 && cboMM.SelectedIndex == cboMM.Items.Count - 1);
                }

                // 選択活性項目を戻す
                this.ActiveControl = ctlActive;
            } catch (Exception ex) {
                string strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
            
        }

        /// <summary>
        /// オーバライド関数：Disposeメソッド
        /// </summary>
        /// <param name="disposing">出力パラメータ</param>
        /// <remarks>
        /// <para>create: 2019/06/22</para>
        /// <para>update: </para>
        /// </remarks>
        protected override void Dispose(bool disposing) {
            // components holds the three tooltips created in InitializeComponent, so they are
            // disposed together with the form.
            if (disposing && components != null) {
                components.Dispose();
            }
            // The base call then disposes the form itself and its child controls.
            base.Dispose(disposing);
        }
        #endregion

        #region フォーム作成関数
        
        /// <summary>
        /// カレンダーの曜日[lblWeekSat=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekSat;
        /// <summary>
        /// カレンダーの曜日[lblWeekFri=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekFri;
        /// <summary>
        /// カレンダーの曜日[lblWeekThu=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekThu;
        /// <summary>
        /// カレンダーの曜日[lblWeekWed=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekWed;
        /// <summary>
        /// カレンダーの曜日[lblWeekTue=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekTue;
        /// <summary>
        /// カレンダーの曜日[lblWeekMon=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekMon;
        /// <summary>
        /// カレンダーの曜日[lblWeekSun=Label]
        /// </summary>
        private System.Windows.Forms.Label lblWeekSun;
        /// <summary>
        /// カレンダーの日付[btn11=Button]
        /// </summary>
        private System.Windows.Forms.Button btn11;
        /// <summary>
        /// カレンダーの日付[btn21=Button]
        /// </summary>
        private System.Windows.Forms.Button btn21;
        /// <summary>
        /// カレンダーの日付[btn71=Button]
        /// </summary>
        private System.Windows.Forms.Button btn71;
        /// <summary>
        /// カレンダーの日付[btn61=Button]
        /// </summary>
        private System.Windows.Forms.Button btn61;
        /// <summary>
        /// カレンダーの日付[btn51=Button]
        /// </summary>
        private System.Windows.Forms.Button btn51;
        /// <summary>
        /// カレンダーの日付[btn41=Button]
        /// </summary>
        private System.Windows.Forms.Button btn41;
        /// <summary>
        /// カレンダーの日付[btn31=Button]
        /// </summary>
        private System.Windows.Forms.Button btn31;
        /// <summary>
        /// カレンダーの日付[btn32=Button]
        /// </summary>
        private System.Windows.Forms.Button btn32;
        /// <summary>
        /// カレンダーの日付[btn42=Button]
        /// </summary>
        private System.Windows.Forms.Button btn42;
        /// <summary>
        /// カレンダーの日付[btn52=Button]
        /// </summary>
        private System.Windows.Forms.Button btn52;
        /// <summary>
        /// カレンダーの日付[btn62=Button]
        /// </summary>
        private System.Windows.Forms.Button btn62;
        /// <summary>
        /// カレンダーの日付[btn72=Button]
        /// </summary>
        private System.Windows.Forms.Button btn72;
        /// <summary>
        /// カレンダーの日付[btn12=Button]
        /// </summary>
        private System.Windows.Forms.Button btn12;
        /// <summary>
        /// カレンダーの日付[btn22=Button]
        /// </summary>
        private System.Windows.Forms.Button btn22;
        /// <summary>
        /// カレンダーの日付[btn33=Button]
        /// </summary>
        private System.Windows.Forms.Button btn33;
        /// <summary>
        /// カレンダーの日付[btn43=Button]
        /// </summary>
        private System.Windows.Forms.Button btn43;
        /// <summary>
        /// カレンダーの日付[btn53=Button]
        /// </summary>
        private System.Windows.Forms.Button btn53;
        /// <summary>
        /// カレンダーの日付[btn63=Button]
        /// </summary>
        private System.Windows.Forms.Button btn63;
        /// <summary>
        /// カレンダーの日付[btn73=Button]
        /// </summary>
        private System.Windows.Forms.Button btn73;
        /// <summary>
        /// カレンダーの日付[btn13=Button]
        /// </summary>
        private System.Windows.Forms.Button btn13;
        /// <summary>
        /// カレンダーの日付[btn23=Button]
        /// </summary>
        private System.Windows.Forms.Button btn23;
        /// <summary>
        /// カレンダーの日付[btn34=Button]
        /// </summary>
        private System.Windows.Forms.Button btn34;
        /// <summary>
        /// カレンダーの日付[btn44=Button]
        /// </summary>
        private System.Windows.Forms.Button btn44;
        /// <summary>
        /// カレンダーの日付[btn54=Button]
        /// </summary>
        private System.Windows.Forms.Button btn54;
        /// <summary>
        /// カレンダーの日付[btn64=Button]
        /// </summary>
        private System.Windows.Forms.Button btn64;
        /// <summary>
        /// カレンダーの日付[btn74=Button]
        /// </summary>
        private System.Windows.Forms.Button btn74;
        /// <summary>
        /// カレンダーの日付[btn14=Button]
        /// </summary>
        private System.Windows.Forms.Button btn14;
        /// <summary>
        /// カレンダーの日付[btn24=Button]
        /// </summary>
        private System.Windows.Forms.Button btn24;
        /// <summary>
        /// カレンダーの日付[btn35=Button]
        /// </summary>
        private System.Windows.Forms.Button btn35;
        /// <summary>
        /// カレンダーの日付[btn45=Button]
        /// </summary>
        private System.Windows.Forms.Button btn45;
        /// <summary>
        /// カレンダーの日付[btn55=Button]
        /// </summary>
        private System.Windows.Forms.Button btn55;
        /// <summary>
        /// カレンダーの日付[btn65=Button]
        /// </summary>
        private System.Windows.Forms.Button btn65;
        /// <summary>
        /// カレンダーの日付[btn75=Button]
        /// </summary>
        private System.Windows.Forms.Button btn75;
        /// <summary>
        /// カレンダーの日付[btn15=Button]
        /// </summary>
        private System.Windows.Forms.Button btn15;
        /// <summary>
        /// カレンダーの日付[btn25=Button]
        /// </summary>
        private System.Windows.Forms.Button btn25;
        /// <summary>
        /// カレンダーの日付[btn36=Button]
        /// </summary>
        private System.Windows.Forms.Button btn36;
        /// <summary>
        /// カレンダーの日付[btn46=Button]
        /// </summary>
        private System.Windows.Forms.Button btn46;
        /// <summary>
        /// カレンダーの日付[btn56=Button]
        /// </summary>
        private System.Windows.Forms.Button btn56;
        /// <summary>
        /// カレンダーの日付[btn66=Button]
        /// </summary>
        private System.Windows.Forms.Button btn66;
        /// <summary>
        /// カレンダーの日付[btn76=Button]
        /// </summary>
        private System.Windows.Forms.Button btn76;
        /// <summary>
        /// カレンダーの日付[btn16=Button]
        /// </summary>
        private System.Windows.Forms.Button btn16;
        /// <summary>
        /// カレンダーの日付[btn26=Button]
        /// </summary>
        private System.Windows.Forms.Button btn26;
        /// <summary>
        /// カレンダーの閉じる[btnClose=Button]
        /// </summary>
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// カレンダーの当月[btnMonthToday=Button]
        /// </summary>
        private System.Windows.Forms.Button btnMonthToday;
        /// <summary>
        /// カレンダーの選択月[btnMonthSelect=Button]
        /// </summary>
        private System.Windows.Forms.Button btnMonthSelect;
        /// <summary>
        /// カレンダーの前月[btnMonthBefore=Button]
        /// </summary>
        private System.Windows.Forms.Button btnMonthBefore;
        /// <summary>
        /// カレンダーの翌月[btnMonthAfter=Button]
        /// </summary>
        private System.Windows.Forms.Button btnMonthAfter;
        /// <summary>
        /// カレンダーのメッセージ[lblMessage=Label]
        /// </summary>
        private System.Windows.Forms.Label lblMessage;
        /// <summary>
        /// カレンダーの年付[cboYYYY=ComboBox]
        /// </summary>
        private System.Windows.Forms.ComboBox cboYYYY;
        /// <summary>
        /// カレンダーの月付[cboMM=ComboBox]
        /// </summary>
        private System.Windows.Forms.ComboBox cboMM;
        /// <summary>
        /// カレンダーの当日ツールチップ[toolTipNow=ToolTip]
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipNow;
        /// <summary>
        /// カレンダーの選択日ツールチップ[toolTipSelect=ToolTip]
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipSelect;
        /// <summary>
        /// カレンダーの当日・選択日ツールチップ[toolTipBoth=ToolTip]
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipBoth;
        /// <summary>
        /// カレンダーの平日凡例[lblUsualDay=Label]
        /// </summary>
        private System.Windows.Forms.Label lblUsualDay;
        /// <summary>
        /// コンポーネント[components=IContainer]
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// メソッド：フォーム初期化[InitializeComponent]
        /// </summary>
        /// <remarks>
        /// <para>create: 20190610</para>
        /// <para>update: 20190611</para>
        /// </remarks>
        private void InitializeComponent() {
            
            this.components = new System.ComponentModel.Container();
            this.lblWeekSat = new System.Windows.Forms.Label();
            this.lblWeekFri = new System.Windows.Forms.Label();
            this.lblWeekThu = new System.Windows.Forms.Label();
            this.lblWeekWed = new System.Windows.Forms.Label();
            this.lblWeekTue = new System.Windows.Forms.Label();
            this.lblWeekMon = new System.Windows.Forms.Label();
            this.lblWeekSun = new System.Windows.Forms.Label();
            this.btn11 = new System.Windows.Forms.Button();
            this.btn21 = new System.Windows.Forms.Button();
            this.btn71 = new System.Windows.Forms.Button();
            this.btn61 = new System.Windows.Forms.Button();
            this.btn51 = new System.Windows.Forms.Button();
            this.btn41 = new System.Windows.Forms.Button();
            this.btn31 = new System.Windows.Forms.Button();
            this.btn32 = new System.Windows.Forms.Button();
            this.btn42 = new System.Windows.Forms.Button();
            this.btn52 = new System.Windows.Forms.Button();
            this.btn62 = new System.Windows.Forms.Button();
            this.btn72 = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.btn22 = new System.Windows.Forms.Button();
            this.btn33 = new System.Windows.Forms.Button();
            this.btn43 = new System.Windows.Forms.Button();
            this.btn53 = new System.Windows.Forms.Button();
            this.btn63 = new System.Windows.Forms.Button();
            this.btn73 = new System.Windows.Forms.Button();
            this.btn13 = new System.Windows.Forms.Button();
            this.btn23 = new System.Windows.Forms.Button();
            this.btn34 = new System.Windows.Forms.Button();
            this.btn44 = new System.Windows.Forms.Button();
            this.btn54 = new System.Windows.Forms.Button();
            this.btn64 = new System.Windows.Forms.Button();
            this.btn74 = new System.Windows.Forms.Button();
            this.btn14 = new System.Windows.Forms.Button();
            this.btn24 = new System.Windows.Forms.Button();
            this.btn35 = new System.Windows.Forms.Button();
            this.btn45 = new System.Windows.Forms.Button();
            this.btn55 = new System.Windows.Forms.Button();
            this.btn65 = new System.Windows.Forms.Button();
            this.btn75 = new System.Windows.Forms.Button();
            this.btn15 = new System.Windows.Forms.Button();
            this.btn25 = new System.Windows.Forms.Button();
            this.btn36 = new System.Windows.Forms.Button();
            this.btn46 = new System.Windows.Forms.Button();
            this.btn56 = new System.Windows.Forms.Button();
            this.btn66 = new System.Windows.Forms.Button();
            this.btn76 = new System.Windows.Forms.Button();
            this.btn16 = new System.Windows.Forms.Button();
            this.btn26 = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnMonthToday = new System.Windows.Forms.Button();
            this.btnMonthSelect = new System.Windows.Forms.Button();
            this.btnMonthBefore = new System.Windows.Forms.Button();
            this.btnMonthAfter = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cboYYYY = new System.Windows.Forms.ComboBox();
            this.cboMM = new System.Windows.Forms.ComboBox();
            this.toolTipNow = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSelect = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipBoth = new System.Windows.Forms.ToolTip(this.components);
            this.lblUsualDay = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblWeekSat
            // 
            this.lblWeekSat.BackColor = System.Drawing.Color.LightBlue;
            this.lblWeekSat.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekSat.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekSat.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(45)))), ((int)(((byte)(124)))));
            this.lblWeekSat.Location = new System.Drawing.Point(216, 21);
            this.lblWeekSat.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekSat.Name = "lblWeekSat";
            this.lblWeekSat.Size = new System.Drawing.Size(36, 30);
            this.lblWeekSat.TabIndex = 16;
            this.lblWeekSat.Text = "土";
            this.lblWeekSat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWeekFri
            // 
            this.lblWeekFri.BackColor = System.Drawing.SystemColors.Control;
            this.lblWeekFri.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekFri.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekFri.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblWeekFri.Location = new System.Drawing.Point(180, 21);
            this.lblWeekFri.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekFri.Name = "lblWeekFri";
            this.lblWeekFri.Size = new System.Drawing.Size(36, 30);
            this.lblWeekFri.TabIndex = 15;
            this.lblWeekFri.Text = "金";
            this.lblWeekFri.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWeekThu
            // 
            this.lblWeekThu.BackColor = System.Drawing.SystemColors.Control;
            this.lblWeekThu.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekThu.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekThu.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblWeekThu.Location = new System.Drawing.Point(144, 21);
            this.lblWeekThu.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekThu.Name = "lblWeekThu";
            this.lblWeekThu.Size = new System.Drawing.Size(36, 30);
            this.lblWeekThu.TabIndex = 14;
            this.lblWeekThu.Text = "木";
            this.lblWeekThu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWeekWed
            // 
            this.lblWeekWed.BackColor = System.Drawing.SystemColors.Control;
            this.lblWeekWed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekWed.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekWed.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblWeekWed.Location = new System.Drawing.Point(108, 21);
            this.lblWeekWed.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekWed.Name = "lblWeekWed";
            this.lblWeekWed.Size = new System.Drawing.Size(36, 30);
            this.lblWeekWed.TabIndex = 13;
            this.lblWeekWed.Text = "水";
            this.lblWeekWed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWeekTue
            // 
            this.lblWeekTue.BackColor = System.Drawing.SystemColors.Control;
            this.lblWeekTue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekTue.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekTue.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblWeekTue.Location = new System.Drawing.Point(72, 21);
            this.lblWeekTue.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekTue.Name = "lblWeekTue";
            this.lblWeekTue.Size = new System.Drawing.Size(36, 30);
            this.lblWeekTue.TabIndex = 12;
            this.lblWeekTue.Text = "火";
            this.lblWeekTue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWeekMon
            // 
            this.lblWeekMon.BackColor = System.Drawing.SystemColors.Control;
            this.lblWeekMon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekMon.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekMon.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblWeekMon.Location = new System.Drawing.Point(36, 21);
            this.lblWeekMon.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekMon.Name = "lblWeekMon";
            this.lblWeekMon.Size = new System.Drawing.Size(36, 30);
            this.lblWeekMon.TabIndex = 11;
            this.lblWeekMon.Text = "月";
            this.lblWeekMon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWeekSun
            // 
            this.lblWeekSun.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(189)))));
            this.lblWeekSun.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWeekSun.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWeekSun.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(12)))), ((int)(((byte)(0)))));
            this.lblWeekSun.Location = new System.Drawing.Point(0, 21);
            this.lblWeekSun.Margin = new System.Windows.Forms.Padding(0);
            this.lblWeekSun.Name = "lblWeekSun";
            this.lblWeekSun.Size = new System.Drawing.Size(36, 30);
            this.lblWeekSun.TabIndex = 10;
            this.lblWeekSun.Text = "日";
            this.lblWeekSun.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn11
            // 
            this.btn11.BackColor = System.Drawing.SystemColors.Control;
            this.btn11.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn11.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn11.Location = new System.Drawing.Point(0, 51);
            this.btn11.Margin = new System.Windows.Forms.Padding(0);
            this.btn11.Name = "btn11";
            this.btn11.Size = new System.Drawing.Size(36, 30);
            this.btn11.TabIndex = 100;
            this.btn11.Text = "00";
            this.btn11.UseVisualStyleBackColor = false;
            // 
            // btn21
            // 
            this.btn21.BackColor = System.Drawing.SystemColors.Control;
            this.btn21.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn21.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn21.Location = new System.Drawing.Point(36, 51);
            this.btn21.Margin = new System.Windows.Forms.Padding(0);
            this.btn21.Name = "btn21";
            this.btn21.Size = new System.Drawing.Size(36, 30);
            this.btn21.TabIndex = 101;
            this.btn21.Text = "00";
            this.btn21.UseVisualStyleBackColor = false;
            // 
            // btn71
            // 
            this.btn71.BackColor = System.Drawing.SystemColors.Control;
            this.btn71.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn71.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn71.Location = new System.Drawing.Point(216, 51);
            this.btn71.Margin = new System.Windows.Forms.Padding(0);
            this.btn71.Name = "btn71";
            this.btn71.Size = new System.Drawing.Size(36, 30);
            this.btn71.TabIndex = 106;
            this.btn71.Text = "00";
            this.btn71.UseVisualStyleBackColor = false;
            // 
            // btn61
            // 
            this.btn61.BackColor = System.Drawing.SystemColors.Control;
            this.btn61.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn61.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn61.Location = new System.Drawing.Point(180, 51);
            this.btn61.Margin = new System.Windows.Forms.Padding(0);
            this.btn61.Name = "btn61";
            this.btn61.Size = new System.Drawing.Size(36, 30);
            this.btn61.TabIndex = 105;
            this.btn61.Text = "00";
            this.btn61.UseVisualStyleBackColor = false;
            // 
            // btn51
            // 
            this.btn51.BackColor = System.Drawing.SystemColors.Control;
            this.btn51.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn51.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn51.Location = new System.Drawing.Point(144, 51);
            this.btn51.Margin = new System.Windows.Forms.Padding(0);
            this.btn51.Name = "btn51";
            this.btn51.Size = new System.Drawing.Size(36, 30);
            this.btn51.TabIndex = 104;
            this.btn51.Text = "00";
            this.btn51.UseVisualStyleBackColor = false;
            // 
            // btn41
            // 
            this.btn41.BackColor = System.Drawing.SystemColors.Control;
            this.btn41.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn41.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn41.Location = new System.Drawing.Point(108, 51);
            this.btn41.Margin = new System.Windows.Forms.Padding(0);
            this.btn41.Name = "btn41";
            this.btn41.Size = new System.Drawing.Size(36, 30);
            this.btn41.TabIndex = 103;
            this.btn41.Text = "00";
            this.btn41.UseVisualStyleBackColor = false;
            // 
            // btn31
            // 
            this.btn31.BackColor = System.Drawing.SystemColors.Control;
            this.btn31.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn31.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn31.Location = new System.Drawing.Point(72, 51);
            this.btn31.Margin = new System.Windows.Forms.Padding(0);
            this.btn31.Name = "btn31";
            this.btn31.Size = new System.Drawing.Size(36, 30);
            this.btn31.TabIndex = 102;
            this.btn31.Text = "00";
            this.btn31.UseVisualStyleBackColor = false;
            // 
            // btn32
            // 
            this.btn32.BackColor = System.Drawing.SystemColors.Control;
            this.btn32.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn32.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn32.Location = new System.Drawing.Point(72, 81);
            this.btn32.Margin = new System.Windows.Forms.Padding(0);
            this.btn32.Name = "btn32";
            this.btn32.Size = new System.Drawing.Size(36, 30);
            this.btn32.TabIndex = 202;
            this.btn32.Text = "00";
            this.btn32.UseVisualStyleBackColor = false;
            // 
            // btn42
            // 
            this.btn42.BackColor = System.Drawing.SystemColors.Control;
            this.btn42.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn42.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn42.Location = new System.Drawing.Point(108, 81);
            this.btn42.Margin = new System.Windows.Forms.Padding(0);
            this.btn42.Name = "btn42";
            this.btn42.Size = new System.Drawing.Size(36, 30);
            this.btn42.TabIndex = 203;
            this.btn42.Text = "00";
            this.btn42.UseVisualStyleBackColor = false;
            // 
            // btn52
            // 
            this.btn52.BackColor = System.Drawing.SystemColors.Control;
            this.btn52.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn52.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn52.Location = new System.Drawing.Point(144, 81);
            this.btn52.Margin = new System.Windows.Forms.Padding(0);
            this.btn52.Name = "btn52";
            this.btn52.Size = new System.Drawing.Size(36, 30);
            this.btn52.TabIndex = 204;
            this.btn52.Text = "00";
            this.btn52.UseVisualStyleBackColor = false;
            // 
            // btn62
            // 
            this.btn62.BackColor = System.Drawing.SystemColors.Control;
            this.btn62.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn62.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn62.Location = new System.Drawing.Point(180, 81);
            this.btn62.Margin = new System.Windows.Forms.Padding(0);
            this.btn62.Name = "btn62";
            this.btn62.Size = new System.Drawing.Size(36, 30);
            this.btn62.TabIndex = 205;
            this.btn62.Text = "00";
            this.btn62.UseVisualStyleBackColor = false;
            // 
            // btn72
            // 
            this.btn72.BackColor = System.Drawing.SystemColors.Control;
            this.btn72.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn72.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn72.Location = new System.Drawing.Point(216, 81);
            this.btn72.Margin = new System.Windows.Forms.Padding(0);
            this.btn72.Name = "btn72";
            this.btn72.Size = new System.Drawing.Size(36, 30);
            this.btn72.TabIndex = 206;
            this.btn72.Text = "00";
            this.btn72.UseVisualStyleBackColor = false;
            // 
            // btn12
            // 
            this.btn12.BackColor = System.Drawing.SystemColors.Control;
            this.btn12.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn12.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn12.Location = new System.Drawing.Point(0, 81);
            this.btn12.Margin = new System.Windows.Forms.Padding(0);
            this.btn12.Name = "btn12";
            this.btn12.Size = new System.Drawing.Size(36, 30);
            this.btn12.TabIndex = 200;
            this.btn12.Text = "00";
            this.btn12.UseVisualStyleBackColor = false;
            // 
            // btn22
            // 
            this.btn22.BackColor = System.Drawing.SystemColors.Control;
            this.btn22.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn22.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn22.Location = new System.Drawing.Point(36, 81);
            this.btn22.Margin = new System.Windows.Forms.Padding(0);
            this.btn22.Name = "btn22";
            this.btn22.Size = new System.Drawing.Size(36, 30);
            this.btn22.TabIndex = 201;
            this.btn22.Text = "00";
            this.btn22.UseVisualStyleBackColor = false;
            // 
            // btn33
            // 
            this.btn33.BackColor = System.Drawing.SystemColors.Control;
            this.btn33.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn33.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn33.Location = new System.Drawing.Point(72, 111);
            this.btn33.Margin = new System.Windows.Forms.Padding(0);
            this.btn33.Name = "btn33";
            this.btn33.Size = new System.Drawing.Size(36, 30);
            this.btn33.TabIndex = 302;
            this.btn33.Text = "00";
            this.btn33.UseVisualStyleBackColor = false;
            // 
            // btn43
            // 
            this.btn43.BackColor = System.Drawing.SystemColors.Control;
            this.btn43.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn43.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn43.Location = new System.Drawing.Point(108, 111);
            this.btn43.Margin = new System.Windows.Forms.Padding(0);
            this.btn43.Name = "btn43";
            this.btn43.Size = new System.Drawing.Size(36, 30);
            this.btn43.TabIndex = 303;
            this.btn43.Text = "00";
            this.btn43.UseVisualStyleBackColor = false;
            // 
            // btn53
            // 
            this.btn53.BackColor = System.Drawing.SystemColors.Control;
            this.btn53.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn53.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn53.Location = new System.Drawing.Point(144, 111);
            this.btn53.Margin = new System.Windows.Forms.Padding(0);
            this.btn53.Name = "btn53";
            this.btn53.Size = new System.Drawing.Size(36, 30);
            this.btn53.TabIndex = 304;
            this.btn53.Text = "00";
            this.btn53.UseVisualStyleBackColor = false;
            // 
            // btn63
            // 
            this.btn63.BackColor = System.Drawing.SystemColors.Control;
            this.btn63.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn63.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn63.Location = new System.Drawing.Point(180, 111);
            this.btn63.Margin = new System.Windows.Forms.Padding(0);
            this.btn63.Name = "btn63";
            this.btn63.Size = new System.Drawing.Size(36, 30);
            this.btn63.TabIndex = 305;
            this.btn63.Text = "00";
            this.btn63.UseVisualStyleBackColor = false;
            // 
            // btn73
            // 
            this.btn73.BackColor = System.Drawing.SystemColors.Control;
            this.btn73.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn73.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn73.Location = new System.Drawing.Point(216, 111);
            this.btn73.Margin = new System.Windows.Forms.Padding(0);
            this.btn73.Name = "btn73";
            this.btn73.Size = new System.Drawing.Size(36, 30);
            this.btn73.TabIndex = 306;
            this.btn73.Text = "00";
            this.btn73.UseVisualStyleBackColor = false;
            // 
            // btn13
            // 
            this.btn13.BackColor = System.Drawing.SystemColors.Control;
            this.btn13.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn13.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn13.Location = new System.Drawing.Point(0, 111);
            this.btn13.Margin = new System.Windows.Forms.Padding(0);
            this.btn13.Name = "btn13";
            this.btn13.Size = new System.Drawing.Size(36, 30);
            this.btn13.TabIndex = 300;
            this.btn13.Text = "00";
            this.btn13.UseVisualStyleBackColor = false;
            // 
            // btn23
            // 
            this.btn23.BackColor = System.Drawing.SystemColors.Control;
            this.btn23.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn23.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn23.Location = new System.Drawing.Point(36, 111);
            this.btn23.Margin = new System.Windows.Forms.Padding(0);
            this.btn23.Name = "btn23";
            this.btn23.Size = new System.Drawing.Size(36, 30);
            this.btn23.TabIndex = 301;
            this.btn23.Text = "00";
            this.btn23.UseVisualStyleBackColor = false;
            // 
            // btn34
            // 
            this.btn34.BackColor = System.Drawing.SystemColors.Control;
            this.btn34.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn34.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn34.Location = new System.Drawing.Point(72, 141);
            this.btn34.Margin = new System.Windows.Forms.Padding(0);
            this.btn34.Name = "btn34";
            this.btn34.Size = new System.Drawing.Size(36, 30);
            this.btn34.TabIndex = 402;
            this.btn34.Text = "00";
            this.btn34.UseVisualStyleBackColor = false;
            // 
            // btn44
            // 
            this.btn44.BackColor = System.Drawing.SystemColors.Control;
            this.btn44.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn44.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn44.Location = new System.Drawing.Point(108, 141);
            this.btn44.Margin = new System.Windows.Forms.Padding(0);
            this.btn44.Name = "btn44";
            this.btn44.Size = new System.Drawing.Size(36, 30);
            this.btn44.TabIndex = 403;
            this.btn44.Text = "00";
            this.btn44.UseVisualStyleBackColor = false;
            // 
            // btn54
            // 
            this.btn54.BackColor = System.Drawing.SystemColors.Control;
            this.btn54.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn54.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn54.Location = new System.Drawing.Point(144, 141);
            this.btn54.Margin = new System.Windows.Forms.Padding(0);
            this.btn54.Name = "btn54";
            this.btn54.Size = new System.Drawing.Size(36, 30);
            this.btn54.TabIndex = 404;
            this.btn54.Text = "00";
            this.btn54.UseVisualStyleBackColor = false;
            // 
            // btn64
            // 
            this.btn64.BackColor = System.Drawing.SystemColors.Control;
            this.btn64.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn64.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn64.Location = new System.Drawing.Point(180, 141);
            this.btn64.Margin = new System.Windows.Forms.Padding(0);
            this.btn64.Name = "btn64";
            this.btn64.Size = new System.Drawing.Size(36, 30);
            this.btn64.TabIndex = 405;
            this.btn64.Text = "00";
            this.btn64.UseVisualStyleBackColor = false;
            // 
            // btn74
            // 
            this.btn74.BackColor = System.Drawing.SystemColors.Control;
            this.btn74.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn74.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn74.Location = new System.Drawing.Point(216, 141);
            this.btn74.Margin = new System.Windows.Forms.Padding(0);
            this.btn74.Name = "btn74";
            this.btn74.Size = new System.Drawing.Size(36, 30);
            this.btn74.TabIndex = 406;
            this.btn74.Text = "00";
            this.btn74.UseVisualStyleBackColor = false;
            // 
            // btn14
            // 
            this.btn14.BackColor = System.Drawing.SystemColors.Control;
            this.btn14.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn14.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn14.Location = new System.Drawing.Point(0, 141);
            this.btn14.Margin = new System.Windows.Forms.Padding(0);
            this.btn14.Name = "btn14";
            this.btn14.Size = new System.Drawing.Size(36, 30);
            this.btn14.TabIndex = 400;
            this.btn14.Text = "00";
            this.btn14.UseVisualStyleBackColor = false;
            // 
            // btn24
            // 
            this.btn24.BackColor = System.Drawing.SystemColors.Control;
            this.btn24.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn24.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn24.Location = new System.Drawing.Point(36, 141);
            this.btn24.Margin = new System.Windows.Forms.Padding(0);
            this.btn24.Name = "btn24";
            this.btn24.Size = new System.Drawing.Size(36, 30);
            this.btn24.TabIndex = 401;
            this.btn24.Text = "00";
            this.btn24.UseVisualStyleBackColor = false;
            // 
            // btn35
            // 
            this.btn35.BackColor = System.Drawing.SystemColors.Control;
            this.btn35.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn35.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn35.Location = new System.Drawing.Point(72, 171);
            this.btn35.Margin = new System.Windows.Forms.Padding(0);
            this.btn35.Name = "btn35";
            this.btn35.Size = new System.Drawing.Size(36, 30);
            this.btn35.TabIndex = 502;
            this.btn35.Text = "00";
            this.btn35.UseVisualStyleBackColor = false;
            // 
            // btn45
            // 
            this.btn45.BackColor = System.Drawing.SystemColors.Control;
            this.btn45.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn45.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn45.Location = new System.Drawing.Point(108, 171);
            this.btn45.Margin = new System.Windows.Forms.Padding(0);
            this.btn45.Name = "btn45";
            this.btn45.Size = new System.Drawing.Size(36, 30);
            this.btn45.TabIndex = 503;
            this.btn45.Text = "00";
            this.btn45.UseVisualStyleBackColor = false;
            // 
            // btn55
            // 
            this.btn55.BackColor = System.Drawing.SystemColors.Control;
            this.btn55.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn55.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn55.Location = new System.Drawing.Point(144, 171);
            this.btn55.Margin = new System.Windows.Forms.Padding(0);
            this.btn55.Name = "btn55";
            this.btn55.Size = new System.Drawing.Size(36, 30);
            this.btn55.TabIndex = 504;
            this.btn55.Text = "00";
            this.btn55.UseVisualStyleBackColor = false;
            // 
            // btn65
            // 
            this.btn65.BackColor = System.Drawing.SystemColors.Control;
            this.btn65.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn65.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn65.Location = new System.Drawing.Point(180, 171);
            this.btn65.Margin = new System.Windows.Forms.Padding(0);
            this.btn65.Name = "btn65";
            this.btn65.Size = new System.Drawing.Size(36, 30);
            this.btn65.TabIndex = 505;
            this.btn65.Text = "00";
            this.btn65.UseVisualStyleBackColor = false;
            // 
            // btn75
            // 
            this.btn75.BackColor = System.Drawing.SystemColors.Control;
            this.btn75.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn75.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn75.Location = new System.Drawing.Point(216, 171);
            this.btn75.Margin = new System.Windows.Forms.Padding(0);
            this.btn75.Name = "btn75";
            this.btn75.Size = new System.Drawing.Size(36, 30);
            this.btn75.TabIndex = 506;
            this.btn75.Text = "00";
            this.btn75.UseVisualStyleBackColor = false;
            // 
            // btn15
            // 
            this.btn15.BackColor = System.Drawing.SystemColors.Control;
            this.btn15.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn15.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn15.Location = new System.Drawing.Point(0, 171);
            this.btn15.Margin = new System.Windows.Forms.Padding(0);
            this.btn15.Name = "btn15";
            this.btn15.Size = new System.Drawing.Size(36, 30);
            this.btn15.TabIndex = 500;
            this.btn15.Text = "00";
            this.btn15.UseVisualStyleBackColor = false;
            // 
            // btn25
            // 
            this.btn25.BackColor = System.Drawing.SystemColors.Control;
            this.btn25.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn25.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn25.Location = new System.Drawing.Point(36, 171);
            this.btn25.Margin = new System.Windows.Forms.Padding(0);
            this.btn25.Name = "btn25";
            this.btn25.Size = new System.Drawing.Size(36, 30);
            this.btn25.TabIndex = 501;
            this.btn25.Text = "00";
            this.btn25.UseVisualStyleBackColor = false;
            // 
            // btn36
            // 
            this.btn36.BackColor = System.Drawing.SystemColors.Control;
            this.btn36.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn36.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn36.Location = new System.Drawing.Point(72, 201);
            this.btn36.Margin = new System.Windows.Forms.Padding(0);
            this.btn36.Name = "btn36";
            this.btn36.Size = new System.Drawing.Size(36, 30);
            this.btn36.TabIndex = 602;
            this.btn36.Text = "00";
            this.btn36.UseVisualStyleBackColor = false;
            // 
            // btn46
            // 
            this.btn46.BackColor = System.Drawing.SystemColors.Control;
            this.btn46.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn46.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn46.Location = new System.Drawing.Point(108, 201);
            this.btn46.Margin = new System.Windows.Forms.Padding(0);
            this.btn46.Name = "btn46";
            this.btn46.Size = new System.Drawing.Size(36, 30);
            this.btn46.TabIndex = 603;
            this.btn46.Text = "00";
            this.btn46.UseVisualStyleBackColor = false;
            // 
            // btn56
            // 
            this.btn56.BackColor = System.Drawing.SystemColors.Control;
            this.btn56.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn56.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn56.Location = new System.Drawing.Point(144, 201);
            this.btn56.Margin = new System.Windows.Forms.Padding(0);
            this.btn56.Name = "btn56";
            this.btn56.Size = new System.Drawing.Size(36, 30);
            this.btn56.TabIndex = 604;
            this.btn56.Text = "00";
            this.btn56.UseVisualStyleBackColor = false;
            // 
            // btn66
            // 
            this.btn66.BackColor = System.Drawing.SystemColors.Control;
            this.btn66.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn66.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn66.Location = new System.Drawing.Point(180, 201);
            this.btn66.Margin = new System.Windows.Forms.Padding(0);
            this.btn66.Name = "btn66";
            this.btn66.Size = new System.Drawing.Size(36, 30);
            this.btn66.TabIndex = 605;
            this.btn66.Text = "00";
            this.btn66.UseVisualStyleBackColor = false;
            // 
            // btn76
            // 
            this.btn76.BackColor = System.Drawing.SystemColors.Control;
            this.btn76.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn76.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn76.Location = new System.Drawing.Point(216, 201);
            this.btn76.Margin = new System.Windows.Forms.Padding(0);
            this.btn76.Name = "btn76";
            this.btn76.Size = new System.Drawing.Size(36, 30);
            this.btn76.TabIndex = 606;
            this.btn76.Text = "00";
            this.btn76.UseVisualStyleBackColor = false;
            // 
            // btn16
            // 
            this.btn16.BackColor = System.Drawing.SystemColors.Control;
            this.btn16.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn16.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn16.Location = new System.Drawing.Point(0, 201);
            this.btn16.Margin = new System.Windows.Forms.Padding(0);
            this.btn16.Name = "btn16";
            this.btn16.Size = new System.Drawing.Size(36, 30);
            this.btn16.TabIndex = 600;
            this.btn16.Text = "00";
            this.btn16.UseVisualStyleBackColor = false;
            // 
            // btn26
            // 
            this.btn26.BackColor = System.Drawing.SystemColors.Control;
            this.btn26.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn26.ForeColor = System.Drawing.Color.DarkBlue;
            this.btn26.Location = new System.Drawing.Point(36, 201);
            this.btn26.Margin = new System.Windows.Forms.Padding(0);
            this.btn26.Name = "btn26";
            this.btn26.Size = new System.Drawing.Size(36, 30);
            this.btn26.TabIndex = 601;
            this.btn26.Text = "00";
            this.btn26.UseVisualStyleBackColor = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
            this.btnClose.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnClose.Location = new System.Drawing.Point(144, 231);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(108, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "閉じる(&C)";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnMonthToday
            // 
            this.btnMonthToday.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(119)))));
            this.btnMonthToday.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
            this.btnMonthToday.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnMonthToday.Location = new System.Drawing.Point(0, 231);
            this.btnMonthToday.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthToday.Name = "btnMonthToday";
            this.btnMonthToday.Size = new System.Drawing.Size(72, 30);
            this.btnMonthToday.TabIndex = 1002;
            this.btnMonthToday.Text = "今月(&M)";
            this.btnMonthToday.UseVisualStyleBackColor = false;
            this.btnMonthToday.Click += new System.EventHandler(this.btnMonthSet_Click);
            // 
            // btnMonthSelect
            // 
            this.btnMonthSelect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(255)))), ((int)(((byte)(207)))));
            this.btnMonthSelect.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
            this.btnMonthSelect.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnMonthSelect.Location = new System.Drawing.Point(72, 231);
            this.btnMonthSelect.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthSelect.Name = "btnMonthSelect";
            this.btnMonthSelect.Size = new System.Drawing.Size(72, 30);
            this.btnMonthSelect.TabIndex = 1003;
            this.btnMonthSelect.Text = "選択月(&S)";
            this.btnMonthSelect.UseVisualStyleBackColor = false;
            this.btnMonthSelect.Click += new System.EventHandler(this.btnMonthSet_Click);
            // 
            // btnMonthBefore
            // 
            this.btnMonthBefore.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMonthBefore.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnMonthBefore.Location = new System.Drawing.Point(0, 0);
            this.btnMonthBefore.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthBefore.Name = "btnMonthBefore";
            this.btnMonthBefore.Size = new System.Drawing.Size(36, 21);
            this.btnMonthBefore.TabIndex = 1;
            this.btnMonthBefore.Text = "←";
            this.btnMonthBefore.UseVisualStyleBackColor = true;
            this.btnMonthBefore.Click += new System.EventHandler(this.btnMonthBefore_Click);
            // 
            // btnMonthAfter
            // 
            this.btnMonthAfter.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMonthAfter.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnMonthAfter.Location = new System.Drawing.Point(216, 0);
            this.btnMonthAfter.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthAfter.Name = "btnMonthAfter";
            this.btnMonthAfter.Size = new System.Drawing.Size(36, 21);
            this.btnMonthAfter.TabIndex = 4;
            this.btnMonthAfter.Text = "→";
            this.btnMonthAfter.UseVisualStyleBackColor = true;
            this.btnMonthAfter.Click += new System.EventHandler(this.btnMonthAfter_Click);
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
            this.lblMessage.Size = new System.Drawing.Size(252, 18);
            this.lblMessage.TabIndex = 2000;
            this.lblMessage.Text = "メッセージ";
            // 
            // cboYYYY
            // 
            this.cboYYYY.BackColor = System.Drawing.SystemColors.Window;
            this.cboYYYY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboYYYY.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cboYYYY.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboYYYY.FormattingEnabled = true;
            this.cboYYYY.Location = new System.Drawing.Point(36, 0);
            this.cboYYYY.Margin = new System.Windows.Forms.Padding(0);
            this.cboYYYY.Name = "cboYYYY";
            this.cboYYYY.Size = new System.Drawing.Size(126, 21);
            this.cboYYYY.TabIndex = 2;
            this.cboYYYY.SelectedIndexChanged += new System.EventHandler(this.cboYYYY_SelectedIndexChanged);
            // 
            // cboMM
            // 
            this.cboMM.BackColor = System.Drawing.SystemColors.Window;
            this.cboMM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMM.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cboMM.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboMM.FormattingEnabled = true;
            this.cboMM.Location = new System.Drawing.Point(162, 0);
            this.cboMM.Margin = new System.Windows.Forms.Padding(0);
            this.cboMM.Name = "cboMM";
            this.cboMM.Size = new System.Drawing.Size(54, 21);
            this.cboMM.TabIndex = 3;
            this.cboMM.SelectedIndexChanged += new System.EventHandler(this.cboMM_SelectedIndexChanged);
            // 
            // toolTipNow
            // 
            this.toolTipNow.AutomaticDelay = 0;
            this.toolTipNow.AutoPopDelay = 10000;
            this.toolTipNow.InitialDelay = 0;
            this.toolTipNow.ReshowDelay = 0;
            this.toolTipNow.ShowAlways = true;
            this.toolTipNow.Tag = "今日";
            // 
            // toolTipSelect
            // 
            this.toolTipSelect.AutomaticDelay = 0;
            this.toolTipSelect.AutoPopDelay = 10000;
            this.toolTipSelect.InitialDelay = 0;
            this.toolTipSelect.ReshowDelay = 0;
            this.toolTipSelect.ShowAlways = true;
            this.toolTipSelect.Tag = "選択日";
            // 
            // toolTipBoth
            // 
            this.toolTipBoth.AutomaticDelay = 0;
            this.toolTipBoth.AutoPopDelay = 10000;
            this.toolTipBoth.InitialDelay = 0;
            this.toolTipBoth.ReshowDelay = 0;
            this.toolTipBoth.ShowAlways = true;
            this.toolTipBoth.Tag = "今日 / 選択日";
            // 
            // lblUsualDay
            // 
            this.lblUsualDay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(236)))), ((int)(((byte)(189)))));
            this.lblUsualDay.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsualDay.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUsualDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUsualDay.Location = new System.Drawing.Point(216, 261);
            this.lblUsualDay.Margin = new System.Windows.Forms.Padding(0);
            this.lblUsualDay.Name = "lblUsualDay";
            this.lblUsualDay.Size = new System.Drawing.Size(36, 18);
            this.lblUsualDay.TabIndex = 2001;
            this.lblUsualDay.Text = "平日";
            this.lblUsualDay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblUsualDay.Visible = false;
            // 
            // FrmCommonCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(252, 279);
            this.Controls.Add(this.lblUsualDay);
            this.Controls.Add(this.cboMM);
            this.Controls.Add(this.cboYYYY);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnMonthAfter);
            this.Controls.Add(this.btnMonthBefore);
            this.Controls.Add(this.btnMonthSelect);
            this.Controls.Add(this.btnMonthToday);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btn36);
            this.Controls.Add(this.btn46);
            this.Controls.Add(this.btn56);
            this.Controls.Add(this.btn66);
            this.Controls.Add(this.btn76);
            this.Controls.Add(this.btn16);
            this.Controls.Add(this.btn26);
            this.Controls.Add(this.btn35);
            this.Controls.Add(this.btn45);
            this.Controls.Add(this.btn55);
            this.Controls.Add(this.btn65);
            this.Controls.Add(this.btn75);
            this.Controls.Add(this.btn15);
            this.Controls.Add(this.btn25);
            this.Controls.Add(this.btn34);
            this.Controls.Add(this.btn44);
            this.Controls.Add(this.btn54);
            this.Controls.Add(this.btn64);
            this.Controls.Add(this.btn74);
            this.Controls.Add(this.btn14);
            this.Controls.Add(this.btn24);
            this.Controls.Add(this.btn33);
            this.Controls.Add(this.btn43);
            this.Controls.Add(this.btn53);
            this.Controls.Add(this.btn63);
            this.Controls.Add(this.btn73);
            this.Controls.Add(this.btn13);
            this.Controls.Add(this.btn23);
            this.Controls.Add(this.btn32);
            this.Controls.Add(this.btn42);
            this.Controls.Add(this.btn52);
            this.Controls.Add(this.btn62);
            this.Controls.Add(this.btn72);
            this.Controls.Add(this.btn12);
            this.Controls.Add(this.btn22);
            this.Controls.Add(this.btn31);
            this.Controls.Add(this.btn41);
            this.Controls.Add(this.btn51);
            this.Controls.Add(this.btn61);
            this.Controls.Add(this.btn71);
            this.Controls.Add(this.btn11);
            this.Controls.Add(this.btn21);
            this.Controls.Add(this.lblWeekSat);
            this.Controls.Add(this.lblWeekFri);
            this.Controls.Add(this.lblWeekThu);
            this.Controls.Add(this.lblWeekWed);
            this.Controls.Add(this.lblWeekTue);
            this.Controls.Add(this.lblWeekMon);
            this.Controls.Add(this.lblWeekSun);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCommonCalendar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "カレンダー";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
