/*
 * Generates random passwords, fills a prefecture combo box, wraps the zip and 7zip compression
 * helpers, fetches web pages and files, and splits a file into numbered parts plus a batch file
 * that joins them again. The range overload of CreateRandomPassword picks a length and calls the
 * length overload, which builds the password one filtered character at a time from
 * Membership.GeneratePassword. Both download methods and the splitter work in a folder from
 * SClsCommonDirectory.GetPathWork, copy results to the target only at the end, and delete that
 * folder in finally. Every method catches any exception and rethrows a plain Exception whose
 * message starts with the method's location and the error type, keeping the original as
 * InnerException. Methods that create a helper object or stream release it in finally.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    ///  共通ユーティリティ（静的クラス）
    /// </summary>
    public static partial class SClsCommonUtil
    {
        /// <summary>
        ///  パスワードをランダムで作成
        /// </summary>
        /// <param name="paramMin">最少文字数</param>
        /// <param name="paramMax">最大文字数</param>
        /// <param name="paramPattern">パスワード文字パターン</param>
        /// <returns>パスワード</returns>
        public static string CreateRandomPassword(int paramMin, int paramMax, ZenvoLin.EnumCommon.PasswordPattern paramPattern = ZenvoLin.EnumCommon.PasswordPattern.ALL)
        {
            try
            {
                //パラメータのチェック
                paramMin = paramMin < 1 ? 1 : paramMin;
                // Only the minimum is raised to 1 and only the maximum is cut to 128, so the swap
                // can still leave a maximum over 128: (200, 300) becomes min 200, max 128, then
                // 128 and 200 after the swap, and the length overload cuts the result back to 128.
                paramMax = paramMax > 128 ? 128 : paramMax;
                if (paramMin > paramMax)
                {
                    int tmp = paramMin;
                    paramMin = paramMax;
                    paramMax = tmp;
                }

                int lc_Len = -1;
                if (paramMin != paramMax)
                {
                    //完全ランダム
                    int lc_RndLen = Random();
                    int lc_RangeLen = Math.Abs(paramMax - paramMin);
                    // This scales the range width by Random() / 10, with banker's rounding.
                    // Example: for a range of 8 to 16 (width 8) and Random() = 5, 8 * 5 / 10 = 4,
                    // giving a length of 12.
                    int lc_AddLen = System.Decimal.ToInt32(System.Decimal.Round(System.Decimal.Divide(lc_RangeLen * lc_RndLen, 10), 0, MidpointRounding.ToEven));
                    lc_Len = paramMin + lc_AddLen;
                }
                else
                {
                    //固定値
                    lc_Len = paramMin;
                }

                // Passing false stops the length overload from scaling this already chosen length
                // a second time; that overload still clamps it to 1..128.
                return CreateRandomPassword(lc_Len, false, paramPattern);
            }
            catch (Exception ex)
            {
                // The message is built from the "発生場所：" header with type and method name, the
                // trailing "行" and digits of the stack trace, the exception type name, a dashed
                // rule and the original message. It is thrown as a new System.Exception with the
                // original as InnerException, so a caller catching a specific type such as
                // ExCommonTimeout must look at InnerException.
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                // When the trimmed stack trace does not end in "行" and digits, Match returns an
                // unsuccessful match whose Value is an empty string, so the message just gets a
                // blank line there.
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
        }

        /// <summary>
        ///  パスワードをランダムで作成
        /// </summary>
        /// <param name="paramLen">必要とするパスワードの文字数</param>
        /// <param name="paramRandom">文字数をランダム化</param>
        /// <param name="paramPattern">パスワード文字パターン</param>
        /// <returns>パスワード</returns>
        public static string CreateRandomPassword(int paramLen = 128, bool paramRandom = false, ZenvoLin.EnumCommon.PasswordPattern paramPattern = ZenvoLin.EnumCommon.PasswordPattern.ALL)
        {
            // Clamped before the try, e.g. 0 becomes 1 and 500 becomes 128; with all defaults a
            // bare call yields a 128-character password of the default pattern.
            paramLen = paramLen < 1 ? 1 : paramLen > 128 ? 128 : paramLen;

            try
            {
                if (paramRandom)
                {
                    //文字数をランダム化
                    int lc_RndLen = Random() + 1;
                    // This scales the requested length by (Random() + 1) / 10, with banker's
                    // rounding. Example: length 20 with Random() = 5 gives 20 * 6 / 10 = 12. A
                    // result under 1 is raised to 1.
                    paramLen = System.Decimal.ToInt32(System.Decimal.Round(System.Decimal.Divide(paramLen * lc_RndLen, 10), 0, MidpointRounding.ToEven));
                    paramLen = paramLen < 1 ? 1 : paramLen;
                }

                string lc_RegPattern = null;
                // Each pattern is a negated character class, so Regex.Replace below deletes every
                // character outside the allowed set. The symbol ranges 0x21-0x2F, 0x3A-0x40,
                // 0x5B-0x60 and 0x7B-0x7E are the printable ASCII characters that are neither
                // letters nor digits.
                switch (paramPattern)
                {
                    case ZenvoLin.EnumCommon.PasswordPattern.ALPHABET:
                        lc_RegPattern = "[^a-zA-Z]";
                        break;

                    case ZenvoLin.EnumCommon.PasswordPattern.NUMBER:
                        lc_RegPattern = "[^\\d]";
                        break;

                    case ZenvoLin.EnumCommon.PasswordPattern.SYMBOL:
                        lc_RegPattern = "[^\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]";
                        break;

                    case ZenvoLin.EnumCommon.PasswordPattern.ALPHABET_NUMBER:
                        lc_RegPattern = "[^a-zA-Z\\d]";
                        break;

                    case ZenvoLin.EnumCommon.PasswordPattern.ALPHABET_SYMBOL:
                        lc_RegPattern = "[^a-zA-Z\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]";
                        break;

                    case ZenvoLin.EnumCommon.PasswordPattern.NUMBER_SYMBOL:
                        lc_RegPattern = "[^\\d\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]";
                        break;

                    // ALL has no case of its own, so it and any other value use
                    // SClsCommonInfo.GCST_PASSWORD_PATTERN, which Regex.Replace applies in the
                    // same way.
                    default:
                        //未指定
                        lc_RegPattern = SClsCommonInfo.GCST_PASSWORD_PATTERN;
                        break;
                }

                //パスワードを作る
                List<string> lc_PassWordList = new List<string>();
                // Holds the last character that survived the filter, whether it was kept or
                // dropped; empty until the first one.
                string lc_PrevHold = string.Empty;
                // Counts consecutive pairs of different characters from the same class; it decides
                // the drop rule below.
                int lc_SteadyCounter = 0;

                long lc_StartMilliSecond;
                long lc_NowMilliSecond;
                lc_StartMilliSecond = GetBootMilliSecond();
                lc_NowMilliSecond = lc_StartMilliSecond;
                // Each pass yields at most one candidate, and passes that give nothing or a
                // dropped character do not grow the list, so the loop can run many more times than
                // paramLen.
                while (lc_PassWordList.Count < paramLen)
                {
                    //暴走防止
                    if (Math.Abs(lc_NowMilliSecond - lc_StartMilliSecond) > 3000L)
                    {
                        // A narrow pattern such as SYMBOL discards most candidates and may need
                        // many passes; once GetBootMilliSecond has moved more than 3000 from its
                        // start value the loop gives up, and the catch below wraps this timeout.
                        throw new ZenvoLin.Class.Error.ExCommonTimeout(3000L);
                    }

                    //パスワードを生成し、NGパターンを削除
                    string lc_tmpStr = System.Text.RegularExpressions.Regex.Replace(System.Web.Security.Membership.GeneratePassword(1, 0), lc_RegPattern, string.Empty);
                    // GeneratePassword(1, 0) returns one character with no minimum of
                    // non-alphanumeric ones, so after the filter lc_tmpStr is that character or
                    // empty; an empty result leaves the list, lc_PrevHold and the counter
                    // untouched.
                    if (!IsNullValue(lc_tmpStr))
                    {
                        //保持
                        bool lc_IsAdd = true;
                        // The first character has nothing to compare with and is always added.
                        if (!IsNullValue(lc_PrevHold))
                        {
                            //同質判定
                            bool lc_IsSteady = false;
                            // An exact repeat of the previous character skips the class test,
                            // leaves lc_IsSteady false and so resets the counter to 0; only
                            // different characters of one class lengthen a run.
                            if (!lc_tmpStr.Equals(lc_PrevHold))
                            {
                                // Classes tested are digits, lowercase, uppercase and the same
                                // symbol ranges as above; a class matched by both characters marks
                                // the pair as steady.
                                string[] lc_RegChars = { "\\d", "[a-z]", "[A-Z]", "[\\x21-\\x2F\\x3A-\\x40\\x5B-\\x60\\x7B-\\x7E]" };
                                foreach (string lc_RegChar in lc_RegChars)
                                {
                                    if ((System.Text.RegularExpressions.Regex.IsMatch(lc_tmpStr, lc_RegChar) && System.Text.RegularExpressions.Regex.IsMatch(lc_PrevHold, lc_RegChar)))
                                    {
                                        lc_IsSteady = true;
                                        break;
                                    }
                                }
                            }

                            //同質なら + 
                            if (lc_IsSteady)
                            {
                                lc_SteadyCounter += 1;
                            }
                            else
                            {
                                lc_SteadyCounter = 0;
                            }

                            //同質がすぎるならダメ
                            if (lc_SteadyCounter > 2)
                            {
                                // The third steady pair in a row is dropped and the counter
                                // restarts, yet lc_PrevHold still takes the dropped character.
                                // Trace for a, b, c, d, e: b makes 1, c makes 2, d makes 3 and is
                                // dropped, e compares with d, makes 1 and is kept, giving "abce".
                                // With NUMBER, 1, 2, 3, 4 likewise loses the 4, but the loop still
                                // fills.
                                lc_IsAdd = false;
                                lc_SteadyCounter = 0;
                            }
                        }

                        //追加
                        if (lc_IsAdd)
                        {
                            lc_PassWordList.Add(lc_tmpStr);
                        }

                        //今回の値を保持
                        lc_PrevHold = lc_tmpStr;
                    }

                    lc_NowMilliSecond = GetBootMilliSecond();
                }

                // Each entry is a single character, so the result has exactly paramLen characters.
                return string.Join(string.Empty, lc_PassWordList.ToArray());
            }
            catch (Exception ex)
            {
                // When the range overload called this one, its own catch wraps this exception once
                // more, so the message carries two location headers.
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
        }

        /// <summary>
        ///  都道府県ComboBoxにセット
        /// </summary>
        /// <param name="prmretComboBox">コンボボックス</param>
        /// <param name="paramIsNotNull">NULL値セット</param>
        /// <param name="paramShowValue">値を表示</param>
        /// <param name="paramCodeIsName">コード値を名称と同様に扱う</param>
        public static void SetComboPref(ref System.Windows.Forms.ComboBox prmretComboBox, bool paramIsNotNull = true, bool paramShowValue = false, bool paramCodeIsName = false)
        {
            ClsCommonDataSourceConvert lc_Prefecture = null;
            try
            {
                if (prmretComboBox == null)
                {
                    throw new ZenvoLin.Class.Error.ExCommonParameter();
                }

                ClearControl(ref prmretComboBox);
                // BeginUpdate holds off redrawing while items load; the finally calls EndUpdate
                // whenever the box is non-null, including after a failure.
                prmretComboBox.BeginUpdate();
                // 47 entries in "code:name" form, with codes 01 to 47 kept as text so the leading
                // zeros stay.
                string[] lc_PrefectureArray =  { "01:北海道", "02:青森県", "03:岩手県", "04:宮城県", "05:秋田県", "06:山形県", "07:福島県", "08:茨城県", "09:栃木県", "10:群馬県", "11:埼玉県", "12:千葉県", "13:東京都", "14:神奈川県", "15:新潟県", "16:富山県", "17:石川県", "18:福井県", "19:山梨県", "20:長野県", "21:岐阜県", "22:静岡県", "23:愛知県", "24:三重県", "25:滋賀県", "26:京都府", "27:大阪府", "28:兵庫県", "29:奈良県", "30:和歌山県", "31:鳥取県", "32:島根県", "33:岡山県", "34:広島県", "35:山口県", "36:徳島県", "37:香川県", "38:愛媛県", "39:高知県", "40:福岡県", "41:佐賀県", "42:長崎県", "43:熊本県", "44:大分県", "45:宮崎県", "46:鹿児島県", "47:沖縄県" };
                lc_Prefecture = new ClsCommonDataSourceConvert();
                foreach (string lc_Pref in lc_PrefectureArray)
                {
                    // Splitting on ":" gives code and name, e.g. "13:東京都" gives "13" and "東京都";
                    // with paramCodeIsName the first argument to Add is "東京都" too, so both
                    // arguments are the name.
                    string[] lc_SpPref = Regex.Split(lc_Pref, ":");
                    string lc_Code = lc_SpPref[0];
                    string lc_Name = lc_SpPref[1];
                    lc_Prefecture.Add(paramCodeIsName ? lc_Name : lc_Code, lc_Name);
                }

                // paramIsNotNull and paramShowValue are passed through unchanged; what they do is
                // decided inside SetComboBox.
                lc_Prefecture.SetComboBox(ref prmretComboBox, paramIsNotNull, paramShowValue);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (prmretComboBox != null)
                {
                    prmretComboBox.EndUpdate();
                }

                // The data source is disposed whether SetComboBox succeeded or threw.
                if (lc_Prefecture != null)
                {
                    lc_Prefecture.Dispose();
                    System.GC.ReRegisterForFinalize(lc_Prefecture);
                    lc_Prefecture = null;
                }
            }
        }

        /// <summary>
        ///  7zipで圧縮
        /// </summary>
        /// <param name="paramTargetPath">圧縮対象</param>
        /// <param name="paramCompressPath">圧縮ファイル名</param>
        /// <param name="paramPassword">圧縮ファイルのパスワード(パスワードなし圧縮にはNULLを渡す)</param>
        /// <param name="paramSelf">自己解凍形式にする</param>
        public static void ZipCompress7(string paramTargetPath, string paramCompressPath = null, string paramPassword = null, bool paramSelf = false)
        {
            ClsCommon7zipCompress lc_Zip7 = null;
            try
            {
                // The target must be a non-empty path naming an existing file or directory;
                // paramCompressPath may be null here and is passed to Execute as is.
                if (IsNullValue(paramTargetPath) || (!SClsCommonFile.IsFile(paramTargetPath) && !SClsCommonDirectory.IsDirectory(paramTargetPath)))
                {
                	throw new ZenvoLin.Class.Error.ExCommonParameter();
                }
                lc_Zip7 = new ClsCommon7zipCompress();
                lc_Zip7.Execute(paramTargetPath, paramCompressPath, paramPassword, paramSelf);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_Zip7 != null)
                {
                    lc_Zip7.Dispose();
                    System.GC.ReRegisterForFinalize(lc_Zip7);
                    lc_Zip7 = null;
                }
            }
        }
        
        /// <summary>
        ///  7zipで圧縮
        /// </summary>
        /// <param name="paramTargetPath">圧縮対象</param>
        /// <param name="paramCompressPath">圧縮ファイル名</param>
        /// <param name="paramPassword">圧縮ファイルのパスワード(パスワードなし圧縮にはNULLを渡す)</param>
        /// <param name="paramSelf">自己解凍形式にする</param>
        public static void ZipCompress7(string[] paramTargetPath, string paramCompressPath, string paramPassword = null, bool paramSelf = false)
        {
            ClsCommon7zipCompress lc_Zip7 = null;
            try
            {
                // Unlike the single-path overload, this one requires paramCompressPath and only
                // checks that the array is non-null and non-empty; individual elements are handed
                // to Execute unchecked.
                if (paramTargetPath == null || paramTargetPath.Length < 1 || IsNullValue(paramCompressPath))
                {
                    throw new ZenvoLin.Class.Error.ExCommonParameter();
                }
                lc_Zip7 = new ClsCommon7zipCompress();
                lc_Zip7.Execute(paramTargetPath, paramCompressPath, paramPassword, paramSelf);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_Zip7 != null)
                {
                    lc_Zip7.Dispose();
                    System.GC.ReRegisterForFinalize(lc_Zip7);
                    lc_Zip7 = null;
                }
            }
        }

        /// <summary>
        ///  Zipで圧縮
        /// </summary>
        /// <param name="paramTargetPath">圧縮対象</param>
        /// <param name="paramCompressPath">圧縮ファイル名</param>
        /// <param name="paramPassword">圧縮ファイルのパスワード(パスワードなし圧縮にはNULLを渡す)</param>
        /// <param name="paramSelf">自己解凍形式にする</param>
        /// <param name="paramOverwrite">上書き(true:有 ※false:重複時はエラーにする)</param>
        /// <returns>成功時true</returns>
        public static bool ZipCompress(string paramTargetPath, string paramCompressPath, string paramPassword = null, bool paramSelf = false, bool paramOverwrite = true)
        {
            ClsCommonZipCompress lc_Zip = null;
            try
            {
                // Nothing is checked here; a null password goes to the constructor as is, and path
                // checks are left to ClsCommonZipCompress.
                lc_Zip = new ClsCommonZipCompress(paramPassword);
                lc_Zip.Add(paramTargetPath);
                // paramSelf chooses ExecuteSelf over Execute, and that call's bool is returned
                // directly; exceptions reach the caller wrapped by the catch, not as false.
                return paramSelf ? lc_Zip.ExecuteSelf(paramCompressPath, paramOverwrite) : lc_Zip.Execute(paramCompressPath, paramOverwrite);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_Zip != null)
                {
                    lc_Zip.Dispose();
                    System.GC.ReRegisterForFinalize(lc_Zip);
                    lc_Zip = null;
                }
            }
        }

        /// <summary>
        ///  Zipで圧縮
        /// </summary>
        /// <param name="paramTargetPath">圧縮対象</param>
        /// <param name="paramCompressPath">圧縮ファイル名</param>
        /// <param name="paramPassword">圧縮ファイルのパスワード(パスワードなし圧縮にはNULLを渡す)</param>
        /// <param name="paramSelf">自己解凍形式にする</param>
        /// <param name="paramOverwrite">上書き(true:有 ※false:重複時はエラーにする)</param>
        /// <returns>成功時true</returns>
        public static bool ZipCompress(string[] paramTargetPath, string paramCompressPath, string paramPassword = null, bool paramSelf = false, bool paramOverwrite = true)
        {
            ClsCommonZipCompress lc_Zip = null;
            try
            {
                lc_Zip = new ClsCommonZipCompress(paramPassword);
                // The whole array goes to one Add call before a single Execute or ExecuteSelf, so
                // every path is written under the one paramCompressPath.
                lc_Zip.Add(paramTargetPath);
                return paramSelf ? lc_Zip.ExecuteSelf(paramCompressPath, paramOverwrite) : lc_Zip.Execute(paramCompressPath, paramOverwrite);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_Zip != null)
                {
                    lc_Zip.Dispose();
                    System.GC.ReRegisterForFinalize(lc_Zip);
                    lc_Zip = null;
                }
            }
        }

        /// <summary>
        ///  Zipを解凍
        /// </summary>
        /// <param name="paramZipPath">Zipパス</param>
        /// <param name="paramOutputDir">出力フォルダパス</param>
        /// <param name="paramPassword">Zipのパスワード(パスワードなしにはNULLを渡す)</param>
        /// <param name="paramOverwrite">上書き(true:有 ※false:重複時はエラーにする)</param>
        /// <returns>成功時、解凍したファイルのパスリストを返却する。失敗時、nullを返却する。</returns>
        public static string[] ZipExpand(string paramZipPath, string paramOutputDir, string paramPassword = null, bool paramOverwrite = true)
        {
            ClsCommonZipExpand lc_Zip = null;
            try
            {
                lc_Zip = new ClsCommonZipExpand(paramPassword);
                // Execute's array is returned as is; an exception is wrapped and rethrown rather
                // than turned into a null result.
                return lc_Zip.Execute(paramZipPath, paramOutputDir, paramOverwrite);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_Zip != null)
                {
                    lc_Zip.Dispose();
                    System.GC.ReRegisterForFinalize(lc_Zip);
                    lc_Zip = null;
                }
            }
        }

        /// <summary>
        ///  HTMLソースを取得
        /// </summary>
        /// <param name="paramUrl">URL</param>
        /// <param name="paramEncoding">エンコードNULLならUTF8</param>
        /// <returns>HTMLソース</returns>
        public static string GetHTMLSource(string paramUrl, System.Text.Encoding paramEncoding = null)
        {
            System.Net.WebClient lc_wc = null;
            try
            {
                if (IsNullValue(paramUrl))
                {
                    throw new ZenvoLin.Class.Error.ExCommonParameter();
                }
                lc_wc = new System.Net.WebClient();
                // A null encoding falls back to SClsCommonInfo.GCST_ENCODE_UTF8; WebClient uses it
                // to turn the downloaded bytes into the returned string, so a page in another
                // encoding such as Shift_JIS needs that encoding passed in.
                lc_wc.Encoding = paramEncoding == null ? SClsCommonInfo.GCST_ENCODE_UTF8 : paramEncoding;
                return lc_wc.DownloadString(paramUrl);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_wc != null)
                {
                    lc_wc.Dispose();
                    System.GC.ReRegisterForFinalize(lc_wc);
                    lc_wc = null;
                }
            }
        }
        
        /// <summary>
        ///  URLからダウンロード
        /// </summary>
        /// <param name="paramUrl">ダウンロードURL</param>
        /// <param name="paramOuputPath">出力ファイルのフルパス（拡張子が異なる場合はダウンロードファイルの拡張子にする）</param>
        /// <param name="paramOverwrite">上書き可能にする</param>
        public static void GetHTMLDownload(string paramUrl, string paramOuputPath, bool paramOverwrite = true)
        {
            System.Net.WebClient lc_wc = null;
            string lc_PathWork = null;
            try
            {
                //パラメータのチェック
                if (IsNullValue(paramUrl) || IsNullValue(paramOuputPath))
                {
                	throw new ZenvoLin.Class.Error.ExCommonParameter();
                }

                //出力ファイルチェック
                Match lc_MC = Regex.Match(paramUrl, "/(?<NAME>[^/\\\\]{1,})$");
                // The download name is the URL's last segment, which may not contain "/" or "\",
                // e.g. ".../files/data.zip" gives "data.zip"; a URL ending in "/" fails here
                // before any folder or connection is made.
                if (lc_MC == null || lc_MC.Groups == null || !lc_MC.Success)
                {
                	throw new ZenvoLin.Class.Error.ExCommonSystem("ダウンロードファイル名が不明。");
                }
                string lc_DLFile = lc_MC.Groups["NAME"].Value;
                // The extension is the text after the last dot, e.g. "archive.tar.gz" gives "gz";
                // a name with no dot, or ending in a dot, fails.
                lc_MC = Regex.Match(lc_DLFile, "\\.(?<EXT>[^./\\\\]{1,})$");
                if (lc_MC == null || lc_MC.Groups == null || !lc_MC.Success)
                {
                	throw new ZenvoLin.Class.Error.ExCommonSystem("ダウンロードファイル拡張子が不明。");
                }
                string lc_DLExt = lc_MC.Groups["EXT"].Value;

                //出力パス
                if (Regex.IsMatch(paramOuputPath, "\\\\[^\\\\]{1,}\\.[^\\\\]{1,}$"))
                {
                	//ファイル指定
                	lc_MC = Regex.Match(paramOuputPath, "\\\\[^\\\\]{1,}\\.(?<EXT>[^\\\\]{1,})$");
                	// This branch takes paths whose last "\" segment has a dot followed by at
                	// least one character, e.g. C:\out\a.txt; with a download extension of zip the
                	// case-insensitive comparison below leaves a.ZIP alone and turns a.txt into
                	// a.zip.
                	if (lc_MC == null || lc_MC.Groups == null || !lc_MC.Success)
                	{
                		throw new ZenvoLin.Class.Error.ExCommonSystem("出力ファイル拡張子が不明。");
                	}
                	string lc_OutExt = lc_MC.Groups["EXT"].Value;
                	if (!lc_DLExt.ToLower().Equals(lc_OutExt.ToLower()))
                	{
                		//異なるならダウンロードしたファイルの拡張子に置換え
                		paramOuputPath = Regex.Replace(paramOuputPath, lc_OutExt + "$", lc_DLExt);
                	}
                }
                else if (paramOuputPath.EndsWith("."))
                {
                	//ファイル指定だが拡張子指定なし
                	paramOuputPath += lc_DLExt;
                }
                else
                {
                	//ファイルの指定だがドットなし
                	paramOuputPath = string.Format("{0}.{1}", paramOuputPath, lc_DLExt);
                }
                
                // The other branches add the download extension: C:\out\a. and C:\out\a both
                // become C:\out\a.zip. A path with no "\" at all, such as a.txt, never matched the
                // first test, becomes a.txt.zip and is rejected by the name check further down.
                // This existence check runs before any download, so a refused overwrite costs no
                // transfer.
                if (SClsCommonFile.IsFile(paramOuputPath) && !paramOverwrite)
                {
                    throw new ZenvoLin.Class.Error.ExCommonSystem("既存ファイルが存在。");
                }

                //作業パス
                lc_PathWork = SClsCommonDirectory.GetPathWork();
                if (IsNullValue(lc_PathWork) || !SClsCommonDirectory.IsDirectory(lc_PathWork))
                {
                    throw new ZenvoLin.Class.Error.ExCommonSystem("作業フォルダ取得に失敗。");
                }
                SClsCommonDirectory.PathSeparator(ref lc_PathWork, false);
                // The work copy keeps the output path's final name, e.g. C:\out\a.zip is
                // downloaded to the work folder as a.zip; a path without "\" fails here.
                lc_MC = Regex.Match(paramOuputPath, "\\\\(?<NAME>[^\\\\]{1,}\\.[^\\\\]{1,})$");
                if (lc_MC == null || lc_MC.Groups == null || !lc_MC.Success)
                {
                    throw new ZenvoLin.Class.Error.ExCommonSystem("ファイル名が不明。");
                }
                string lc_WorkPath = lc_PathWork + lc_MC.Groups["NAME"].Value;

                //直接でのダウンロードだと赤箱して「なんか壊れてた」となるので
                //ダウンロードしてからローカルコピーをする
                lc_wc = new System.Net.WebClient();
                // DownloadFile returns only after the whole file is written to the work folder, so
                // the output path is not touched until a download has completed.
                lc_wc.DownloadFile(paramUrl, lc_WorkPath);

                SClsCommonFile.FileCopy(lc_WorkPath, paramOuputPath, true, paramOverwrite);
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_wc != null)
                {
                    lc_wc.Dispose();
                    System.GC.ReRegisterForFinalize(lc_wc);
                    lc_wc = null;
                }

                if (!IsNullValue(lc_PathWork) && SClsCommonDirectory.IsDirectory(lc_PathWork))
                {
                    SClsCommonDirectory.DirectoryDelete(lc_PathWork, true, false);
                }
            }
        }

        /// <summary>
        ///  URLからダウンロード
        /// </summary>
        /// <param name="paramUrl">ダウンロードURL</param>
        /// <param name="paramOutputDir">出力ディレクトリ名称</param>
        /// <param name="paramOverwrite">上書き可能にする</param>
        /// <param name="paramIgnore">エラーを無視</param>
        /// <returns>ダウンロードファイル数</returns>
        public static int GetHTMLDownload(string[] paramUrl, string paramOutputDir, bool paramOverwrite = true, bool paramIgnore = true)
        {
            System.Net.WebClient lc_wc = null;
            string lc_PathWork = null;

            try
            {
                //パラメータのチェック
                if (paramUrl == null || paramUrl.Length < 1 || IsNullValue(paramOutputDir) || !SClsCommonDirectory.IsDirectory(paramOutputDir))
                {
                    throw new ZenvoLin.Class.Error.ExCommonParameter();
                }
                SClsCommonDirectory.PathSeparator(ref paramOutputDir, false);

                //作業パス
                lc_PathWork = SClsCommonDirectory.GetPathWork();
                if (IsNullValue(lc_PathWork) || !SClsCommonDirectory.IsDirectory(lc_PathWork))
                {
                    throw new ZenvoLin.Class.Error.ExCommonSystem("作業フォルダ取得に失敗。");
                }
                SClsCommonDirectory.PathSeparator(ref lc_PathWork, false);

                // One WebClient serves every URL in turn.
                lc_wc = new System.Net.WebClient();
                foreach (string lc_Url in paramUrl)
                {
                    // Null or empty entries are skipped silently, even when paramIgnore is false.
                    if (!IsNullValue(lc_Url))
                    {
                        // Unlike the single-URL overload, the name must hold a dot with text after
                        // it and may contain "\", e.g. ".../a/readme" fails while
                        // ".../a/readme.txt" gives "readme.txt"; with paramIgnore a failing URL is
                        // just skipped.
                        Match lc_MC = Regex.Match(lc_Url, "/(?<NAME>[^/]{1,}\\.[^/]{1,})$");
                        if (lc_MC == null || lc_MC.Groups == null || !lc_MC.Success)
                        {
                            if (!paramIgnore)
                            {
                                throw new ZenvoLin.Class.Error.ExCommonSystem("ダウンロードファイル名が不明。");
                            }
                        }
                        else
                        {
                            string lc_DLName = lc_MC.Groups["NAME"].Value;
                            // Two URLs ending in the same name share this work file, so the later
                            // download is written over the earlier one and only one file is
                            // counted.
                            string lc_PathWorkFile = lc_PathWork + lc_DLName;

                            //直接でのダウンロードだと赤箱して「なんか壊れてた」となるので
                            //ダウンロードしてからローカルコピーをする
                            try
                            {
                                lc_wc.DownloadFile(lc_Url, lc_PathWorkFile);
                            }
                            catch (Exception exDown)
                            {
                                // With paramIgnore a failed download moves on to the next URL;
                                // otherwise the error leaves the loop and, through the outer
                                // catch, ends the call before anything is copied to the output
                                // folder.
                                if (paramIgnore)
                                {
                                    System.GC.ReRegisterForFinalize(exDown);
                                    exDown = null;
                                    continue;
                                }
                                else
                                {
                                    throw exDown;
                                }
                            }
                        }
                    }
                }

                // The count returned is the number of files FindFile finds in the work folder with
                // "?*.?*", not the number of URLs given; URLs skipped for a bad name add nothing.
                string[] lc_DLFile = SClsCommonFile.FindFile(lc_PathWork, "?*.?*", false);
                if (lc_DLFile == null || lc_DLFile.Length < 1)
                {
                    // Zero is returned, not an error, when no file reached the work folder.
                    return 0;
                }

                foreach (string lc_Path in lc_DLFile)
                {
                    string lc_OutPath = paramOutputDir + SClsCommonFile.GetName(lc_Path, true);
                    // With paramOverwrite false an existing target stops the loop, and files
                    // copied before it stay in the output folder.
                    if (SClsCommonFile.IsFile(lc_OutPath) && !paramOverwrite)
                    {
                        throw new ZenvoLin.Class.Error.ExCommonSystem("既存ファイルが存在。");
                    }

                    SClsCommonFile.FileCopy(lc_Path, lc_OutPath, true, paramOverwrite);
                }

                return lc_DLFile.Length;
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                if (lc_wc != null)
                {
                    lc_wc.Dispose();
                    System.GC.ReRegisterForFinalize(lc_wc);
                    lc_wc = null;
                }

                if (!IsNullValue(lc_PathWork) && SClsCommonDirectory.IsDirectory(lc_PathWork))
                {
                    SClsCommonDirectory.DirectoryDelete(lc_PathWork, true, false);
                }
            }
        }
        
        /// <summary>
        ///   ファイルを分割してバッチ結合ファイルを作る
        /// </summary>
        /// <param name="paramTargetPath">分割対象パス</param>
        /// <param name="paramOutputDir">出力ディレクトリ</param>
        /// <param name="paramSplitByteSize">1ファイルあたり約___バイト(1MByte以上のみ)</param>
        public static void CreateFileJoinBatchSize(string paramTargetPath, string paramOutputDir, long paramSplitByteSize)
        {
            string lc_PathWork = null;
            System.IO.FileStream lc_FileStrmSource = null;
            System.IO.FileStream lc_FileStrmOut = null;
            System.IO.StreamWriter lc_StreamBat = null;
            // Collects the bare part names in creation order, then the batch name; the batch joins
            // parts in this order and the final loop copies every entry to the output folder.
            List<string> lc_FileList = new List<string>();

            try
            {
                //基本チェック
                if (IsNullValue(paramTargetPath) || !SClsCommonFile.IsFile(paramTargetPath) || IsNullValue(paramOutputDir) || !SClsCommonDirectory.IsDirectory(paramOutputDir) || paramSplitByteSize < 1L)
                {
                    throw new ZenvoLin.Class.Error.ExCommonParameter();
                }
                else if (paramSplitByteSize < 1024 * 1024)
                {
                    // 1024 * 1024 = 1048576 bytes is the smallest split size accepted; a bad path
                    // or a size below 1 is reported first as ExCommonParameter.
                    throw new ZenvoLin.Class.Error.ExCommonSystem("分割サイズが1MByte未満です。");
                }
                SClsCommonDirectory.PathSeparator(ref paramOutputDir, false);

                // A file of exactly paramSplitByteSize passes this check and yields a single part.
                if (SClsCommonFile.GetSize(paramTargetPath) < paramSplitByteSize)
                {
                    throw new ZenvoLin.Class.Error.ExCommonSystem("分割対象ファイルサイズが分割サイズ未満です。");
                }

                //作業パス
                lc_PathWork = SClsCommonDirectory.GetPathWork();
                if (IsNullValue(lc_PathWork) || !SClsCommonDirectory.IsDirectory(lc_PathWork))
                {
                    throw new ZenvoLin.Class.Error.ExCommonSystem("作業用フォルダが不明。");
                }
                SClsCommonDirectory.PathSeparator(ref lc_PathWork, false);

                string lc_SourcePath = paramTargetPath;
                string lc_SourceWorkPath = lc_PathWork + SClsCommonFile.GetName(lc_SourcePath, true);
                // Parts are cut from this copy and, with the batch, built inside the work folder;
                // the output folder receives nothing until the final copy loop.
                SClsCommonFile.FileCopy(lc_SourcePath, lc_SourceWorkPath, false, true);

                //分割ファイルの作成
                lc_FileStrmSource = new System.IO.FileStream(lc_SourceWorkPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Part numbers start at 1 and use format "000", giving name.001, name.002 and so
                // on; past 999 they grow to four digits.
                int lc_FileNameIdx = 0;
                long lc_ByteCounter = 0;
                long NowTimer;
                long PrevTimer;
                NowTimer = GetMilliSecond();
                PrevTimer = NowTimer;
                while (true)
                {
                    //暴走防止
                    if (Math.Abs(PrevTimer - NowTimer) > System.Int32.MaxValue)
                    {
                        // PrevTimer keeps the value taken before the loop, so this compares the
                        // time since the loop began, as counted by GetMilliSecond, with
                        // Int32.MaxValue.
                        throw new ZenvoLin.Class.Error.ExCommonTimeout(System.Int32.MaxValue);
                    }

                    byte[] lc_wbyte = null;
                    // Each pass first counts a full 9216-byte buffer toward the current part; when
                    // that would pass the split size, the buffer shrinks to what is left of the
                    // part.
                    lc_ByteCounter += 9216;
                    if (lc_ByteCounter > paramSplitByteSize)
                    {
                        // For 1048576: after 113 reads the counter is 1041408; the 114th pass
                        // makes it 1050624, so the length is 9216 - 2048 = 7168, and 1041408 +
                        // 7168 = 1048576 exactly. The counter before a pass never exceeds the
                        // split size, so this length is never negative.
                        int lc_SplitBufferLength = 9216 - (int)Math.Abs(lc_ByteCounter - paramSplitByteSize);

                        //分割サイズが満たない場合は次ファイルに持ち越し
                        if (lc_SplitBufferLength < 1)
                        {
                            //終了
                            CloseStream(ref lc_FileStrmOut);

                            //バッファを確保
                            lc_wbyte = new byte[9216];
                            // Zero left means the part reached the split size exactly on the
                            // previous pass, which happens when the split size is a multiple of
                            // 9216; the part is closed here and the counter starts the next part
                            // at 9216 for the full buffer read now.
                            lc_ByteCounter = 9216;
                        }
                        else
                        {
                            // A counter of 0 marks the part as full after this read; the check
                            // after writing closes it, and the next pass starts a new part at
                            // 9216.
                            lc_ByteCounter = 0;
                            //バッファを分割サイズに合わせる
                            lc_wbyte = new byte[lc_SplitBufferLength];
                        }
                    }
                    else
                    {
                        //バッファを確保
                        lc_wbyte = new byte[9216];
                    }

                    int intReadByte = lc_FileStrmSource.Read(lc_wbyte, 0, lc_wbyte.Length);
                    if (intReadByte < 1)
                    {
                        break;
                    }
                    else
                    {
                        // A part file is opened only after bytes were read, so no empty part
                        // appears when the file ends on a part boundary; a read of zero bytes has
                        // already ended the loop.
                        if (lc_FileStrmOut == null)
                        {
                            lc_FileNameIdx += 1;
                            string lc_FileNameOnly = string.Format("{0}.{1}", SClsCommonFile.GetName(lc_SourcePath, false), lc_FileNameIdx.ToString("000"));
                            string lc_FilePath = lc_PathWork + lc_FileNameOnly;
                            // CreateNew throws if a file with this part name already exists in the
                            // work folder.
                            lc_FileStrmOut = new System.IO.FileStream(lc_FilePath, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write);
                            lc_FileList.Add(lc_FileNameOnly);
                        }

                        lc_FileStrmOut.Write(lc_wbyte, 0, intReadByte);

                        if (lc_ByteCounter < 1)
                        {
                            //分割サイズに満つ
                            CloseStream(ref lc_FileStrmOut);
                        }
                    }

                    NowTimer = GetMilliSecond();
                }

                // The last part, usually shorter than the split size, is closed before the batch
                // is built; the finally calls CloseStream again on the same references.
                CloseStream(ref lc_FileStrmSource);
                CloseStream(ref lc_FileStrmOut);

                // Percent step per part, e.g. 3 parts give 33 and the batch shows 33% and 66%; 7
                // parts give 14; more than 100 parts give 0.
                int intProgIndex = (int)Math.Floor(100m / lc_FileList.Count);

                //結合バッチ作
                string lc_BatFileBaseName = string.Format("ファイル結合({0}){1}", SClsCommonFile.GetName(lc_SourcePath, false), DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                // The base name holds the GetName(..., false) result and a timestamp down to the
                // millisecond, so repeated runs give different batch and log names.
                string lc_BatFileBat = lc_BatFileBaseName + ".bat";
                // The & is escaped only for the log name in the SET command. The .bat name, and the
                // log name in the closing DEL, are only used inside quotes.
                string lc_BatFileLog = lc_BatFileBaseName.Replace("&", "^&") + ".log";

                List<string> lc_BatLines = new List<string>();
                lc_BatLines.Add("@ECHO OFF");
                lc_BatLines.Add("COLOR 79");                                                                                                         //文字青　背景灰色
                // ^( and ^) escape the parentheses so cmd prints them in the title.
                lc_BatLines.Add("TITLE ■ファイル結合^(サイズ指定^)■");
                lc_BatLines.Add("ECHO しばらくお待ち下さい.....");                                                                                        //お待ち下さい
                lc_BatLines.Add("ECHO.");
                // Every path in the batch starts with .\, so it must run with the folder holding
                // the parts and the batch as its current folder.
                lc_BatLines.Add(string.Format("SET LOG_FILE=.\\{0}", lc_BatFileLog));                                                               //ログファイル
                lc_BatLines.Add("SET WORK_DIR=.\\work");                                                                                                //分割ファイル移転先ワークフォルダ
                // Any old work folder is wiped and recreated, then hidden with ATTRIB +H.
                lc_BatLines.Add("IF EXIST #DC#%WORK_DIR%#DC# (RMDIR /S /Q #DC#%WORK_DIR%#DC#>NUL)");                                                //ワークフォルダ存在する場合は削除
                lc_BatLines.Add("IF NOT EXIST #DC#%WORK_DIR%#DC# (MKDIR #DC#%WORK_DIR%#DC#>NUL)");                                                  //ワークフォルダ再作成
                lc_BatLines.Add("ATTRIB +H #DC#%WORK_DIR%#DC#>NUL");                                                                                //ワークフォルダを隠しへ
                // This first COPY writes the log with >, starting it fresh, while later lines
                // append with >>; each COPY is binary (/B) and verified (/V), and a failure jumps
                // to :JOIN_END.
                lc_BatLines.Add(string.Format("COPY /B /V /Y #DC#.\\{0}#DC# #DC#%WORK_DIR%\\{0}#DC#>#DC#%LOG_FILE%#DC# || GOTO JOIN_END", lc_FileList[0]));         //ファイル複製
                // The part is deleted only after its copy succeeded, since a failed COPY has
                // already jumped away.
                lc_BatLines.Add(string.Format("DEL /F #DC#.\\{0}#DC#>>#DC#%LOG_FILE%#DC#", lc_FileList[0]));                                        //複製元削除


                // For parts a.001, a.002, a.003: a.001 sits in work; pass 1 joins it with .\a.002
                // into work\a.002 and deletes work\a.001 and .\a.002; pass 2 builds work\a.003 the
                // same way, so the running file is always named after the last part joined.
                for (int intFileLoop = 1; intFileLoop < lc_FileList.Count; intFileLoop++)
                {
                    //現在の進捗
                    lc_BatLines.Add(string.Format("ECHO [{0}%%]", (intProgIndex * intFileLoop).ToString("##0")));                                    //進捗
                    // The ECHO above writes %% so the batch prints a single %; in this COPY, +
                    // concatenates the running file and the next part in binary into a new file.
                    lc_BatLines.Add(string.Format("COPY /B /V /Y #DC#%WORK_DIR%\\{0}#DC#+#DC#.\\{1}#DC# #DC#%WORK_DIR%\\{1}#DC#>>#DC#%LOG_FILE%#DC# || GOTO JOIN_END", lc_FileList[intFileLoop - 1], lc_FileList[intFileLoop]));  //ファイル結合
                    lc_BatLines.Add(string.Format("DEL /F #DC#%WORK_DIR%\\{0}#DC#>>#DC#%LOG_FILE%#DC#", lc_FileList[intFileLoop - 1]));                //結合元ワーク削除
                    lc_BatLines.Add(string.Format("DEL /F #DC#.\\{0}#DC#>>#DC#%LOG_FILE%#DC#", lc_FileList[intFileLoop]));                                //結合元カレント削除
                }

                // The fully joined file is copied back under the source's full name from
                // GetName(..., true), into the folder where the parts were.
                lc_BatLines.Add(string.Format("COPY /B /V /Y #DC#%WORK_DIR%\\{0}#DC# #DC#.\\{1}#DC#>>#DC#%LOG_FILE%#DC# || GOTO JOIN_END", lc_FileList[lc_FileList.Count - 1], SClsCommonFile.GetName(lc_SourcePath, true)));
                lc_BatLines.Add("IF EXIST #DC#%WORK_DIR%#DC# (RMDIR /S /Q #DC#%WORK_DIR%#DC#>NUL)");                                                //ワークフォルダを削除
                // A failed COPY jumps here past every later DEL and the RMDIR, so the parts and
                // the work folder are kept, and its ERRORLEVEL becomes RESULT.
                lc_BatLines.Add(":JOIN_END");
                lc_BatLines.Add("SET /A RESULT=%ERRORLEVEL%");
                lc_BatLines.Add("ECHO ERROR:%RESULT%>>#DC#%LOG_FILE%#DC#");
                lc_BatLines.Add("ECHO.");
                // A nonzero result shows the code and waits at PAUSE, keeping the log and the
                // batch.
                lc_BatLines.Add("IF #DC#%RESULT%#DC# NEQ #DC#0#DC# (");
                lc_BatLines.Add(string.Format("{0}COLOR 4E", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                lc_BatLines.Add(string.Format("{0}ECHO 結合エラー[%RESULT%]", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                lc_BatLines.Add(string.Format("{0}PAUSE", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                lc_BatLines.Add(") ELSE (");
                lc_BatLines.Add(string.Format("{0}COLOR 1B", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                lc_BatLines.Add(string.Format("{0}ECHO 結合が完了しました。", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                lc_BatLines.Add(string.Format("{0}PING -n 1 -w 2000 #DC#localhost.%RANDOM%.%RANDOM%.%RANDOM%#DC#>NUL", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                lc_BatLines.Add(string.Format("{0}COLOR 01", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB));
                // On success the batch deletes its log and then its own file.
                lc_BatLines.Add(string.Format("{0}DEL /F #DC#.\\{1}#DC#>NUL", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB, lc_BatFileBaseName + ".log"));
                lc_BatLines.Add(string.Format("{0}DEL /F #DC#.\\{1}#DC#>NUL", ZenvoLin.Class.Static.SClsCommonInfo.GCST_CHAR_TAB, lc_BatFileBat));
                lc_BatLines.Add(")");
                lc_BatLines.Add("COLOR");
                // EXIT hands RESULT on as the exit code of cmd.
                lc_BatLines.Add("EXIT %RESULT%");

                string lc_BatFilePath = lc_PathWork + lc_BatFileBat;
                lc_StreamBat = SClsCommonFile.FileOpenWrite(lc_BatFilePath, false, false, false);
                // Every #DC# becomes SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION here, so the batch
                // is written with real quotes; lines are joined with Environment.NewLine.
                lc_StreamBat.WriteLine(string.Join(Environment.NewLine, lc_BatLines.ToArray()).Replace("#DC#", SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION));
                CloseStream(ref lc_StreamBat);

                // The batch is listed after the parts so the copy loop sends it along; the log
                // only comes into being when the batch runs.
                lc_FileList.Add(lc_BatFileBat);

                //LogFileは移転しない

                foreach (string lc_FileElem in lc_FileList)
                {
                    //出力ディレクトリにコピー
                    lc_SourcePath = lc_PathWork + lc_FileElem;
                    // Each part and the batch go to the output folder under the same name;
                    // lc_SourcePath is reused here and no longer holds the target path.
                    string lc_CopyPath = paramOutputDir + lc_FileElem;
                    SClsCommonFile.FileCopy(lc_SourcePath, lc_CopyPath, true, true);
                }
            }
            catch (Exception ex)
            {
                string lc_Message;
                lc_Message = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                lc_Message += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine;
                lc_Message += "エラー種類：" + ex.GetType().Name + System.Environment.NewLine;
                lc_Message += "--------------------------------------------------" + System.Environment.NewLine;
                lc_Message += ex.Message;
                throw new Exception(lc_Message, ex);
            }
            finally
            {
                // Streams are closed again in case an exception left one open, then the work
                // folder with the copy, parts and batch is deleted; files already copied to the
                // output folder remain.
                CloseStream(ref lc_FileStrmSource);
                CloseStream(ref lc_FileStrmOut);
                CloseStream(ref lc_StreamBat);

                if (!IsNullValue(lc_PathWork) && SClsCommonDirectory.IsDirectory(lc_PathWork))
                {
                    SClsCommonDirectory.DirectoryDelete(lc_PathWork, true, false);
                }
            }
        }
    }
}
