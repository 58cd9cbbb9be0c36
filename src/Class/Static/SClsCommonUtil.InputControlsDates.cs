/*
 * Gathers static helpers that each check their arguments, do one job and report failures the same
 * way: DataTable copying, clearing, enabling and reading WinForms input controls, comparing dates
 * and fixing their time of day, form capture, splitting Japanese era date strings, loose boolean
 * conversion, filename character substitution, age and leap-year calculation, a mod-10 check digit
 * and DataGridView deselection. No state is shared. ActiveFormCapture hands its chosen form to
 * FormCapture, and the DateTime overload of IsLeapYear passes its year to the int overload.
 * Argument errors thrown inside each try are caught by the same method, so callers receive a plain
 * Exception whose InnerException holds the original.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using ZenvoLin.Class.Error;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace ZenvoLin.Class.Static {
    /// <summary>
    /// 社保・厚労案件用の共通汎用メソッドクラス
    /// </summary>
    public static partial class SClsCommonUtil {

        /// <summary>
        /// ※本クラスは、static（すべてのメソッドは静的）クラスのため、インスタンスオブジェクトは生成する必要はない。
        /// ※public定義でのコンストラクタは作成しない。
        /// </summary>

        #region "データテーブル用メソッド群"

        /// <summary>
        /// データテーブルの複製
        /// </summary>
        /// <param name="paramTable">複製元DataTableオブジェクト</param>
        /// <returns>複製されたDataTableオブジェクト</returns>
        public static DataTable CloneDataTable(this DataTable paramTable) {

            // Success flag for the finally block. It turns true only just before the return, so an
            // exception anywhere in the try leaves it false and the partly built copy is handed to
            // CloseDataTable.
            bool blnFlg = false;
            DataTable clsRet = null;

            // An empty source table still succeeds: Clone copies the columns and constraints
            // without rows, the loop runs zero times, and the result is an empty table with the
            // same schema. ImportRow copies each row's values and row state, so rows marked Added,
            // Modified or Deleted keep that mark in the copy.
            try {

                // NULLの場合、エラー
                if(paramTable == null){
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 新規のDATATABLEを取得
                clsRet = paramTable.Clone();

                // 1行ずつ処理を行う
                foreach (DataRow rowData in paramTable.Rows) {

                    // 新規テーブルに行を追加
                    clsRet.ImportRow(rowData);
                }

                // 結果を返す
                blnFlg = (clsRet != null);
                // The flag is set before returning, so finally leaves the returned table alone.
                // From here the caller owns the copy.
                return clsRet;

            } catch (Exception ex) {
                // Any failure, including the null-argument exception thrown above, marks the copy
                // as failed so that finally passes the partial copy to CloseDataTable.
                blnFlg = false;

                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                // The wrapped message has these parts: the declaring type and method name, then
                // the tail of the stack trace that ends in 行 followed by spaces and digits (empty
                // when the trace has no such ending), then the exception type name and a dashed
                // separator, and finally the original message. The same block appears in every
                // method here, so an exception passing through two of these methods is wrapped
                // twice.
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                // The new Exception carries the original as InnerException, so callers cannot
                // catch ExCommonParameter or ExCommonSystem by type directly and must inspect
                // InnerException.
                throw new Exception(strErrMsg, ex);

            } finally {
                // 作成したデータテーブルを破棄
                if (blnFlg == false) {
                    // Runs only when the flag is false. On success the table has already been
                    // returned to the caller and is not closed here.
                    CloseDataTable(ref clsRet);
                }
            }

        }

        #endregion

        #region "画面項目操作メソッド群"

        /// <summary>
        /// 親コントロールにあるすべての画面項目を初期化する。
        /// テキストボックス・コンボボックス・リストボックス・チェックボックス・ピクチャーボックス・数値アップダウンに対応。
        /// </summary>
        /// <param name="paramParent">親コントロール</param>
        public static void InputControlClear(Control paramParent) {

            // Three inputs share one exception: a null parent, a null Controls collection, and a
            // parent with no direct children all throw ExCommonParameter before GetAllControls is
            // called.
            try {

                // 引数チェック
                if (paramParent == null || paramParent.Controls == null || paramParent.Controls.Count < 1) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 画面に存在するすべての画面項目の一覧を取得する。
                Control[] clsFormControls = GetAllControls(paramParent);

                // 画面項目が存在しない場合、エラー
                if (clsFormControls == null || clsFormControls.Length < 1) {
                    // Reached when GetAllControls yields nothing even though the parent has
                    // children.
                    throw new ExCommonSystem("部品が見つかりません。");
                }

                // 画面項目を最初から巡回する。
                foreach (Control objControl in clsFormControls) {

                    // Each control is tested against the type list in order, and at most one
                    // branch runs. Types not listed, such as Label, Button or RadioButton, keep
                    // their state. Subclasses are claimed by their base-type check, so a
                    // CheckedListBox goes through the ListBox branch.
                    if (objControl is TextBox) {
                        TextBox objCtl = (TextBox)objControl;
                        objCtl.Clear();
                    } else if (objControl is ComboBox) {
                        ComboBox objCtl = (ComboBox)objControl;
                        // An index of -1 means no selected item; the items themselves stay in the
                        // list.
                        objCtl.SelectedIndex = -1;
                    } else if (objControl is ListBox) {
                        ListBox objCtl = (ListBox)objControl;
                        // For a multi-select ListBox, setting SelectedIndex to -1 clears every
                        // selected item, not just one.
                        objCtl.SelectedIndex = -1;
                    } else if (objControl is CheckBox) {
                        CheckBox objCtl = (CheckBox)objControl;
                        objCtl.Checked = false;
                    } else if(objControl is PictureBox){
                        PictureBox objCtl = (PictureBox)objControl;
                        // Only the reference is dropped. The previous Image is not disposed here,
                        // so whoever created it still owns it.
                        objCtl.Image = null;
                    }else if (objControl is NumericUpDown) {
                        NumericUpDown objCtl = (NumericUpDown)objControl;
                        ClearControl(ref objCtl);
                    }
                }

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        /// <summary>
        /// 親コントロールにあるすべての画面項目を入力可抑制する。
        /// TextBox・ComboBox・ListBox・CheckBox・RadioButton・PictureBox対応
        /// </summary>
        /// <param name="paramParent">親コントロール</param>
        /// <param name="paramEnabled">入力許可フラグ</param>
        public static void InputControlEnabled(Control paramParent, bool paramEnabled = true) {

            // Uses the same preconditions and control lookup as InputControlClear. The default
            // paramEnabled of true enables every supported control and false disables them; the
            // parent's own Enabled is never touched, and unsupported types such as Button stay as
            // they were.
            try {

                // 引数チェック
                if (paramParent == null || paramParent.Controls == null || paramParent.Controls.Count < 1) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 画面に存在するすべての画面項目の一覧を取得する。
                Control[] clsFormControls = GetAllControls(paramParent);

                // 画面項目が存在しない場合、エラー
                if (clsFormControls == null || clsFormControls.Length < 1) {
                    throw new ExCommonSystem("部品が見つかりません。");
                }

                // 画面項目を最初から巡回する。
                foreach (Control objControl in clsFormControls) {

                    // RadioButton is included here although clearing skips it. Every branch sets
                    // the same Enabled property, so the order of checks only decides which branch
                    // claims a subclass.
                    if (objControl is TextBox) {
                        TextBox objCtl = (TextBox)objControl;
                        objCtl.Enabled = paramEnabled;
                    } else if (objControl is ComboBox) {
                        ComboBox objCtl = (ComboBox)objControl;
                        objCtl.Enabled = paramEnabled;
                    } else if (objControl is ListBox) {
                        ListBox objCtl = (ListBox)objControl;
                        objCtl.Enabled = paramEnabled;
                    } else if (objControl is CheckBox) {
                        CheckBox objCtl = (CheckBox)objControl;
                        objCtl.Enabled = paramEnabled;
                    } else if (objControl is PictureBox) {
                        PictureBox objCtl = (PictureBox)objControl;
                        objCtl.Enabled = paramEnabled;
                    } else if (objControl is RadioButton) {
                        RadioButton objCtl = (RadioButton)objControl;
                        objCtl.Enabled = paramEnabled;
                    } else if (objControl is NumericUpDown) {
                        NumericUpDown objCtl = (NumericUpDown)objControl;
                        objCtl.Enabled = paramEnabled;
                    }
                }

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }

        }

        /// <summary>
        /// 画面項目から型変換して値を取得する。
        /// TextBox・ComboBox・ListBox・CheckBox・RadioButton・PictureBox達に対応。
        /// </summary>
        public static object InputControlValue(Control paramControl) {

            // The return type depends on the control: a string for TextBox and editable ComboBox,
            // SelectedValue for a DropDownList ComboBox and a single-select ListBox, object[] for
            // a multi-select ListBox, bool for CheckBox and RadioButton, the Image for PictureBox
            // and decimal for NumericUpDown. Callers must cast accordingly. Any other control type
            // throws ExCommonSystem naming the type.
            try {

                // 引数チェック
                if (paramControl == null) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // テキストボックスの場合
                if (paramControl is TextBox) {
                    return ((TextBox)paramControl).Text;
                }

                // コンボボックスの場合
                if (paramControl is ComboBox) {
                    ComboBox objCtl = (ComboBox)paramControl;
                    // Only the DropDownList style limits input to the listed items, so its
                    // SelectedValue is returned. The Simple and DropDown styles accept free
                    // typing, so their Text is returned even when it matches no item.
                    if (objCtl.DropDownStyle != ComboBoxStyle.DropDownList) {
                        return objCtl.Text;
                    } else {
                        return objCtl.SelectedValue;
                    }
                }

                // リストボックスの場合
                if (paramControl is ListBox) {
                    ListBox objCtl = (ListBox)paramControl;
                    // SelectionMode.None allows no selection, so null is returned without looking
                    // at the items.
                    if (objCtl.SelectionMode == SelectionMode.None) {
                        return null;
                    } else if (objCtl.SelectionMode == SelectionMode.One) {
                        return objCtl.SelectedValue;
                    } else {
                        // The MultiSimple and MultiExtended modes collect the selected item
                        // objects themselves rather than their SelectedValue, so the element type
                        // can differ from the single-select case.
                        List<object> objValues = new List<object>();
                        foreach (object objValue in objCtl.SelectedItems) {
                            objValues.Add(objValue);
                        }
                        // The list is never null at this point. The count test makes a
                        // multi-select box with nothing chosen return null rather than an empty
                        // array.
                        if (objValues == null || objValues.Count < 1) {
                            return null;
                        }
                        return objValues.ToArray();
                    }
                }

                // チェックボックスの場合
                if (paramControl is CheckBox) {
                    return ((CheckBox)paramControl).Checked;
                }

                // ラジオボタンの場合
                if (paramControl is RadioButton) {
                    // RadioButton needs its own test because it and CheckBox both derive from
                    // ButtonBase, but neither derives from the other.
                    return ((RadioButton)paramControl).Checked;
                }

                // ピクチャーボックスの場合
                if (paramControl is PictureBox) {
                    return ((PictureBox)paramControl).Image;
                }

                // 数値アップダウンの場合
                if (paramControl is NumericUpDown) {
                    // Value is a decimal, so callers that need an int must convert it.
                    return ((NumericUpDown)paramControl).Value;
                }

                // それ以外はエラー
                throw new ExCommonSystem("部品が未対応です。[{0}]", paramControl.GetType().Name);

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        #endregion

        #region "日付操作メソッド群"

        /// <summary>
        /// 指定された日付を比較し、同じだった場合は0、基準日が大きい場合は1、条件日の場合は-1を返す。
        /// </summary>
        /// <param name="paramDate1">比較元日</param>
        /// <param name="paramDate2">比較基準日</param>
        /// <param name="paramFull">フル指定フラグ、指定しない場合は、日付のみ比較対象</param> 
        /// <returns>同じだった場合は0、比較元日が比較基準日より大きい場合は1、比較元日が比較基準日より小さい場合は-1</returns>
        public static int DateCompare(DateTime paramDate1, DateTime paramDate2, bool paramFull = true) {

            // Both dates must pass the IsEmptyDate check before they are compared. The two
            // conditional assignments below fold any magnitude from DateTime.Compare into exactly
            // -1, 0 or 1.
            try {

                // 引数チェック
                if (IsEmptyDate(paramDate1) || IsEmptyDate(paramDate2)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 期間を日のみの場合
                if (paramFull == false) {
                    // With paramFull false the time of day is dropped, so 10:00 and 18:00 on the
                    // same day compare as 0, while with the default true they give -1.
                    // DateTime.Compare looks only at ticks, so the Kind of the rebuilt values
                    // plays no part.
                    paramDate1 = new DateTime(paramDate1.Year, paramDate1.Month, paramDate1.Day, 0, 0, 0);
                    paramDate2 = new DateTime(paramDate2.Year, paramDate2.Month, paramDate2.Day, 0, 0, 0);
                }

                // 日付比較
                int intRet = DateTime.Compare(paramDate1, paramDate2);

                // 0未満は-1
                intRet = (intRet < 0) ? -1 : intRet;

                // 0より大きい場合は1
                intRet = (intRet > 0) ? 1 : intRet;

                // 同じだった場合は0
                return intRet;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);

            }
        }

        /// <summary>
        /// 日付の時分秒を00時00分00秒か23時59分59秒にして返すメソッド
        /// </summary>
        /// <param name="prmretDate">入力日時</param>
        /// <param name="paramMaxTime">Trueは23時59分59秒、Falseは00時00分00秒</param>
        public static void SetDateTimeMinMax(ref DateTime prmretDate, bool paramMaxTime = true) {

            // The date part is kept and only the time is replaced. Because prmretDate is passed by
            // ref, the caller's variable is overwritten: 14:25:10.123 becomes 00:00:00 with
            // paramMaxTime false, or 23:59:59 with the default true.
            try {

                // 引数チェック
                if (IsEmptyDate(prmretDate)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // フラグチェック
                int intHour = (paramMaxTime) ? 23 : 0;
                // The maximum carries no milliseconds, so a time such as 23:59:59.500 on the same
                // day compares as later than the value produced here.
                int intMinutes = (paramMaxTime) ? 59 : 0;
                int intSeconds = (paramMaxTime) ? 59 : 0;

                // 時分秒を調整
                prmretDate = new DateTime(prmretDate.Year, prmretDate.Month, prmretDate.Day, intHour, intMinutes, intSeconds);

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }

        }

        #endregion

        #region "Windowsシステム操作系メソッド群"

        /// <summary>
        /// 指定した画面からスクリーンキャプチャを取得する。
        /// </summary>
        /// <param name="paramForm">指定画面</param>
        /// <returns>キャプチャ画像</returns>
        public static Bitmap FormCapture(Form paramForm) {

            // Success flag, as in CloneDataTable. It is set only after DrawToBitmap returns, so a
            // failure while drawing leaves it false and finally disposes the bitmap.
            bool blnFlg = false;
            Bitmap clsRet = null;

            // A hidden form is rejected along with null, because only a visible form is captured.
            // The bitmap takes the form's outer Width and Height, so the capture covers the whole
            // window, including the title bar and borders.
            try {
                // 引数チェック
                if (paramForm == null || paramForm.Visible == false) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // キャプチャ画像の生成
                clsRet = new Bitmap(paramForm.Width, paramForm.Height);

                // 画面出力
                paramForm.DrawToBitmap(clsRet, new Rectangle(0, 0, paramForm.Width, paramForm.Height));

                blnFlg = (clsRet != null);
                // On success the bitmap is returned undisposed; the caller owns it and must
                // dispose it.
                return clsRet;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                blnFlg = false;
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            } finally {
                // キャプチャを初期化
                if (clsRet != null && blnFlg == false) {
                    // Cleanup runs only when a bitmap exists and the flag marks a failure. The
                    // local is cleared afterwards so the disposed object is not used again.
                    clsRet.Dispose();
                    GC.ReRegisterForFinalize(clsRet);
                    clsRet = null;
                }
            }

        }

        /// <summary>
        /// 動作中のフォームをキャプチャする。
        /// ※動作中はModalかPopUpであること
        /// </summary>
        /// <returns>キャプチャデータ</returns>
        public static Bitmap ActiveFormCapture() {

            // Walks Application.OpenForms from the last index down to 0 and captures the first
            // form that is Visible, so hidden forms later in the collection are passed over. Two
            // different errors are possible: no open forms at all, or open forms of which none is
            // visible.
            try {

                // 画面情報がない場合はエラー
                if (Application.OpenForms == null || Application.OpenForms.Count < 1) {
                    throw new ExCommonSystem("画面がありません。");
                }

                // 「下から上」の順番でキャプチャするか確認
                for (int intLoop1 = Application.OpenForms.Count - 1; intLoop1 >= 0; intLoop1--) {
                    if (Application.OpenForms[intLoop1].Visible) {
                        // A failure inside FormCapture arrives here already wrapped once and is
                        // wrapped again by this method's catch, so the original exception sits two
                        // InnerException levels down.
                        return FormCapture(Application.OpenForms[intLoop1]);
                    }
                }

                // マッチしない場合はエラーを返す。
                throw new ExCommonSystem("キャプチャ画面がありません。");

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }
        #endregion

        #region "その他汎用系メソッド群"
        /// <summary>
        /// 和暦を年月日、月日に分割する。
        /// ※本メソッドでは、漢字は「元」の表記を用いて下さい。文字列連結等を使用してとってきた文字であれば全角半角等は調整します。
        /// </summary>
        /// <param name="paramWareki">和暦</param>
        /// <param name="resultGengo">元号結果</param>
        /// <param name="resultYear">年結果</param>
        /// <param name="resultMonth">月結果</param>
        /// <returns>結果フラグ</returns>
        public static bool SplitWareki(string paramWareki, out string resultGengo, out int resultYear, out int resultMonth) {

            // Returns true with the era, year and month when any pattern matches, and false when
            // none does. A null or empty input throws instead of returning false.
            try {

                // The out values are preset, so a false result leaves null and -1 in them.
                resultGengo = null;
                resultYear = -1;
                // Only ASCII spaces are removed from inside the text. A full-width space inside
                // the text survives, and because G takes every leading non-digit character it ends
                // up in the era text; Trim removes such spaces only at either end.
                resultMonth = -1;

                // 引数チェック
                if (IsNullValue(paramWareki)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 全角と半角の調整
                // "\d" also matches full-width digits, so each digit is written back in half
                // width for int.Parse: "令和２年３月" is read as "令和2年3月".
                paramWareki = Regex.Replace(Regex.Replace(paramWareki.Trim(), " +", string.Empty).Trim(), @"\d", m => char.GetNumericValue(m.Value, 0).ToString());

                // パターンの調査
                Match objMat1 = Regex.Match(paramWareki, @"^(?<G>[^\d]{1,})(?<Y>(元|\d{1,2}))年(?<M>\d{1,2})月");
                // Four formats are tried, and each is anchored only at the start, so trailing text
                // such as a day is ignored. The era text is followed by a year and month written
                // with 年 and 月, or separated by a dot, or by a hyphen. In the first three formats
                // G is greedy but must leave room for Y, so 令和元年5月 yields G 令和 and Y 元.
                Match objMat2 = Regex.Match(paramWareki, @"^(?<G>[^\d]{1,})(?<Y>(元|\d{1,2}))\.(?<M>\d{1,2})");
                Match objMat3 = Regex.Match(paramWareki, @"^(?<G>[^\d]{1,})(?<Y>(元|\d{1,2}))\-(?<M>\d{1,2})");
                // In the all-digit form the era is a digit, not a name: 30205 gives G 3, year 2
                // and month 5. A longer digit run still matches on its first five digits, because
                // nothing anchors the end.
                Match objMat4 = Regex.Match(paramWareki, @"^(?<G>\d{1})(?<Y>\d{2})(?<M>\d{2})");
                Match[] aryMatch = { objMat1, objMat2, objMat3, objMat4 };

                // マッチするパターンがあるか調べる
                foreach (Match objMatch in aryMatch) {
                    // Patterns are checked in array order, and the first success wins.
                    if (objMatch != null && objMatch.Success) {
                        resultGengo = objMatch.Groups["G"].Value;
                        // 元 is replaced by 1 before parsing, so 令和元年 gives year 1. Neither year
                        // nor month is range-checked, so 13月 comes back as month 13 and callers
                        // must validate it.
                        resultYear = int.Parse(objMatch.Groups["Y"].Value.Replace("元", "1"));
                        resultMonth = int.Parse(objMatch.Groups["M"].Value);
                        return true;
                    }
                }

                // 処理終了
                return false;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        /// <summary>
        /// 和暦を年月日、月日に分割する。
        /// ※本メソッドでは、漢字は「元」の表記を用いて下さい。文字列連結等を使用してとってきた文字であれば全角半角等は調整します。
        /// </summary>
        /// <param name="paramWareki">和暦</param>
        /// <param name="resultGengo">元号結果</param>
        /// <param name="resultYear">年結果</param>
        /// <param name="resultMonth">月結果</param>
        /// <param name="resultDay">日結果</param>
        /// <returns>結果フラグ</returns>
        public static bool SplitWareki(string paramWareki, out string resultGengo, out int resultYear, out int resultMonth, out int resultDay) {
            // Uses the same presets and normalisation as the month-only overload. Every pattern
            // here is anchored at both ends, so the whole string must be a date with a day:
            // 令和2年3月4日 matches, while the same text followed by anything more returns false.
            try {

                resultGengo = null;
                resultYear = -1;
                resultMonth = -1;
                resultDay = -1;

                // 引数チェック
                if (IsNullValue(paramWareki)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 全角と半角の調整
                // "\d" also matches full-width digits, so each digit is written back in half
                // width for int.Parse: "令和２年３月" is read as "令和2年3月".
                paramWareki = Regex.Replace(Regex.Replace(paramWareki.Trim(), " +", string.Empty).Trim(), @"\d", m => char.GetNumericValue(m.Value, 0).ToString());

                // パターンの調査
                Match objMat1 = Regex.Match(paramWareki, @"^(?<G>[^\d]{1,})(?<Y>(元|\d{1,2}))年(?<M>\d{1,2})月(?<D>\d{1,2})日$");
                Match objMat2 = Regex.Match(paramWareki, @"^(?<G>[^\d]{1,})(?<Y>(元|\d{1,2}))\.(?<M>\d{1,2})\.(?<D>\d{1,2})$");
                Match objMat3 = Regex.Match(paramWareki, @"^(?<G>[^\d]{1,})(?<Y>(元|\d{1,2}))\-(?<M>\d{1,2})\-(?<D>\d{1,2})$");
                // The all-digit form needs exactly seven digits: 5020304 gives G 5, year 2, month
                // 3 and day 4. Six or eight digits return false.
                Match objMat4 = Regex.Match(paramWareki, @"^(?<G>\d{1})(?<Y>\d{2})(?<M>\d{2})(?<D>\d{2})$");
                Match[] aryMatch = { objMat1, objMat2, objMat3, objMat4 };

                // マッチするパターンがあるか調べる
                foreach (Match objMatch in aryMatch) {
                    if (objMatch != null && objMatch.Success) {
                        resultGengo = objMatch.Groups["G"].Value;
                        resultYear = int.Parse(objMatch.Groups["Y"].Value.Replace("元", "1"));
                        resultMonth = int.Parse(objMatch.Groups["M"].Value);
                        // The day, like the month and year, is not range-checked, so 2月30日 is
                        // returned as month 2 and day 30.
                        resultDay = int.Parse(objMatch.Groups["D"].Value);
                        return true;
                    }
                }

                // 処理終了
                return false;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }
        /// <summary>
        /// BOOLに型変換する。
        /// TrueFalseの文字列やオブジェクト・整数を変換する。
        /// </summary>
        public static bool ConvBoolean(this object paramValue) {

            // An extension method on object. A value that IsNullValue rejects returns false
            // without error, unlike most methods here, which throw on empty input.
            bool blnValue = false;
            try {

                if (IsNullValue(paramValue) == false) {

                    // ブール値の場合は、変換なし
                    if (paramValue is bool) {
                        // A boxed bool is unboxed unchanged.
                        blnValue = (bool)paramValue;

                        // 文字列からの変換
                    } else if (paramValue is bool) {
                        // 文字列からの変換トライ
                        if (bool.TryParse(((bool)paramValue).ToString(), out blnValue) == false) {
                            blnValue = false;
                        }

                        // それ以外
                    } else {

                        // 文字列からの変換トライ
                        if (bool.TryParse(paramValue.ToString(), out blnValue) == false) {

                            // 数値としてのトライ
                            int intValue = int.MaxValue;
                            // Text is tried as True or False first. bool.TryParse ignores case and
                            // surrounding whitespace and sets its out value to false on failure,
                            // so only a successful int parse can still give true. Any integer
                            // other than 0 is true: "0" gives false, "1" and "-3" give true, and
                            // "abc" and "1.5" give false. A boxed int goes through ToString, so 5
                            // gives true.
                            if (int.TryParse(paramValue.ToString(), out intValue)) {
                                blnValue = (intValue == 0) ? false : true;
                            }
                        }
                    }
                }

                return blnValue;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }

        }

        /// <summary>
        /// 指定されたファイル名の禁則文字を全角に変換して返す。
        /// ※ファイル名は代用になる文字は少ないので、この順番に置き換えてください。
        ///  　スラッシュはスラップ等に置き換える等、阻害しない感じで思いつく文字にしてください。フォルダ名はダメです。
        /// </summary>
        /// <param name="paramFileName">対象ファイル名</param>
        /// <returns>変換結果文字列</returns>
        public static string ConvFileFolderNameValid(string paramFileName) {

            // Rejects any input that SClsCommonFile.IsFile or SClsCommonDirectory.IsDirectory
            // accepts, so only a bare name, not a path, is converted.
            try {

                // 引数チェック
                if (IsNullValue(paramFileName)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // ファイル名ではない場合
                if (SClsCommonFile.IsFile(paramFileName) || SClsCommonDirectory.IsDirectory(paramFileName)) {
                    throw new ExCommonSystem("引数にファイルパス、まはたフォルダパスの指定はできません。");
                }

                // Each reserved character is swapped for a substitute: backslash to ￥, slash to ／,
                // colon to ：, asterisk to ※, question mark to ？, double quote to ＂, angle brackets
                // to ＜ and ＞, and the vertical bar to ｜. Replace changes every occurrence in one
                // call, so each loop body runs at most once. For example, a/b:c?.txt becomes
                // a／b：c？.txt.
                string strRet = paramFileName;
                while (strRet.IndexOf(@"\") >= 0) { strRet = strRet.Replace('\\', '￥'); } // 一番目に置き換えること
                while (strRet.IndexOf(@"/") >= 0) { strRet = strRet.Replace('/', '／'); }
                while (strRet.IndexOf(@":") >= 0) { strRet = strRet.Replace(':', '：'); }
                while (strRet.IndexOf(@"*") >= 0) { strRet = strRet.Replace('*', '※'); }
                while (strRet.IndexOf(@"?") >= 0) { strRet = strRet.Replace('?', '？'); }
                while (strRet.IndexOf(@"""") >= 0) { strRet = strRet.Replace('"', '＂'); }
                while (strRet.IndexOf(@"<") >= 0) { strRet = strRet.Replace('<', '＜'); }
                while (strRet.IndexOf(@">") >= 0) { strRet = strRet.Replace('>', '＞'); }
                while (strRet.IndexOf(@"|") >= 0) { strRet = strRet.Replace('|', '｜'); }
                // None of the substitutes is one of the later targets, so an earlier replacement
                // is never changed again. Characters outside these nine pass through untouched.
                return strRet;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);

            }

        }

        /// <summary>
        /// 指定された誕生日の年齢を計算する。
        /// </summary>
        /// <param name="paramBirthday">対象の誕生日</param>
        /// <param name="paramKijun">基準日、指定しない場合は本日</param>
        /// <param name="paramMan">誕生日から満年齢の算出、指定しない場合は満年月日算出</param>
        /// <returns>年齢（integer）</returns>
        public static int CalcAge(DateTime paramBirthday, DateTime paramKijun = default(DateTime), bool paramMan = true) {

            // Dates are compared as yyyyMMdd integers, so the time of day never affects the
            // result. A reference date equal to the birthday is allowed and gives age 0.
            try {

                // 生年月日が指定されているか？
                if (IsEmptyDate(paramBirthday)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 基準日が指定されていない場合は本日を適用
                if (IsEmptyDate(paramKijun)) {
                    // When IsEmptyDate treats paramKijun as empty, the current local date is used.
                    // Only its date part matters below.
                    paramKijun = DateTime.Now;
                }

                // 基準日が誕生日以前か？
                if (int.Parse(paramBirthday.ToString("yyyyMMdd")) > int.Parse(paramKijun.ToString("yyyyMMdd"))) {
                    // Only a birthday later than the reference date throws, and the message shows
                    // both dates in yyyy/MM/dd form.
                    throw new ExCommonSystem("基準日が誕生日以前です。[誕生日:{0}][基準日:{1}]",
                        paramBirthday.ToString("yyyy/MM/dd"), paramKijun.ToString("yyyy/MM/dd"));
                }

                // 基準年から誕生年を減算する
                int intAge = int.Parse(paramKijun.ToString("yyyy")) - int.Parse(paramBirthday.ToString("yyyy"));

                // 満年齢を求める場合
                if (paramMan && int.Parse(paramKijun.ToString("MMdd")) < int.Parse(paramBirthday.ToString("MMdd"))) {
                    // With paramMan true, one year is taken off until the birthday's month and day
                    // are reached. Born on 08/15, a person is 29 on 08/14 thirty years later and
                    // 30 on 08/15. A 02/29 birthday counts as reached on 03/01 in non-leap years,
                    // because 0228 is below 0229. With paramMan false the plain difference of
                    // calendar years is returned.
                    intAge--;
                }

                // 年齢を返す
                return intAge;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        /// <summary>
        /// 指定された年がうるう年かどうか。
        /// ※年を指定しない場合は、本年を判定。
        /// </summary>
        /// <param name="paramDate">年を含む指定日、指定しない場合は本日</param>
        /// <returns>true:うるう年</returns>
        public static bool IsLeapYear(DateTime paramDate = default(DateTime)) {

            // Delegates to the int overload. An empty date is replaced by today, so the current
            // year is tested.
            try {

                // 指定がない場合は当日
                if (IsEmptyDate(paramDate)) {
                    paramDate = DateTime.Now;
                }

                // 判定処理に投げる
                return IsLeapYear(paramDate.Year);

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        /// <summary>
        /// 指定された年がうるう年かどうか。
        /// </summary>
        /// <param name="paramYear">年</param>
        /// <returns>true:うるう年</returns>
        public static bool IsLeapYear(int paramYear) {

            // Years outside 1000 to 9999 throw ExCommonParameter, although DateTime itself
            // supports years 1 to 9999.
            try {

                // 引数チェック
                if (paramYear < 1000 || paramYear > 9999) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // うるう年の判定
                try {
                    // A leap year is detected by building 29 February. The constructor succeeds
                    // only in Gregorian leap years, so 2000 gives true and 1900 gives false.
                    new DateTime(paramYear, 2, 29, 0, 0, 0);
                    return true;
                } catch (ArgumentOutOfRangeException ex) {
                    // ArgumentOutOfRangeException from the constructor is the expected non-leap
                    // outcome. It becomes false instead of being wrapped like other errors.
                    GC.ReRegisterForFinalize(ex);
                    ex = null;
                    return false;
                } catch (Exception ex) {
                    throw ex;
                }

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        /// <summary>
        /// 指定されたバーコードの文字列からチェックディジットを算出する。
        /// </summary>
        /// <param name="paramValue">対象バーコード文字列</param>
        /// <returns>チェック文字</returns>
        public static string GetCheckDigit(string paramValue) {

            // The input must be non-empty and made only of digits; anything else throws.
            try {

                // 引数チェック
                if (IsNullValue(paramValue)) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                }

                // 数字のみのチェック
                if (!Regex.IsMatch(paramValue, @"^\d+$")) {
                    throw new ExCommonSystem("数字以外の文字列です。[{0}]", paramValue);
                }

                // 文字列を反転
                paramValue = StringReverse(paramValue);

                // After the reversal the rightmost digit sits at index 0. Digits at even indexes
                // are doubled and their two decimal digits added, so 8 becomes 16 and counts as 7.
                // Digits at odd indexes are added unchanged in the next loop.
                long lngEven = 0;
                for (int intLoop1 = 0; intLoop1 < paramValue.Length; intLoop1 += 2) {
                    int intNumber = int.Parse(paramValue.Substring(intLoop1, 1)) * 2;
                    lngEven += intNumber / 10 + intNumber % 10;
                }

                long lngOdd = 0;
                for (int intLoop1 = 1; intLoop1 < paramValue.Length; intLoop1 += 2) {
                    lngOdd += int.Parse(paramValue.Substring(intLoop1, 1));
                }

                // The check digit raises the total to the next multiple of 10, or is 0 when the
                // total already is one. For example, 7992739871 reversed is 1789372997. Its even
                // indexes 1, 8, 3, 2, 9 double to 2, 16, 6, 4, 18 and sum to 28; its odd indexes
                // 7, 9, 7, 9, 7 sum to 39. The total 67 leaves 7, so the result is 3.
                long total = lngEven + lngOdd;
                long mod = total % 10;

                string strRet = null;
                if (mod > 0) {
                    // Here 10 - mod is between 1 and 9, so the result is always a single
                    // character.
                    strRet = (10 - mod).ToString("0");
                } else {
                    strRet = "0";
                }

                return strRet;

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }
        }

        /// <summary>
        /// データグリッドビューの行の選択を解除する。
        /// </summary>
        /// <param name="prmretDataGridView">対象データグリッドビュー</param>
        public static void UnSelectedDataGridRow(ref DataGridView prmretDataGridView) {

            // A null grid throws, but a grid with no rows returns silently and unchanged. The grid
            // is passed by ref but never reassigned, so the caller's reference stays the same.
            try {
                // 行数がない場合はスルー
                if (prmretDataGridView == null) {
                    // [SYSTEM-1000][アプリケーションパラメータにＮＵＬＬが渡されました。]
                    throw new ExCommonParameter();
                } else if (prmretDataGridView.Rows == null || prmretDataGridView.RowCount < 1) {
                    // 無処理：返却されたDataGridViewはそのまま
                    return;
                }

                // 全ての行の選択を解除
                foreach (DataGridViewRow objRow in prmretDataGridView.Rows) {
                    // Every row in Rows is visited, including the new-row placeholder when
                    // AllowUserToAddRows is on.
                    objRow.Selected = false;
                }

            } catch (Exception ex) {
                // 呼出しもとに処理を投げる
                string strErrMsg = "発生場所：" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name + Environment.NewLine;
                strErrMsg += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strErrMsg += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strErrMsg += "--------------------------------------------------" + Environment.NewLine;
                strErrMsg += ex.Message;
                throw new Exception(strErrMsg, ex);
            }

        }

        #endregion

    }
}
