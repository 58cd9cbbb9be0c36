using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;
using System.Drawing;
using System.Data;
using ZenvoLin.Class;
using ZenvoLin.Class.Abstract;
using ZenvoLin.Class.Error;
using ZenvoLin.StructCommon;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// 汎用静的クラス
    /// </summary>
    public static partial class SClsCommonUtil
    {
        #region 指定日付配列内最大（小）日付取得処理
        /// <summary>
        /// 指定日付配列内最大（小）日付取得処理
        /// </summary>
        /// <param name="paramDate">[I/ ]日付配列</param>
        /// <param name="paramMin">[I/ ]最小日付取得（True：最小日付、False：最大日付（デフォルト））</param>
        /// <returns>最大（小）日付</returns>
        public static DateTime GetDateMaxMin(DateTime[] paramDate, Boolean paramMin = false)
        {
            // The current winner is kept both as a DateTime and as its yyyyMMddHHmmss number, so
            // each candidate is formatted only once per comparison.
            DateTime tmpRet;
            long tmpRetVal;
            int i;
            DateTime tmpDate;
            long tmpDateValue;

            try
            {
                #region パラメーター確認
                // This throw and the ones below happen inside try, so the caller receives them
                // wrapped in a plain Exception with the ExCommonParameter or ExCommonSystem as
                // InnerException, not as those types directly.
                if (paramDate == null || paramDate.Length < 1)
                {
                    throw new ExCommonParameter();
                }
                // Entries that IsEmptyDate reports as empty are dropped before comparing. An input
                // like {empty, d1} therefore behaves as {d1}, and if every entry is empty the
                // method throws instead of returning one of them.
                List<DateTime> lstValidDate = new List<DateTime>();
                foreach (DateTime objDate in paramDate)
                {
                    if (!IsEmptyDate(objDate))
                    {
                        lstValidDate.Add(objDate);
                    }
                }

                if (lstValidDate == null || lstValidDate.Count < 1)
                {
                    throw new ExCommonSystem("有効な日付がありません。");
                }
                #endregion

                #region 日付チェック
                // With only one valid date there is nothing to compare, so it is returned even
                // when the input array held several entries.
                if (lstValidDate.Count < 2)
                {
                    //パラメーター配列の要素が1つの場合
                    return lstValidDate[0];
                }

                tmpRet = lstValidDate[0];
                // Dates are compared as 14-digit numbers running from year down to second, so
                // milliseconds and ticks are ignored. Two dates in the same second compare equal;
                // for example, times of 12:00:00.900 and 12:00:00.100 on one day give the same
                // number.
                tmpRetVal = long.Parse(tmpRet.ToString("yyyyMMddHHmmss"));
                for (i = 1; i < lstValidDate.Count; i++)
                {
                    tmpDate = lstValidDate[i];
                    tmpDateValue = long.Parse(tmpDate.ToString("yyyyMMddHHmmss"));
                    // With paramMin true the winner is replaced only by a strictly smaller value,
                    // and with false only by a strictly larger one. On a tie the entry that came
                    // first in the array is kept.
                    if ((paramMin && tmpRetVal > tmpDateValue) || (!paramMin && tmpRetVal < tmpDateValue))
                    {
                        //戻り値と比較、最大（小）値更新判定
                        tmpRet = tmpDate;
                        tmpRetVal = tmpDateValue;
                    }
                }
                #endregion
            }
            catch (Exception objExp)
            {
                // The message lists the class and method name, then the trailing "行" plus digits
                // matched at the end of the trimmed stack trace, then the exception type name, a
                // separator line and the original message. If the stack trace does not end in that
                // pattern, the match is empty and that line stays blank. The new Exception keeps
                // objExp as InnerException, so the full original stack trace is still reachable.
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }

            // Reached only after the comparison loop; the single-date case has already returned
            // from inside try.
            return tmpRet;
        }
        #endregion

        #region INIファイル値取得処理
        /// <summary>
        /// INIファイル値取得処理
        /// </summary>
        /// <param name="paramIniPath">[I/ ]INIファイルパス</param>
        /// <param name="paramSection">[I/ ]セクション</param>
        /// <param name="paramKey">[I/ ]キー</param>
        /// <returns>値</returns>
        public static String GetIniValue(String paramIniPath, String paramSection, String paramKey)
        {
            // Declared as null outside try so that finally can tell whether the constructor ran,
            // and disposes only an object that exists.
            ClsCommonIni objCommonIni = null;            
            String strRetValue;

            try
            {
                #region パラメーター確認
                // A read needs an existing file: a missing path fails here as a parameter error
                // before ClsCommonIni is created.
                if (IsNullValue(paramIniPath) || !SClsCommonFile.IsFile(paramIniPath)
                    || IsNullValue(paramSection) || IsNullValue(paramKey))
                {
                    throw new ExCommonParameter();
                }
                #endregion

                // A new ClsCommonIni is created for this single lookup, so every call to
                // GetIniValue constructs and disposes its own instance.
                objCommonIni = new ClsCommonIni(paramIniPath);

                // The value from GetValue is returned as it is; no default is substituted here.
                strRetValue = objCommonIni.GetValue(paramSection, paramKey);
            }
            catch (Exception objExp)
            {
                // Same message layout as in GetDateMaxMin. Because the wrapper is always of type
                // Exception, callers cannot catch ExCommonParameter from this method by type.
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" +  Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                // Runs on success and after the catch has built its wrapper, so the INI object is
                // disposed whichever way the method leaves. The local is cleared afterward.
                if (objCommonIni != null)
                {
                    objCommonIni.Dispose();
                    GC.ReRegisterForFinalize(objCommonIni);
                    objCommonIni = null;
                }
            }

            return strRetValue;
        }
        #endregion

        #region INIファイルセクション取得処理
        /// <summary>
        /// INIファイルセクション取得処理
        /// </summary>
        /// <param name="paramIniPath">[I/ ]iniファイルパス</param>
        /// <returns>セクション</returns>
        public static String[] GetIniSection(String paramIniPath)
        {
            ClsCommonIni objCommonIni = null;
            String[] strArr_RetSection;

            try
            {
                #region パラメーター確認
                // Same existence rule as GetIniValue. No section name is needed because the
                // section names of the whole file are returned.
                if (IsNullValue(paramIniPath) || !SClsCommonFile.IsFile(paramIniPath))
                {
                    throw new ExCommonParameter();
                }
                #endregion

                objCommonIni = new ClsCommonIni(paramIniPath);

                // The array from GetSection is returned unchanged.
                strArr_RetSection = objCommonIni.GetSection();
            }
            catch (Exception objExp)
            {
                // Wrapped with the same message layout; the original exception stays as
                // InnerException.
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                // Disposes the INI object on both the success and the failure path.
                if (objCommonIni != null)
                {
                    objCommonIni.Dispose();
                    GC.ReRegisterForFinalize(objCommonIni);
                    objCommonIni = null;
                }
            }

            return strArr_RetSection;
        }
        #endregion

        #region INIファイルキー取得処理
        /// <summary>
        /// INIファイルキー取得処理
        /// </summary>
        /// <param name="paramIniPath">[I/ ]iniファイルパス</param>
        /// <param name="paramSection">[I/ ]セクション</param>
        /// <returns>キー</returns>
        public static String[] GetIniKey(String paramIniPath, String paramSection)
        {
            ClsCommonIni objCommonIni = null;
            String[] strArr_RetKey;

            try
            {
                #region パラメーター確認
                // Both an existing file and a section name are required. The key names of that one
                // section come back from GetKey.
                if (IsNullValue(paramIniPath) ||
                    !SClsCommonFile.IsFile(paramIniPath) || IsNullValue(paramSection))
                {
                    throw new ExCommonParameter();
                }
                #endregion

                objCommonIni = new ClsCommonIni(paramIniPath);

                // The array from GetKey is returned unchanged.
                strArr_RetKey = objCommonIni.GetKey(paramSection);
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                // Same disposal step as the other INI readers; it runs even when GetKey threw.
                if (objCommonIni != null)
                {
                    objCommonIni.Dispose();
                    GC.ReRegisterForFinalize(objCommonIni);
                    objCommonIni = null;
                }
            }

            return strArr_RetKey;
        }
        #endregion

        #region INIファイル値書き込み処理（パラメーター形式）
        /// <summary>
        /// INIファイル値書き込み処理（パラメーター形式）
        /// </summary>
        /// <param name="paramIniPath">[I/ ]INIファイルパス</param>
        /// <param name="paramSection">[I/ ]セクション</param>
        /// <param name="paramParameters">[I/ ]キー、値</param>
        public static void SetIniValue(String paramIniPath, String paramSection, StcCommonIniKeyInfo[] paramParameters)
        {
            ClsCommonIni objCommonIni = null;

            try
            {
                #region パラメーター確認
                // Unlike the read helpers, this write does not require the file to exist, so it
                // can target a path with no file yet; what happens then is up to ClsCommonIni. An
                // empty array of pairs is rejected, so at least one key/value pair is always
                // passed on.
                if (IsNullValue(paramIniPath) || IsNullValue(paramSection) || 
                    paramParameters == null || paramParameters.Length < 1)
                {
                    throw new ExCommonParameter();
                }
                #endregion

                //INIファイル値書き込み
                objCommonIni = new ClsCommonIni(paramIniPath);
                // All pairs are written to the same section in a single SetValue call.
                objCommonIni.SetValue(paramSection, paramParameters); 
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                // Disposes the INI object after the write, or after a failed write.
                if (objCommonIni != null)
                {
                    objCommonIni.Dispose();
                    GC.ReRegisterForFinalize(objCommonIni);
                    objCommonIni = null;
                }
            }
        }
        #endregion

        #region INIファイル値書き込み処理
        /// <summary>
        /// INIファイル値書き込み処理
        /// </summary>
        /// <param name="paramIniPath">[I/ ]INIファイルパス</param>
        /// <param name="paramSection">[I/ ]セクション</param>
        /// <param name="paramKey">[I/ ]キー</param>
        /// <param name="paramValue">[I/O]値</param>
        public static void SetIniValue(String paramIniPath, String paramSection, String paramKey = null, String paramValue = null)
        {
            ClsCommonIni objCommonIni = null;

            try
            {
                #region パラメーター確認
                // Only the path and the section are required; the key and the value are optional,
                // and neither path needs an existing file.
                if (IsNullValue(paramIniPath) || IsNullValue(paramSection))
                {
                    throw new ExCommonParameter();
                }
                // A value without a key is rejected because there is nothing to attach it to. A
                // key with no value, or neither key nor value, passes straight to SetValue, and
                // what those cases mean is decided by ClsCommonIni. The exception is given the
                // name of the missing key parameter.
                if (!IsNullValue(paramValue) && IsNullValue(paramKey))
                {
                    throw new ExCommonParameter("paramKey");
                }
                #endregion

                //INIファイル値書き込み
                objCommonIni = new ClsCommonIni(paramIniPath);
                // This is the overload of SetValue for one key, not the array form used above.
                objCommonIni.SetValue(paramSection, paramKey, paramValue); 
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                if (objCommonIni != null)
                {
                    objCommonIni.Dispose();
                    GC.ReRegisterForFinalize(objCommonIni);
                    objCommonIni = null;
                }
            }
        }
        #endregion

        #region フォーカス処理
        /// <summary>
        /// フォーカス処理
        /// </summary>
        /// <param name="paramCtrl">[I/ ]擬似フォーカスを行うコントロール</param>
        public static void ControlFocus(Control paramCtrl)
        {
            // Holds the chain of ancestors, so that they can be activated from the outermost
            // container down to the target.
            Stack objSave = null;

            try
            {
                if (paramCtrl == null)
                {
                    throw new ExCommonParameter();
                }

                Control objCtrl = null;
                // A TabPage target is itself pushed so that its own tab gets selected. For any
                // other control the walk starts at the parent, because the target itself is
                // selected and focused at the end.
                if (paramCtrl is TabPage)
                {
                    objCtrl = paramCtrl;
                }
                else
                {
                    objCtrl = paramCtrl.Parent;
                }
                // Walks Parent links up to the top. Pushing onto a stack reverses the order, so
                // the first Pop gives the top-level container and the last Pop gives the nearest
                // ancestor.
                while (objCtrl != null)
                {
                    // The stack is created on the first push. It stays null when paramCtrl has no
                    // parent and is not a TabPage, and then the second loop is skipped.
                    if (objSave == null || objSave.Count < 1)
                    {
                        objSave = new Stack();
                    }
                    objSave.Push(objCtrl);
                    objCtrl = objCtrl.Parent;
                }

                while (objSave != null && objSave.Count > 0)
                {
                    Control objCtrlSave = (Control)objSave.Pop();
                    // Going from the outside in matters: a control on an inner tab becomes visible
                    // only after each enclosing TabPage has been made the selected page of its
                    // TabControl. The parent of each TabPage is cast to TabControl.
                    if (objCtrlSave is TabPage)
                    {
                        TabControl objTabCtrl = (TabControl)objCtrlSave.Parent;
                        objTabCtrl.SelectedTab = (TabPage)objCtrlSave;
                    }
                    else
                    {
                        // Each other container on the way down is selected and focused in turn.
                        objCtrlSave.Select();
                        objCtrlSave.Focus();
                    }
                }
                // The requested control gets selection and focus last, after all its containers
                // have been activated.
                paramCtrl.Select();
                paramCtrl.Focus();
            }
            catch (Exception objExp)
            {
                String strExp;
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                // The stack is passed by reference to ClearCollection, whether or not an exception
                // occurred.
                SClsCommonUtil.ClearCollection(ref objSave);
            }
        }
        #endregion

        #region フォントを選択
        /// <summary>
        /// フォントを選択
        /// </summary>
        /// <param name="paramOwner">親フォーム情報。モーダル表示で使用</param>
        /// <returns>フォント情報</returns>
        public static Font SelectFont(Form paramOwner = null)
        {
            FontDialog objFontDlg = null;

            try
            {
                // These settings limit the dialog to fonts that exist, include vertical fonts, and
                // hide the colour and effects choices, so only face, style and size can be picked.
                objFontDlg = new FontDialog();
                objFontDlg.FontMustExist = true;
                objFontDlg.AllowVerticalFonts = true;
                objFontDlg.ShowColor = false;
                objFontDlg.ShowEffects = false;

                DialogResult objRet = DialogResult.None;
                // When an owner is given, the dialog is shown modal to that form; otherwise no
                // explicit owner is passed.
                if (paramOwner == null)
                {
                    objRet = objFontDlg.ShowDialog();
                }
                else
                {
                    objRet = objFontDlg.ShowDialog(paramOwner);
                }

                // Only OK yields a font. Cancel or any other result returns null, so callers must
                // check for null.
                if (objRet == DialogResult.OK)
                {
                    return objFontDlg.Font;
                }
                
                return null;
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);                
            }
            finally
            {
                // Runs after the return value has been read from the dialog, and on the failure
                // path as well.
                if (objFontDlg != null)
                {
                    objFontDlg.Dispose();
                    GC.ReRegisterForFinalize(objFontDlg);
                    objFontDlg = null;
                }
            }
        }
        #endregion

        #region 入れ替え処理
        /// <summary>
        /// 入れ替え処理
        /// </summary>
        /// <param name="prmretValue1">[I/O]文字列</param>
        /// <param name="prmretValue2">[I/O]文字列</param>
        public static void StringChange(ref String prmretValue1, ref String prmretValue2)
        {
            try
            {
                // Swaps the caller's two variables through a temporary. StringsSort uses it with
                // array elements passed by ref, so the swap acts directly on that array.
                String strBuf = prmretValue1;
                prmretValue1 = prmretValue2;
                prmretValue2 = strBuf;
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion

        #region 文字列配列改行結合処理
        /// <summary>
        /// 文字列配列改行結合処理
        /// </summary>
        /// <param name="paramValues">[I/ ]文字列配列</param>
        /// <returns>結合文字列</returns>
        public static String StringsNewLineJoin(String[] paramValues)
        {
            String strRet;

            try
            {
                // A null or empty array is rejected instead of producing an empty string.
                if (paramValues == null || paramValues.Length < 1)
                {
                    throw new ExCommonParameter();
                }

                // Entries that IsNullValue reports are overwritten with String.Empty in the
                // caller's own array, so this call changes its input, and each such entry becomes
                // an empty line in the result.
                for (int i = 0; i < paramValues.Length; i++)
                {
                    if (IsNullValue(paramValues[i]))
                    {
                        paramValues[i] = String.Empty;
                    }
                }

                // Example: {"a", null, "b"} becomes "a", an empty line, then "b", separated by
                // Environment.NewLine with no trailing newline.
                strRet = String.Join(Environment.NewLine, paramValues);
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }

            return strRet;
        }
        #endregion

        #region CSV結合・分割処理
        /// <summary>
        /// CSV結合処理
        /// </summary>
        /// <param name="paramValues">[I/ ]文字列配列</param>
        /// <param name="paramIsTab">[I/ ]True：タブ区切り、False：カンマ区切り</param>
        /// <param name="paramQuote">[I/ ]True：ダブルクォーテーションで囲む(中の"は""にする)</param>
        /// <returns>結合文字列</returns>
        public static String JoinCsv(this IEnumerable<String> paramValues, Boolean paramIsTab = false, Boolean paramQuote = true)
        {
            // This is an extension method on any string sequence. A null sequence is rejected,
            // while an empty sequence gives an empty string.
            try
            {
                if (paramValues == null)
                {
                    throw new ExCommonParameter();
                }

                // With paramQuote set, each value (null is treated as empty) is wrapped in this
                // quote string and every occurrence of it inside is doubled, which SplitCsv
                // reverses. Without quoting, values are joined as they are, and SplitCsv would
                // read a separator inside a value as a field boundary. The separator is the tab
                // constant or a comma.
                String strQuote = SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION;
                return String.Join(paramIsTab ? SClsCommonInfo.GCST_CHAR_TAB : ",",
                                   paramValues.Select(v => paramQuote ? strQuote + (v ?? String.Empty).Replace(strQuote, strQuote + strQuote) + strQuote : (v ?? String.Empty)).ToArray());
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }

        /// <summary>
        /// CSV分割処理(JoinCsvの逆、""は"に戻す)
        /// </summary>
        /// <param name="paramValue">[I/ ]CSV1行</param>
        /// <param name="paramIsTab">[I/ ]True：タブ区切り、False：カンマ区切り</param>
        /// <returns>文字列配列</returns>
        public static String[] SplitCsv(String paramValue, Boolean paramIsTab = false)
        {
            try
            {
                if (paramValue == null)
                {
                    throw new ExCommonParameter();
                }

                // The loop is a character state machine in which booQuote marks whether the scan
                // is inside a quoted section. Here the quote is the literal '"' character.
                Char chrSplit = paramIsTab ? '\t' : ',';
                List<String> lstRet = new List<String>();
                System.Text.StringBuilder sbItem = new System.Text.StringBuilder();
                Boolean booQuote = false;
                // Example: a,"b,""c""",d splits into a, then b,"c", then d, because the comma
                // inside the quotes is kept and each doubled quote yields one.
                for (int i = 0; i < paramValue.Length; i++)
                {
                    Char chrOne = paramValue[i];
                    // Inside quotes a separator is ordinary text, a doubled quote adds one quote
                    // and skips the second, and a single quote ends the quoted section. Outside
                    // quotes a quote starts quoting anywhere in a field and is itself dropped, so
                    // x"y"z gives xyz.
                    if (booQuote)
                    {
                        if (chrOne != '"') { sbItem.Append(chrOne); }
                        else if (i + 1 < paramValue.Length && paramValue[i + 1] == '"') { sbItem.Append(chrOne); i++; }
                        else { booQuote = false; }
                    }
                    else if (chrOne == '"') { booQuote = true; }
                    else if (chrOne == chrSplit) { lstRet.Add(sbItem.ToString()); sbItem.Clear(); }
                    else { sbItem.Append(chrOne); }
                }
                // The last field is added after the loop, so an empty input gives one empty string
                // and a trailing separator gives a trailing empty field. An unclosed quote puts
                // the rest of the line into the last field.
                lstRet.Add(sbItem.ToString());
                return lstRet.ToArray();
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion

        #region 文字列配列並び替え処理
        /// <summary>
        /// 文字列配列並び替え処理
        /// </summary>
        /// <param name="prmretValues">[I/O]文字列配列</param>
        /// <param name="paramDesc">[I/ ]False：昇順（デフォルト）、True：降順</param>
        public static void StringsSort(ref String[] prmretValues, Boolean paramDesc = false)
        {
            try
            {
                // A null or empty array is rejected; a single-element array is returned unchanged
                // just below.
                if (prmretValues == null || prmretValues.Length < 1)
                {
                    throw new ExCommonParameter();
                }

                if (prmretValues.Length < 2)
                {
                    return;
                }

                // This is an exchange sort. For each position row1, every later element is
                // compared with it and swapped in when it belongs earlier, so after pass row1 that
                // position holds the smallest remaining value, or the largest when sorting
                // descending. n elements take n(n-1)/2 comparisons.
                for (int row1 = 0; row1 < prmretValues.Length - 1; row1++)
                {
                    for (int row2 = row1 + 1; row2 < prmretValues.Length; row2++)
                    {
                        // Entries that IsNullValue reports compare as "" and so move to the front
                        // in ascending order. Only the comparison uses "", so a null entry is
                        // moved as null.
                        String strBaseValueRow1 = (IsNullValue(prmretValues[row1]) ? "" : prmretValues[row1]);
                        String strBaseValueRow2 = (IsNullValue(prmretValues[row2]) ? "" : prmretValues[row2]);

                        // String.CompareTo uses the current culture, so the order can differ from
                        // ordinal order, and equal values are never swapped. Example, ascending
                        // {"b","a","c"}: b is greater than a, so they swap, giving {"a","b","c"};
                        // a is not greater than c, so no swap; then b against c, no swap.
                        Boolean blSwap = ((!paramDesc && strBaseValueRow1.CompareTo(strBaseValueRow2) > 0) || (paramDesc && strBaseValueRow1.CompareTo(strBaseValueRow2) < 0));

                        if (blSwap)
                        {
                            StringChange(ref prmretValues[row1], ref prmretValues[row2]);
                        }
                    }
                }
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion

        #region Ping処理
        /// <summary>
        /// Ping処理
        /// </summary>
        /// <param name="paramAddress">[I/ ]対象装置のアドレス</param>
        /// <returns>PING成功可否（True：成功、False：失敗）</returns>
        public static Boolean Ping(String paramAddress)
        {
            Ping objPing = null;

            try
            {
                // An empty address is rejected as ExCommonParameter, which reaches the generic
                // catch below and is wrapped rather than turned into false.
                if (IsNullValue(paramAddress))
                {
                    throw new ExCommonParameter();
                }

                objPing = new Ping();
                // Send blocks the calling thread until a reply arrives or the request times out.
                PingReply objReply = objPing.Send(paramAddress);

                // Any reply status other than Success, such as a timeout, gives false rather than
                // an exception.
                return (objReply.Status == IPStatus.Success);
            }
            catch (PingException objExp)
            {
                // A PingException raised while sending is reported as false instead of being
                // wrapped, so only other kinds of exception reach the caller.
                GC.ReRegisterForFinalize(objExp);
                objExp = null;

                return false;
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
            finally
            {
                if (objPing != null)
                {
                    objPing.Dispose();
                    GC.ReRegisterForFinalize(objPing);
                    // The Ping object is disposed on every exit path, including the early returns
                    // from try and from the PingException catch.
                    objPing = null;
                }
            }
        }
        #endregion

        #region コントロール一括取得
        /// <summary>
        /// コントロール一括取得
        /// </summary>
        /// <param name="paramParent">[I/ ]親コントロール</param>
        /// <param name="paramType">[I/ ]型</param>
        /// <returns>コントロール配列</returns>
        public static Control[] GetAllControls(Control paramParent, Type paramType)
        {
            String strExp;

            try
            {
                if (paramParent == null)
                {
                    throw new ExCommonParameter();
                }
                // A parent with no children returns null, not an empty array, so callers must
                // handle null.
                if (paramParent.Controls == null || paramParent.Controls.Count < 1)
                {
                    return null;
                }

                // Delegates with a one-element type array, so the matching rules are those of the
                // array overload.
                return GetAllControls(paramParent, new Type[] { paramType });
            }
            catch (Exception objExp)
            {
                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // The message is built the same way as elsewhere, using the strExp declared at the
                // top of the method.
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }

        /// <summary>
        /// 基底クラスの型を全て取得(直近の基底クラスからObjectまで)
        /// </summary>
        /// <param name="paramType">[I/ ]型</param>
        /// <returns>基底クラスの型配列</returns>
        private static Type[] GetAllBaseType(Type paramType)
        {
            List<Type> lstRet = new List<Type>();
            // Starts at the immediate base type, so the type itself is not included, and stops
            // after Object, whose BaseType is null. Example: Button gives ButtonBase, Control,
            // Component, MarshalByRefObject and Object. A null input gives an empty array.
            for (Type typBase = paramType == null ? null : paramType.BaseType; typBase != null; typBase = typBase.BaseType)
            {
                lstRet.Add(typBase);
            }
            return lstRet.ToArray();
        }

        /// <summary>
        /// コントロール一括取得
        /// </summary>
        /// <param name="paramParent">[I/ ]親コントロール</param>
        /// <param name="paramType">[I/ ]型</param>
        /// <returns>コントロール配列</returns>
        public static Control[] GetAllControls(Control paramParent, Type[] paramType)
        {
            Control[] arrCtrls;
            
            List<Type> lstTypes;
            List<Control> lstRetCtrls;
            List<Type> lstIsType;
            Type[] arrBaseType;
            List<Type> lstBaseType;
            
            String strExp;

            try
            {
                // Both a parent and at least one type are required; a parent with no children then
                // returns null.
                if (paramParent == null || paramType == null || paramType.Length < 1)
                {
                    throw new ExCommonParameter();
                }
                if (paramParent.Controls == null || paramParent.Controls.Count < 1)
                {
                    return null;
                }

                // The filter works on the full flattened list of descendants from the one-argument
                // overload.
                arrCtrls = GetAllControls(paramParent);
                if (arrCtrls == null || arrCtrls.Length < 1)
                {
                    return null;
                }

                lstTypes = new List<Type>();
                lstTypes.AddRange(paramType);

                lstRetCtrls = new List<Control>();
                foreach (Control objCtrl in arrCtrls)
                {
                    // A control matches when its exact runtime type is in the list. Otherwise it
                    // is checked against its base classes, so passing typeof(TextBoxBase) also
                    // returns TextBox and RichTextBox controls. Interfaces are not part of the
                    // base chain and so never match.
                    lstIsType = lstTypes.Where(t => t.Equals(objCtrl.GetType())).ToList();
                    if (lstIsType != null && lstIsType.Count == 1)
                    {
                        lstRetCtrls.Add(objCtrl);
                    }
                    else
                    {
                        arrBaseType = GetAllBaseType(objCtrl.GetType());
                        if (arrBaseType != null && arrBaseType.Length >= 1)
                        {
                            lstBaseType = new List<Type>();
                            lstBaseType.AddRange(arrBaseType);
                            // The break stops at the first listed type that matches, so a control
                            // is added to the result at most once.
                            foreach(Type typParam in lstTypes)
                            {
                                lstIsType = lstBaseType.Where(t => t.Equals(typParam)).ToList();
                                if (lstIsType != null && lstIsType.Count == 1)
                                {
                                    lstRetCtrls.Add(objCtrl);
                                    break;
                                }
                            }
                        }                        
                    }
                }

                // When nothing matches the result is null rather than an empty array; matches keep
                // the order of arrCtrls.
                return lstRetCtrls == null || lstRetCtrls.Count < 1 ? null : lstRetCtrls.ToArray();
            }
            catch (Exception objExp)
            {
                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }

        /// <summary>
        /// コントロール一括取得
        /// </summary>
        /// <param name="paramParent">[I/ ]親コントロール</param>
        /// <returns>コントロール配列</returns>
        public static Control[] GetAllControls(Control paramParent)
        {
            List<Control> lstControls;
            Boolean blIsControl;
            Control[] arrTmp;
            
            String strExp;

            try
            {
                if (paramParent == null)
                {
                    throw new ExCommonParameter();
                }
                if (paramParent.Controls == null || paramParent.Controls.Count < 1)
                {
                    return null;
                }

                // The walk is depth-first: each child is added before its own descendants, which
                // are collected by recursion into the same overload.
                lstControls = new List<Control>();
                foreach (Control objCtrl in paramParent.Controls)
                {
                    lstControls.Add(objCtrl);

                    blIsControl = true;
                    // Only a control whose exact type is NumericUpDown is not descended into, so
                    // its inner child controls are left out while the NumericUpDown itself stays
                    // in the list. A subclass of NumericUpDown is still descended into.
                    foreach (Type typSkipType in new Type[] { 
                        typeof(NumericUpDown)})
                    {
                        if (objCtrl.GetType().Equals(typSkipType))
                        {
                            blIsControl = false;
                            break;
                        }
                    }                    

                    if (blIsControl && objCtrl.Controls != null && objCtrl.Controls.Count >= 1)
                    {
                        // The recursive result has already been passed through ControlSort, and
                        // the combined list is passed through it again below.
                        arrTmp = GetAllControls(objCtrl);
                        if (arrTmp != null && arrTmp.Length > 0)
                        {
                            lstControls.AddRange(arrTmp);
                        }
                    }
                }

                // The list is reordered by ControlSort with false before it is returned, so the
                // final order is decided by that method.
                return ControlSort(lstControls.ToArray(), false);
            }
            catch (Exception objExp)
            {
                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion

        #region GID取得
        /// <summary>
        /// GID取得
        /// </summary>
        /// <remarks>
        /// ①西暦+月+日+時+分+秒+システム起動時からのミリ秒
        /// ②各文字をランダムに大文字
        /// ③ドット区切り
        /// </remarks>
        /// <returns>GID</returns>
        public static String GID()
        {
            DateTime dtNow;
            String strYear, strMonth, strDay, strHour, strMin, strSec, strMilliSec;
            String[] arrSrcDateTime;
            Int32 intAsciiStartPos;
            Int32 intAsciiEndPos;
            Int32 intAsciiSeekRange;
            List<String> lstDestDateTime;
            Random objRandom;
            Int32 intDateTimeUnit;
            String strTmpDateTime;
            String strTmpDestDateTime;
            Int32 intCharPos;
            Int32 intRowRandNum;
            String strChar;
            String strRetValue;
            
            String strExp;

            try
            {
                #region 日付時刻情報を文字列化
                // Each date part is zero-padded to a fixed width. The last segment is
                // GetBootMilliSecond formatted without decimals, so its length varies.
                dtNow = DateTime.Now;
                strYear = dtNow.Year.ToString("0000");
                strMonth = dtNow.Month.ToString("00");
                strDay = dtNow.Day.ToString("00");
                strHour = dtNow.Hour.ToString("00");
                strMin = dtNow.Minute.ToString("00");
                strSec = dtNow.Second.ToString("00");
                strMilliSec = GetBootMilliSecond().ToString("0");

                arrSrcDateTime = new String[] { strYear, strMonth, strDay, strHour, strMin, strSec, strMilliSec };
                #endregion

                #region 置換文字のアスキーコード取得
                intAsciiStartPos = Convert.ToInt32('a'); //アスキーコード開始位置
                intAsciiEndPos = Convert.ToInt32('z'); //アスキーコード終了位置

                // Inclusive count of the letters from 'a' to 'z', which is 26.
                intAsciiSeekRange = Math.Abs(intAsciiEndPos - intAsciiStartPos) + 1; //アスキーコード置換範囲
                #endregion

                #region GID生成
                lstDestDateTime = new List<String>();
                // A new Random with the default seed is created on each call.
                objRandom = new Random();

                for (Int32 i = 0; i < arrSrcDateTime.Length; i++)
                {
                    strTmpDateTime = arrSrcDateTime[i];
                    strTmpDestDateTime = null;

                    for (Int32 j = 0; j < strTmpDateTime.Length; j++)
                    {
                        // Next(1, 10) returns 1 to 9, and five of these nine values are odd, so
                        // each letter is upper-cased with a chance of about five in nine.
                        intRowRandNum = objRandom.Next(1, 10);
                        // Each character of the segment is parsed as a single decimal digit.
                        intDateTimeUnit = int.Parse(strTmpDateTime.Substring(j, 1));
                        // A digit d maps to (d + 26) % 26 + 'a' + 1, which is the letter d+1
                        // places after 'a': 0 gives 'b', 5 gives 'g' and 9 gives 'k'. Only 'b' to
                        // 'k' can appear before casing. Example: the segment "05" becomes "bg",
                        // and after random casing might be "bG".
                        intCharPos = (intDateTimeUnit + intAsciiSeekRange) % intAsciiSeekRange + intAsciiStartPos + 1;
                        strChar = ((Char)intCharPos).ToString();

                        if (intRowRandNum % 2 != 0)
                        {
                            strChar = strChar.ToUpper();
                        }

                        // The first letter starts the segment string, and later letters are
                        // appended to it.
                        if (IsNullValue(strTmpDestDateTime))
                        {
                            strTmpDestDateTime = strChar;
                            continue;
                        }

                        strTmpDestDateTime += strChar;
                    }

                    lstDestDateTime.Add(strTmpDestDateTime);
                }

                // The seven segments are joined with dots, in the order year, month, day, hour,
                // minute, second and boot milliseconds.
                strRetValue = String.Join(".", lstDestDateTime.ToArray());
                #endregion
            }
            catch (Exception objExp)
            {
                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }

            return strRetValue;
        }
        #endregion

        #region 文字列逆順処理
        /// <summary>
        /// 文字列逆順処理
        /// </summary>
        /// <param name="paramValue">[I/ ]文字列</param>
        /// <returns>逆順にした文字列</returns>
        public static String StringReverse(String paramValue)
        {
            Char[] arrChar;
            Int32 intStartIndex;
            Int32 intEndIndex;
            Char charRev;            

            String strExp;

            try
            {
                #region パラメーター確認
                // An empty value is rejected; a one-character string is returned unchanged just
                // below, since it is its own reverse.
                if (IsNullValue(paramValue))
                {
                    throw new ExCommonParameter();
                }
                if (paramValue.Length < 2)
                {
                    return paramValue;
                }
                #endregion

                #region 逆順処理
                arrChar = paramValue.ToCharArray();
                intStartIndex = 0;
                intEndIndex = paramValue.Length - 1;

                // The do-while is entered only with a length of at least 2. The two indexes swap
                // the ends and move inward until they meet or cross: "abcde" swaps positions 0 and
                // 4, then 1 and 3, and stops with both indexes at 2, giving "edcba"; "ab" needs a
                // single swap.
                do
                {
                    // 文字を入れ替える
                    charRev = arrChar[intStartIndex];
                    arrChar[intStartIndex] = arrChar[intEndIndex];
                    arrChar[intEndIndex] = charRev;

                    intStartIndex++;
                    intEndIndex--;
                }
                while (intStartIndex < intEndIndex);

                return new String(arrChar);
                #endregion
            }
            catch (Exception objExp)
            {
                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion

        #region コネクション破棄処理
        /// <summary>
        /// コネクション破棄処理
        /// </summary>
        /// <param name="prmretConnect">[I/O]ClsCommonConnectText型オブジェクト</param>
        public static void CloseConnection(ref ClsCommonConnectText prmretConnect)
        {
            try
            {
                // A null reference does nothing. Otherwise Close is called through the
                // AClsCommonDBConnect type before Dispose, and the caller's variable is then set
                // to null through ref.
                if (prmretConnect != null)
                {
                    ((AClsCommonDBConnect)prmretConnect).Close();
                    prmretConnect.Dispose();
                    GC.ReRegisterForFinalize(prmretConnect);
                    prmretConnect = null;
                }
            }
            catch (Exception objExp)
            {
                String strExp;

                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion

        #region 指定文字数で分割
        /// <summary>
        /// 指定文字数で分割
        /// </summary>
        /// <param name="paramValue">[I/ ]対象文字</param>
        /// <param name="paramLength">[I/ ]分割文字数</param>
        /// <returns>分割後文字配列</returns>
        public static String[] StringLengthSplit(String paramValue, Int32 paramLength)
        {
            List<String> lstValue;
            String strTmp;

            String strExp;

            try
            {
                // An empty value and lengths below 1 are rejected; with a length of 0 the loop
                // below would never advance.
                if (IsNullValue(paramValue) || paramLength < 1)
                {
                    throw new ExCommonParameter();
                }

                lstValue = new List<String>();

                // i moves forward by paramLength each pass, and only the last piece can be
                // shorter. Example: "abcdefg" with 3 gives "abc", "def" and "g", because at i = 6
                // the length 7 is less than 9, so Substring(6, 1) is taken.
                for (Int32 i = 0; i < paramValue.Length; i += paramLength)
                {
                    strTmp = null;
                    if (paramValue.Length < (i + paramLength))
                    {
                        strTmp = paramValue.Substring(i, paramValue.Length - i);
                    }
                    else
                    {
                        strTmp = paramValue.Substring(i, paramLength);
                    }
                    lstValue.Add(strTmp);
                }

                return lstValue.ToArray();
            }
            catch (Exception objExp)
            {
                //例外メッセージ
                strExp = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                // The message is built the same way as in the other helpers, and the original
                // exception is kept as InnerException.
                strExp += Regex.Match(objExp.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strExp += @"エラー種類：" + objExp.GetType().Name + Environment.NewLine;
                strExp += @"--------------------------------------------------" + Environment.NewLine + objExp.Message;

                throw new Exception(strExp, objExp);
            }
        }
        #endregion
    }
}
