/*
 * Utility members of SClsCommonUtil: a reversible digit encoding for passwords, remote session and
 * clock queries run through cmd.exe, DataTable sorting, image byte conversion and comparison,
 * byte-pattern guessing of Japanese text encodings, form visibility and random digits. The
 * password methods share SClsCommonInfo's keyword and three-digit width. PasswordEncode emits one
 * three-digit code per character plus a check digit, and PasswordDecode reverses that;
 * PasswordDecode2 first writes the codes as raw bytes to a work file, runs
 * SClsCommonFile.FileDecode on it and hands the text read back to PasswordDecode. The remote and
 * network methods each validate a host name, ping it, start a hidden ComSpec process, read its
 * standard output, parse it with regular expressions and kill the process in finally. Every method
 * turns any failure into a new Exception whose message names the method, the trailing 行 part of
 * the stack trace, the exception type and the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.ServiceProcess;
using System.Security.Cryptography;
using IWshRuntimeLibrary;
using ZenvoLin.Class.Error;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// 共通機能(共通担当)
    /// </summary>
    public static partial class SClsCommonUtil
    {
        #region 共通機能(パスワード暗号化/復号化)
        #region パスワード暗号化(暗号化文字列を返す)
        /// <summary>
        /// パスワード暗号化機能
        /// </summary>
        /// <param name="paramPassword">パスワード文字列</param>
        /// <returns>暗号化された文字列</returns>
        public static string PasswordEncode(string paramPassword)
        {
            try
            {
                // Format pattern from StringRepeat, used below as the custom numeric format for
                // each code. PasswordDecode reads the codes back in fixed slices of
                // ICST_USER_PASSWORD_SPLIT_LEN (3) digits, so this pattern must always produce
                // exactly that many digits per character or decoding will misalign.
                string stringMaxByteLen = SClsCommonUtil.StringRepeat(SClsCommonInfo.ICST_USER_PASSWORD_SPLIT_LEN, "0");
                string encodePassword = string.Empty;
                // Starts at -1 because the loop increments before use, so the first password
                // character is paired with keyword index 0; PasswordDecode starts the same way and
                // the two must step identically.
                int keyword_position = -1;

                // A null password is a parameter error; like every other failure it is rewrapped
                // by the catch below, so callers see a plain Exception whose InnerException is the
                // ExCommonParameter.
                if (SClsCommonUtil.IsNullValue(paramPassword))
                {//NULLｴﾗｰ
                    throw new ExCommonParameter();
                }
                // If input is limited to 0x21–0x7E, as GCST_PASSWORD_PATTERN describes, the
                // largest sum below is 0x7E plus 'v' (126 + 118 = 244). That fits the three-digit
                // slot and also a single byte, which PasswordDecode2 relies on when it parses each
                // group with Byte.TryParse.
                if (!SClsCommonUtil.IsPasswordValidChar(paramPassword))
                {//文字検査NGの場合
                    throw new ExCommonSystem("半角英数字、記号以外の文字列が含まれています。");
                }

                for (int paramPassword_position = 0; paramPassword_position < paramPassword.Length; paramPassword_position++)
                {
                    //--------------------------------------------------
                    //キーワード文字列を1つずらす
                    //--------------------------------------------------
                    keyword_position++;
                    // Wraps the index after the last keyword character. With the eight-character
                    // keyword, the ninth password character pairs with keyword index 0 again, the
                    // tenth with index 1, and so on.
                    keyword_position = keyword_position < SClsCommonInfo.ICST_USER_PASSWORD_KEYWORD.Length ? keyword_position : 0;

                    //--------------------------------------------------
                    //文字列の取得
                    //--------------------------------------------------
                    string keyWord = SClsCommonInfo.ICST_USER_PASSWORD_KEYWORD.Substring(keyword_position, 1);
                    // The keyword character's UTF-16 value as an int, e.g. 'Z' gives 90.
                    int keyWordInt = keyWord.ToCharArray()[0];
                    string password = paramPassword.Substring(paramPassword_position, 1);
                    int passwordInt = password.ToCharArray()[0];

                    // Adds the keyword and password code points. For example, 'A' (65) under 'Z'
                    // (90) gives 155 and is appended as "155". A two-character password therefore
                    // yields six digits before the check digit is added.
                    int encodePasswordInt = keyWordInt + passwordInt;

                    encodePassword += encodePasswordInt.ToString(stringMaxByteLen);
                }

                //--------------------------------------------------
                //チェックディジット算出
                //--------------------------------------------------
                string checkDigit = SClsCommonUtil.GetCheckDigit(encodePassword);

                // GetCheckDigit must return exactly one decimal digit. Both decoders rely on the
                // encoded string being 3n code digits plus that single trailing digit, e.g. a
                // three-character password gives 9 + 1 = 10 digits.
                if(SClsCommonUtil.IsNullValue(checkDigit) || ! Regex.IsMatch(checkDigit, @"^\d$")){
                    throw new ExCommonSystem("チェックディジット取得に失敗。");
                }

                //最終的に取得したパスワードを返します。
                return encodePassword + checkDigit;
            }
            catch (Exception ex)
            {
                // Rebuilds the failure as a plain Exception. The message holds the method name
                // from reflection, the text matching 行 followed by digits at the end of the
                // trimmed stack trace (empty when there is no such text), the exception type name,
                // a separator and the original message. The original exception is kept as
                // InnerException so its type and details can still be inspected.
                string strException = String.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                
                // Callers therefore only ever receive System.Exception from this method, never
                // ExCommonParameter or ExCommonSystem directly. When one of these utilities calls
                // another, the inner message gets wrapped a second time.
                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region パスワード復号化(復号化文字列を返す-2)
        /// <summary>
        /// パスワード復号化機能-2(バイトキー対応)
        /// </summary>
        /// <param name="paramEncodePassword">暗号化パスワード</param>
        /// <returns>復号化された文字列</returns>
        public static string PasswordDecode2(string paramEncodePassword)
        {
            //--------------------------------------------------
            //変数定義
            //--------------------------------------------------
            string strWorkFolderPath = null;
            // Both streams are declared outside try so finally can close them on every path,
            // including an early throw before either one is opened.
            FileStream fsWorkFilePath = null;
            StreamReader srWorkFilePath = null;

            try
            {
                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if(SClsCommonUtil.IsNullValue(paramEncodePassword) || !Regex.IsMatch(paramEncodePassword, @"^\d{1,}$")){
                    // Reached for null, or for any string containing a character other than 0–9.
                    throw new ExCommonParameter();
                }

                //--------------------------------------------------
                //暗号化文字列検査
                //--------------------------------------------------
                //暗号化文字列で使用している文字列の桁長さ
                int targetLen = Byte.MaxValue.ToString("0").Length;

                //暗号化文字列を末まで3バイトで分割できるか
                int intRemainder = -1;
                // targetLen is the digit count of Byte.MaxValue, so "255".Length = 3. DivRem
                // requires at least one full group and exactly one leftover digit. Length 7 gives
                // quotient 2 and remainder 1 and passes; length 6 gives remainder 0 and fails;
                // length 1 gives quotient 0 and fails.
                if( Math.DivRem(paramEncodePassword.Length, targetLen, out intRemainder) < 1 || intRemainder != 1){
                    throw new ExCommonSystem("桁が不正。");
                }

                //--------------------------------------------------
                //チェックディジット検査
                //--------------------------------------------------
                //チェックディジットを取得
                string aCheckDigit = paramEncodePassword.Substring(paramEncodePassword.Length - 1, 1);

                //実際のチェックディジットを取得
                string bCheckDigit = SClsCommonUtil.GetCheckDigit(paramEncodePassword.Substring(0, paramEncodePassword.Length - 1));

                // The last digit is the stored check digit. It must equal GetCheckDigit computed
                // over all the preceding digits, otherwise nothing is decoded and no work file is
                // created.
                if(SClsCommonUtil.IsNullValue(bCheckDigit) || ! aCheckDigit.Equals(bCheckDigit)){
                    throw new ExCommonSystem("チェックディジット不正。");
                }

                //--------------------------------------------------
                //暗号化文字列分割(10進数)
                //--------------------------------------------------
                string[] arrCodes = SClsCommonUtil.StringLengthSplit(paramEncodePassword.Substring(0, paramEncodePassword.Length - 1), targetLen);

                // StringLengthSplit is given the 3n code digits without the check digit and the
                // width 3. Each piece is then parsed as one byte, so e.g. "155201" is meant to
                // become "155" and "201".
                if(arrCodes == null || arrCodes.Length < 1){
                    throw new ExCommonSystem("分割失敗。");
                }

                //--------------------------------------------------
                //バイトコードに変換
                //--------------------------------------------------
                List<byte> listCode = new List<byte>();

                foreach(string strCode in arrCodes){
                    byte buff10 = 0;

                    // Byte.TryParse rejects any group above 255, e.g. "256". A digit string that
                    // PasswordDecode would accept can therefore still fail here.
                    if( ! Byte.TryParse(strCode, out buff10)){
                        throw new ExCommonSystem("型変換に失敗。");
                    }

                    listCode.Add(buff10);
                }

                //--------------------------------------------------
                //作業フォルダ取得
                //--------------------------------------------------
                strWorkFolderPath = SClsCommonDirectory.GetPathWork();

                // GetPathWork supplies the folder for the temporary file. The folder must already
                // exist because the file is created directly inside it and nothing here creates
                // it.
                if(SClsCommonUtil.IsNullValue(strWorkFolderPath) || !SClsCommonDirectory.IsDirectory(strWorkFolderPath)){
                    throw new ExCommonSystem("作業用フォルダが不明。");
                }

                //区切り文字を後ろに付ける
                SClsCommonDirectory.PathSeparator(ref strWorkFolderPath, false);

                //--------------------------------------------------
                //ファイルパス生成
                //--------------------------------------------------
                string strWorkFilePath = strWorkFolderPath + "" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt";

                //--------------------------------------------------
                //ファイル出力(バイナリで出力)
                //--------------------------------------------------
                fsWorkFilePath = new FileStream(strWorkFilePath, FileMode.Create, FileAccess.Write);
                // Writes the parsed values as raw bytes, one byte per three-digit group. The file
                // is named from the current time down to the millisecond, inside the work folder.
                fsWorkFilePath.Write(listCode.ToArray(), 0, listCode.Count);
                // Closed immediately so the bytes are flushed and the handle released before
                // FileDecode and FileOpenRead open the same path.
                SClsCommonUtil.CloseStream(ref fsWorkFilePath);

                //--------------------------------------------------
                //ファイルデコード
                //--------------------------------------------------
                string[] decode = {string.Empty, string.Empty};
                // FileDecode receives the work file path and ICST_USER_PASSWORD_KEYWORD. The text
                // read back afterwards must satisfy PasswordDecode: digits only, a length of 3n+1
                // and a matching check digit. Otherwise that call throws and the error is wrapped
                // here as well.
                SClsCommonFile.FileDecode(strWorkFilePath, SClsCommonInfo.ICST_USER_PASSWORD_KEYWORD, ref decode);

                //--------------------------------------------------
                //ファイル入力
                //--------------------------------------------------
                srWorkFilePath = SClsCommonFile.FileOpenRead(strWorkFilePath, true, false);

                //--------------------------------------------------
                //復号化処理
                //--------------------------------------------------
                return SClsCommonUtil.PasswordDecode(srWorkFilePath.ReadToEnd());
            }
            catch (Exception ex)
            {
                // Same wrapping as the other methods. The catch runs before finally, so the work
                // folder is only removed after the wrapped exception has been built.
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
            finally
            {
                // Streams are closed before the folder is handed to DirectoryDelete, because an
                // open handle on the work file would keep it in use and block removal.
                SClsCommonUtil.CloseStream(ref fsWorkFilePath);
                SClsCommonUtil.CloseStream(ref srWorkFilePath);

                if (! SClsCommonUtil.IsNullValue(strWorkFolderPath)
                && SClsCommonDirectory.IsDirectory(strWorkFolderPath))
                {
                    // The folder path, not just the work file path, goes to DirectoryDelete. This
                    // runs on success and on failure alike, whenever the folder still exists.
                    SClsCommonDirectory.DirectoryDelete(strWorkFolderPath, true, false);
                }
            }
        }
        #endregion

        #region パスワード復号化(復号化文字列を返す)
        /// <summary>
        /// パスワード復号化機能(文字列キー対応・旧削除予定)
        /// </summary>
        /// <param name="paramEncodePassword">暗号化パスワード</param>
        /// <returns>復号化された文字列</returns>
        public static string PasswordDecode(string paramEncodePassword)
        {
            try
            {
                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if (SClsCommonUtil.IsNullValue(paramEncodePassword) || ! Regex.IsMatch(paramEncodePassword, @"^\d{2,}$"))
                {
                    // Needs at least two digits here; combined with the length rule below, the
                    // shortest accepted input is 4 digits: one code plus the check digit.
                    throw new ExCommonParameter();
                }

                //暗号化文字列の桁数チェック
                if (paramEncodePassword.Length % SClsCommonInfo.ICST_USER_PASSWORD_SPLIT_LEN != 1)
                {
                    // Length must be 3n+1. For example, 10 digits means three codes and one check
                    // digit, while 9 or 11 digits fail.
                    throw new ExCommonSystem("復号化できない文字列です。");
                }

                //--------------------------------------------------
                //チェックディジット検査
                //--------------------------------------------------
                //チェックディジットを取得
                string aCheckDigit = paramEncodePassword.Substring(paramEncodePassword.Length - 1, 1);
                // paramEncodePassword is reassigned to the code digits only, so the slicing loop
                // below never reaches the check digit.
                paramEncodePassword = paramEncodePassword.Substring(0, paramEncodePassword.Length - 1);

                //実際のチェックディジットを取得
                string bCheckDigit = GetCheckDigit(paramEncodePassword);

                // GetCheckDigit must yield a single digit. A null or malformed result is reported
                // separately from a plain mismatch between stored and recomputed digits.
                if(SClsCommonUtil.IsNullValue(bCheckDigit) || ! Regex.IsMatch(bCheckDigit, @"^\d$")){
                    throw new ExCommonSystem("チェックディジット取得に失敗。");
                }

                if(! aCheckDigit.Equals(bCheckDigit)){
                    // The stored and recomputed digits are passed along to the exception for its
                    // message.
                    throw new ExCommonSystem("チェックディジットが不一致。[{0}!={1}]", aCheckDigit, bCheckDigit);
                }

                string decodePassword = string.Empty;
                // -1 so the first code uses keyword index 0, mirroring PasswordEncode. If the two
                // ever step the keyword differently, every character decodes against the wrong key
                // value.
                int keyword_position = -1;

                //パスワード分割時のループ
                for (int position = 0; position < paramEncodePassword.Length; )
                {
                    //--------------------------------------------------
                    //キーワード文字列を1つずらす
                    //--------------------------------------------------
                    keyword_position++;
                    // Wraps back to keyword index 0 after the last keyword character, exactly as
                    // the encoder does.
                    keyword_position = keyword_position < SClsCommonInfo.ICST_USER_PASSWORD_KEYWORD.Length ? keyword_position : 0;

                    //--------------------------------------------------
                    //文字列の取得
                    //--------------------------------------------------
                    string keyWord = SClsCommonInfo.ICST_USER_PASSWORD_KEYWORD.Substring(keyword_position, 1);
                    int keyWordInt = keyWord.ToCharArray()[0];

                    // Takes the next fixed three-digit slice. position advances by the same width
                    // at the end of the loop, and the 3n+1 check above guarantees the last slice
                    // is complete, so Substring never runs past the end.
                    string password = paramEncodePassword.Substring(position, SClsCommonInfo.ICST_USER_PASSWORD_SPLIT_LEN);
                    int passwordInt = int.Parse(password);

                    // Subtracts the keyword code: "155" with 'Z' (90) gives 65, which is 'A'.
                    // Math.Abs keeps the result non-negative even when a code is smaller than the
                    // keyword value; this does not arise for PasswordEncode output, whose codes
                    // are always the keyword plus the character value.
                    int decodePasswordInt = Math.Abs(passwordInt - keyWordInt);

                    // Casts the difference back to a UTF-16 char. Codes run up to 999, so any code
                    // point in that range can come out of arbitrary digit input.
                    string decodeString = ((char)(decodePasswordInt)).ToString();

                    decodePassword += decodeString;

                    position += SClsCommonInfo.ICST_USER_PASSWORD_SPLIT_LEN;
                }

                return decodePassword;
            }
            catch (Exception ex)
            {
                string strException = String.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                
                throw new Exception(strException, ex);
            }
        }
        #endregion
        #endregion

        #region 共通機能(リモート)
        #region 指定したマシンのアクティブセッションIDを取得
        /// <summary>
        /// 指定したマシンのアクティブセッションIDを取得
        /// </summary>
        /// <param name="paramMachine">対象マシン名 必須</param>
        /// <returns>正常：セッションID 異常：-1</returns>
        public static int GetMachineActiveId(string paramMachine)
        {
            // Declared outside try so finally can pass it to ProcessKill whether or not
            // Process.Start was reached.
            Process prcsQwinsta = null;

            try
            {
                //--------------------------------------------------
                //ローカル変数
                //--------------------------------------------------
                string strResult;

                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if(SClsCommonUtil.IsNullValue(paramMachine)){
                    // Only a null or empty name throws; every other rejection below returns -1
                    // instead.
                    throw new ExCommonParameter();
                }

                //マシン名に使用できない文字が含まれる場合
                if (! Regex.IsMatch(paramMachine, @"^[\w\.\-:]+\z"))
                {
                    // Accepts only word characters, dot, hyphen and colon, anchored with \z, so
                    // the name stays a single token inside the cmd /C command line. For example,
                    // "host & x" returns -1 without starting any process.
                    return -1;
                }

                //--------------------------------------------------
                //設定統合したサーバ名に「Ping」可能か
                //--------------------------------------------------
                if (! SClsCommonUtil.Ping(paramMachine))
                {
                    // An unreachable host also gives -1 rather than an exception. So -1 covers a
                    // bad name, no ping reply, empty output, and no Active session alike.
                    return -1;
                }

                // Runs qwinsta through ComSpec with no window and with output redirected. The
                // /server argument is the name that passed validation above.
                prcsQwinsta = Process.Start(new ProcessStartInfo(
                                                            Environment.GetEnvironmentVariable("ComSpec"))
                                                            {
                                                                Arguments = string.Format("/C qwinsta /server:{0}", paramMachine),
                                                                CreateNoWindow = true,
                                                                UseShellExecute = false,
                                                                ErrorDialog = false,
                                                                RedirectStandardOutput = true,
                                                                RedirectStandardError = true,
                                                                //ﾚｹﾞｯﾄﾞｺﾝﾌﾘｸﾄ対応定義：非表示
                                                                WindowStyle = ProcessWindowStyle.Hidden
                                                            });

                //--------------------------------------------------
                //リモート有無チェック
                //--------------------------------------------------
                strResult = prcsQwinsta.StandardOutput.ReadToEnd();
                // Standard output is read to the end before WaitForExit. This keeps the child from
                // blocking on a full output pipe while this thread waits for it.
                prcsQwinsta.WaitForExit();

                //--------------------------------------------------
                //リモート有無解析
                //--------------------------------------------------
                if(SClsCommonUtil.IsNullValue(strResult)){
                    return -1;
                }

                //行数が複数行ある場合もあるので、まとめて1行にする
                strResult = Regex.Replace(strResult, @"\r\n", " ").Trim();

                //スペースが複数続いている場合、スペース1つに変換する
                strResult = Regex.Replace(strResult, @" {1,}", " ").Trim();

                //IDのみ抜き取る
                Match mchID = Regex.Match(
                                            strResult,
                                            @" {1,}(?<ID>\d{1,}) {1,}Active{1,}");

                // With the output flattened to single spaces, text such as "console user1 1
                // Active" lets the group capture 1. Only the first session listed as Active is
                // used; anything else returns -1.
                if(mchID == null || ! mchID.Success){
                    return -1;
                }

                // The group holds digits only, so int.Parse fails only when the number exceeds the
                // int range.
                return int.Parse(mchID.Groups["ID"].Value);

            }
            catch (Exception ex)
            {
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                
                throw new Exception(strException, ex);
            }
            finally
            {
                SClsCommonUtil.ProcessKill(ref prcsQwinsta);
            }
        }
        #endregion

        #region 指定したマシンのアクティブセッションID確認
        /// <summary>
        /// 指定したマシンのアクティブセッションID確認
        /// </summary>
        /// <param name="paramMachine">対象マシン名 必須</param>
        /// <param name="paramUser">対象ログインユーザ名 任意</param>
        /// <returns>正常：true → 異常：false</returns>
        public static bool IsMachineLogin(string paramMachine, string paramUser = null)
        {
            // Kept outside try so ProcessKill in finally can always see it.
            Process prcsQwinsta = null;

            try
            {
                //--------------------------------------------------
                //ローカル変数
                //--------------------------------------------------
                string strResult;

                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if(SClsCommonUtil.IsNullValue(paramMachine)){
                    throw new ExCommonParameter();
                }

                //マシン名に使用できない文字が含まれる場合
                if (! Regex.IsMatch(paramMachine, @"^[\w\.\-:]+\z"))
                {
                    // Same name rules as GetMachineActiveId, but here every rejection reads as
                    // false.
                    return false;
                }

                //--------------------------------------------------
                //設定統合したサーバ名に「Ping」可能か
                //--------------------------------------------------
                if (! SClsCommonUtil.Ping(paramMachine))
                {
                    return false;
                }

                prcsQwinsta = Process.Start(new ProcessStartInfo(
                                                            Environment.GetEnvironmentVariable("ComSpec"))
                                                            {
                                                                Arguments = string.Format("/C qwinsta /server:{0}", paramMachine),
                                                                CreateNoWindow = true,
                                                                UseShellExecute = false,
                                                                ErrorDialog = false,
                                                                RedirectStandardOutput = true,
                                                                RedirectStandardError = true,
                                                                //ﾚｹﾞｯﾄﾞｺﾝﾌﾘｸﾄ対応定義：非表示
                                                                WindowStyle = ProcessWindowStyle.Hidden
                                                            });

                //--------------------------------------------------
                //リモート有無チェック
                //--------------------------------------------------
                strResult = prcsQwinsta.StandardOutput.ReadToEnd();
                // Output is read fully before waiting, as in GetMachineActiveId, so the child
                // cannot stall on a full pipe.
                prcsQwinsta.WaitForExit();

                //--------------------------------------------------
                //リモート有無解析
                //--------------------------------------------------
                if(SClsCommonUtil.IsNullValue(strResult)){
                    return false;
                }

                //行数が複数行ある場合もあるので、まとめて1行にする
                strResult = Regex.Replace(strResult, @"\r\n", " ").Trim();

                //スペースが複数続いている場合、スペース1つに変換する
                strResult = Regex.Replace(strResult, @" {1,}", " ").Trim();

                //ユーザのみ抜き取る
                Match mchUser = Regex.Match(
                                            strResult,
                                            @" console {1,}(?<USER>[^ ]{1,}) \d{1,} {1,}Active\b");

                // The pattern requires the session named console, followed by a user name, an ID
                // and Active. For example, " console user1 1 Active" captures user1, while
                // sessions listed under any other session name do not match.
                if(SClsCommonUtil.IsNullValue(paramUser)){
                    // With no user given, the result is only whether any Active console session
                    // with a user was found.
                    return mchUser == null || ! mchUser.Success ? false : true;
                }else{
                    // Compares case-insensitively by lowering both sides. When the pattern did not
                    // match, Groups["USER"].Value is the empty string, so a non-empty user name
                    // compares false.
                    return paramUser.ToLower().Equals(mchUser.Groups["USER"].Value.ToLower());
                }

            }
            catch (Exception ex)
            {
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                
                throw new Exception(strException, ex);
            }
            finally
            {
                SClsCommonUtil.ProcessKill(ref prcsQwinsta);
            }
        }
        #endregion
        #endregion

        #region 共通機能(ネットワーク)
        #region 共通機能(機器サーバの時刻を参照する)
        /// <summary>
        /// 機器サーバの時刻を参照する
        /// </summary>
        /// <param name="paramMachineName">マシン名</param>
        /// <param name="paramMachineIPAddress">マシンIPアドレス</param>
        /// <returns>時刻</returns>
        public static DateTime NetTime(string paramMachineName, string paramMachineIPAddress = null)
        {
            // One variable is reused for every host attempt. Each failed attempt kills the process
            // before moving on, so an earlier process is not left running when the variable is
            // replaced.
            Process prcsNetTime = null;

            try
            {
                if (SClsCommonUtil.IsNullValue(paramMachineName))
                {//パラメータの不備
                    // Only the machine name is required; the IP address is an optional second
                    // candidate.
                    throw new ExCommonParameter();
                }

                // Tries the name first, then the IP address, and returns the first time that
                // parses. Null or empty entries are skipped without error.
                foreach (string strHost in new string[] { paramMachineName, paramMachineIPAddress })
                {
                    if (SClsCommonUtil.IsNullValue(strHost))
                    {
                        continue;
                    }

                    // Strips every backslash, so "\\server" and "server" both become "server". The
                    // UNC prefix is added back once, in the NET TIME argument.
                    string strHostName = Regex.Replace(strHost, @"\\{1,}", string.Empty);

                    if (SClsCommonUtil.IsNullValue(strHostName))
                    {
                        continue;
                    }

                    //マシン名に使用できない文字が含まれる場合
                    if (!Regex.IsMatch(strHostName, @"^[\w\.\-:]+\z"))
                    {
                        // Same allowed characters as the session methods; a failing candidate is
                        // skipped rather than reported.
                        continue;
                    }

                    //PING
                    if (!SClsCommonUtil.Ping(strHostName))
                    {
                        // An unreachable candidate is skipped, so a dead name still lets the IP
                        // address be tried.
                        continue;
                    }

                    //---------------------------------------------------
                    // 時刻取得
                    //---------------------------------------------------
                    prcsNetTime = Process.Start(new ProcessStartInfo(System.Environment.GetEnvironmentVariable("ComSpec")) 
                                                        {
                                                            Arguments = string.Format("/C NET TIME {0}\\\\{1}{0}" ,
                                                                                                                     SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION
                                                                                                                     ,
                                                                                                                     strHostName
                                                            ),
                                                            CreateNoWindow = true,
                                                            UseShellExecute = false,
                                                            ErrorDialog = false,
                                                            RedirectStandardOutput = true,
                                                            RedirectStandardError = true,
                                                            //ﾚｹﾞｯﾄﾞｺﾝﾌﾘｸﾄ対応定義：非表示
                                                            WindowStyle = ProcessWindowStyle.Hidden
                                                        });

                    // The command is NET TIME with the host quoted as "\\host". Standard output is
                    // read completely before waiting for exit.
                    string strResultNetTime = prcsNetTime.StandardOutput.ReadToEnd();
                    prcsNetTime.WaitForExit();

                    //---------------------------------------------------
                    // 時刻解析
                    //---------------------------------------------------
                    if (SClsCommonUtil.IsNullValue(strResultNetTime))
                    {
                        // Kills and releases the process before moving on, so the next attempt
                        // starts from a clear variable.
                        SClsCommonUtil.ProcessKill(ref prcsNetTime);
                        continue;
                    }

                    // Looks for a year/month/day group with slashes, followed by spaces and
                    // hours:minutes:seconds with colons. Output in any other layout yields no
                    // usable value.
                    Match mchNetTime = Regex.Match(strResultNetTime, @"(?<NETTIME>\d{1,4}/\d{1,2}/\d{1,2} {1,}\d{1,2}:\d{1,2}:\d{1,2})");

                    if (mchNetTime == null)
                    {
                        SClsCommonUtil.ProcessKill(ref prcsNetTime);
                        continue;
                    }

                    // An unmatched group yields an empty Value, which the next check treats as
                    // failure.
                    string strNetTime = mchNetTime.Groups["NETTIME"].Value;

                    DateTime dtmNetTime = new DateTime();

                    // DateTime.TryParse uses the current culture, so the year/month/day order in
                    // the matched text must be readable under it. IsEmptyDate then rejects any
                    // value it considers empty.
                    if (SClsCommonUtil.IsNullValue(strNetTime) || !DateTime.TryParse(strNetTime, out dtmNetTime) || SClsCommonUtil.IsEmptyDate(dtmNetTime))
                    {
                        SClsCommonUtil.ProcessKill(ref prcsNetTime);
                        continue;
                    }

                    //---------------------------------------------------
                    // 解析した時刻を返す
                    //---------------------------------------------------
                    return dtmNetTime;
                }
            }
            catch (Exception ex)
            {
                string strException = String.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
            finally
            {
                SClsCommonUtil.ProcessKill(ref prcsNetTime);
            }

            // Reached only when no candidate produced a time. Callers get default(DateTime) rather
            // than an exception, so they must test for it.
            return new DateTime();
        }
        #endregion
        #endregion

        #region 共通機能(文字列代替、日付相違検査等)
        #region DataTable並び替え
        /// <summary>
        /// DataTable並び替え
        /// </summary>
        /// <param name="paramTable">変換前DataTable</param>
        /// <param name="paramOrderBy">文字列指定ソート</param>
        /// <returns>並び替えたDataTable</returns>
        public static DataTable DataTableSort(DataTable paramTable, string paramOrderBy)
        {
            // Disposed in finally on every path.
            DataView dvrSort = null;
            DataTable dtbSort = null;
            // Set only after a complete, non-empty copy. finally uses it to choose between keeping
            // dtbSort and releasing it.
            bool isSort = false;

            try
            {
                if(paramTable == null || paramTable.Rows == null || paramTable.Rows.Count < 1 || SClsCommonUtil.IsNullValue(paramOrderBy)){
                    // An empty table counts as a parameter error, so an empty result is never
                    // returned.
                    throw new ExCommonParameter();
                }

                //取得した基テーブルをもとに並び替えDataTableを作る
                dtbSort = paramTable.Clone();

                //tableのdataviewを作成（呼出元のDefaultViewは破棄しない）
                dvrSort = new DataView(paramTable);

                //dataiveのSortプロパティに、ソートの文字列を代入
                dvrSort.Sort = paramOrderBy;

                //dvの行を順番に、並び替えilistDtoListに追加する
                foreach (DataRowView oneRow in dvrSort)
                {
                    // ImportRow copies each row's values and row state into the clone, leaving
                    // paramTable's rows untouched. The view shows current rows only, so a table
                    // holding Deleted rows imports fewer rows and the count check below throws.
                    dtbSort.ImportRow(oneRow.Row);
                }

                // Guards against a copy that lost or gained rows; any difference fails the whole
                // sort.
                if (paramTable.Rows.Count != dtbSort.Rows.Count)
                {
                    throw new ExCommonSystem("ソート結果不一致。");
                }

                // dtbSort is known non-null here. The flag is true whenever at least one row was
                // copied.
                isSort = (dtbSort != null && dtbSort.Rows != null && dtbSort.Rows.Count > 0);

                return dtbSort;
            }
            catch (Exception ex)
            {
                // Makes sure finally releases the partly filled table instead of accepting it.
                isSort = false;

                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                
                throw new Exception(strException, ex);
            }
            finally
            {
                if (dvrSort != null)
                {
                    dvrSort.Dispose();
                    GC.ReRegisterForFinalize(dvrSort);
                    dvrSort = null;
                }

                if (dtbSort != null)
                {
                    if (isSort)
                    {
                        // Runs after the return value is chosen but acts on the same object. The
                        // caller therefore gets rows marked Unchanged, even those that were Added
                        // or Modified in paramTable.
                        dtbSort.AcceptChanges();
                    }
                    else
                    {
                        // On failure, the partly filled clone goes to CloseDataTable instead of
                        // being kept.
                        SClsCommonUtil.CloseDataTable(ref dtbSort);
                    }
                }
            }
        }
        #endregion

        #region 共通機能(バイナリ比較)
        /// <summary>
        /// 共通機能(バイナリ比較)
        /// </summary>
        /// <param name="paramBitmap1">比較元画像</param>
        /// <param name="paramBitmap2">比較先画像</param>
        /// <returns>結果(true:同一 false:相違)</returns>
        public static bool BitmapEqual(Bitmap paramBitmap1, Bitmap paramBitmap2)
        {
            try
            {
                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if (paramBitmap1 == null && paramBitmap2 == null)
                {//両方NULLの場合→真
                    // Two null bitmaps count as equal, and exactly one null counts as different.
                    // These checks must come first because ConvImageToBinary throws on null.
                    return true;
                }

                if (paramBitmap1 == null && paramBitmap2 != null)
                {
                    return false;
                }

                if (paramBitmap1 != null && paramBitmap2 == null)
                {
                    return false;
                }

                //--------------------------------------------------
                //画像変換処理
                //--------------------------------------------------
                byte[] abyteBitmap1 = SClsCommonUtil.ConvImageToBinary(paramBitmap1);
                // Equality is decided on the byte arrays ImageConverter produces for each bitmap,
                // not on pixels read one by one.
                byte[] abyteBitmap2 = SClsCommonUtil.ConvImageToBinary(paramBitmap2);

                //--------------------------------------------------
                //バイナリ値チェック
                //--------------------------------------------------
                if (abyteBitmap1 == null && abyteBitmap2 == null)
                {//両方NULLの場合→真
                    // Applies the same null rules to the converted arrays as to the bitmaps.
                    return true;
                }

                if (abyteBitmap1 == null && abyteBitmap2 != null)
                {
                    return false;
                }

                if (abyteBitmap1 != null && abyteBitmap2 == null)
                {
                    return false;
                }

                //--------------------------------------------------
                //長さチェック
                //--------------------------------------------------
                if (abyteBitmap1.Length != abyteBitmap2.Length)
                {
                    // Different lengths end the comparison early, without walking either array.
                    return false;
                }

                //--------------------------------------------------
                //配列比較
                //--------------------------------------------------
                return abyteBitmap1.SequenceEqual(abyteBitmap2);
            }
            catch (Exception ex)
            {
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region 共通機能(画像バイナリ変換)
        #region 共通機能(画像→バイナリ変換)
        /// <summary>
        /// 共通機能(画像→バイナリ変換)
        /// </summary>
        /// <param name="paramBitmap">画像</param>
        /// <returns>バイナリ値</returns>
        public static byte[] ConvImageToBinary(Bitmap paramBitmap)
        {
            try
            {
                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if(paramBitmap == null){
                    // Null throws here, unlike BitmapEqual, which handles null itself before
                    // calling this method.
                    throw new ExCommonParameter();
                }

                //--------------------------------------------------
                //バイナリ値に変換する
                //--------------------------------------------------
                ImageConverter icConverter = new ImageConverter();
                // ImageConverter.ConvertTo with typeof(byte[]) returns the image as a byte array.
                // The cast relies on that requested target type.
                return (byte[])icConverter.ConvertTo(paramBitmap, typeof(byte[]));
            }
            catch (Exception ex)
            {
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region 共通機能(バイナリ→画像変換)
        /// <summary>
        /// 共通機能(バイナリ→画像変換)
        /// </summary>
        /// <param name="paramBinary">バイナリ値</param>
        /// <returns>画像</returns>
        public static Bitmap ConvBinaryToImage(byte[] paramBinary)
        {
            try
            {
                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if (paramBinary == null || paramBinary.Length < 1)
                {
                    // Null or zero-length input is a parameter error.
                    throw new ExCommonParameter();
                }

                //--------------------------------------------------
                //画像に変換する
                //--------------------------------------------------
                ImageConverter icConverter = new ImageConverter();
                // ImageConverter.ConvertFrom decodes the byte array into an Image.
                Image imgBuff = (Image)icConverter.ConvertFrom(paramBinary);

                //クローンを返す
                Bitmap bmpClone = new Bitmap(imgBuff);
                // new Bitmap copies the image, so the converter's Image can be disposed here. The
                // caller owns the returned copy and is responsible for disposing it.
                imgBuff.Dispose();
                return bmpClone;
            }
            catch (Exception ex)
            {
                string strException = String.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;
                
                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region 画像サイズ検査
        /// <summary>
        /// 画像サイズ検査
        /// </summary>
        /// <param name="paramBitmap">検査対象Bitmap</param>
        /// <returns>画像サイズ</returns>
        public static long GetImageFileSize(Bitmap paramBitmap)
        {
            //--------------------------------------------------
            //変数宣言
            //--------------------------------------------------
            string strWorkFolder = null;

            try
            {
                //--------------------------------------------------
                //パラメータチェック
                //--------------------------------------------------
                if(paramBitmap == null){
                    // A null bitmap is a parameter error; the work folder is not touched in that
                    // case.
                    throw new ExCommonParameter();
                }

                //--------------------------------------------------
                //検査ファイルパス決定
                //--------------------------------------------------
                strWorkFolder = SClsCommonDirectory.GetPathWork();

                // The temporary file is written straight into the work folder, which must already
                // exist.
                if(SClsCommonUtil.IsNullValue(strWorkFolder) || ! SClsCommonDirectory.IsDirectory(strWorkFolder)){
                    throw new ExCommonSystem("作業フォルダ取得に失敗。");
                }

                //区切り文字を
                SClsCommonDirectory.PathSeparator(ref strWorkFolder, false);

                //--------------------------------------------------
                //一時的にファイル出力
                //--------------------------------------------------
                string strWorkFile = strWorkFolder + "TEMP.bmp";

                // A leftover TEMP.bmp from an earlier run is removed first, so Save writes a fresh
                // file.
                if (SClsCommonFile.IsFile(strWorkFile))
                {
                    //ファイル削除
                    SClsCommonFile.FileDelete(strWorkFile, true);
                }

                // Saves as BMP whatever the bitmap's own format. The size returned is therefore
                // that of the BMP encoding, not of any file the bitmap came from.
                paramBitmap.Save(strWorkFile, ImageFormat.Bmp);

                //--------------------------------------------------
                //生成ファイルサイズ取得
                //--------------------------------------------------
                return SClsCommonFile.GetSize(strWorkFile);
            }
            catch (Exception ex)
            {
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
            finally
            {
                // The whole work folder path goes to DirectoryDelete on every path. On success
                // this happens after the size has already been read.
                if (! SClsCommonUtil.IsNullValue(strWorkFolder) && SClsCommonDirectory.IsDirectory(strWorkFolder))
                {
                    SClsCommonDirectory.DirectoryDelete(strWorkFolder, true, false);
                }
            }
        }
        #endregion
        #endregion

        #region 共通機能(文字コードチェック)
        /// <summary>
        /// 文字コードチェック
        /// </summary>
        /// <param name="bytes">文字バイト配列</param>
        /// <returns>例示：UTF-8</returns>
        public static Encoding GetStringCode(byte[] bytes)
        {
            try
            {
                // bytes must not be null; a null array fails here and is wrapped like any other
                // error.
                int length = bytes.Length;
                // ASCII values for ESC, '@', '$', '&', '(', 'B', 'D', 'J' and 'I'. They are used
                // to spot ISO-2022-JP escape sequences.
                const byte bEscape = 0x1B;
                const byte bAt = 0x40;
                const byte bDollar = 0x24;
                const byte bAnd = 0x26;
                const byte bOpen = 0x28;    //'('
                const byte bB = 0x42;
                const byte bD = 0x44;
                const byte bJ = 0x4A;
                const byte bI = 0x49;

                int i;
                byte c;
                byte c1;
                byte c2;
                byte c3;
                // Score counters: each adds the number of bytes in pairs or triples that fit that
                // encoding's multibyte pattern.
                int sjisc = 0;
                int eucc = 0;
                int utf8 = 0;

                bool isUnicode = false;
                for(i = 0; i < length; i++){
                    c = bytes[i];
                    // Any byte 0x00–0x06, 0x7F or 0xFF marks the data as non-text or UTF-16-like.
                    // A NUL followed by a byte up to 0x7F returns Encoding.Unicode at once; e.g.
                    // UTF-16LE "AB" is 41 00 42 00, and the NUL at index 1 is followed by 0x42.
                    if ( c <= 0x06|| c == 0x7F || c == 0xFF){
                        {
                            isUnicode = true;
                            if (c == 0 && i < length - 1 && bytes[i + 1] <= 0x7F)
                            {
                                // found NUL
                                return Encoding.Unicode;
                            }
                        }
                    }
                }
                if (isUnicode)
                {
                    // Such bytes without a qualifying NUL, e.g. a lone 0xFF or a final NUL, give
                    // null rather than a guess.
                    return null;
                }


                // ENCODE
                // SJIS不能？
                bool isAscii = true;
                // Pure 7-bit data without ESC is reported as ASCII. A plain alphanumeric file
                // therefore never reaches the multibyte scoring below.
                for (i = 0; i < length; i++)
                {
                    c = bytes[i];
                    if (c == bEscape || 0x80 <= c)
                    {
                        isAscii = false;
                        break;
                    }
                }
                if (isAscii)
                {
                    return Encoding.ASCII;
                }

                // Scans for ISO-2022-JP escape sequences, and each one found returns code page
                // 50220. The loop stops two bytes short so c1 and c2 stay in range.
                for (i = 0; i < length - 2; i++)
                {
                    c = bytes[i];
                    c1 = bytes[i + 1];
                    c2 = bytes[i + 2];
                    if (c == bEscape)
                    {
                        if (c1 == bDollar && c2 == bAt)
                        {
                            // JIS_0208 1978
                            // JIS
                            return Encoding.GetEncoding(50220);
                        }
                        else if (c1 == bDollar && c2 == bB)
                        {
                            // JIS_0208 1983
                            // JIS
                            return Encoding.GetEncoding(50220);
                        }
                        else if (c1 == bOpen)
                        {
                            if (c2 == bB || c2 == bJ)
                            {
                                // JIS_ASC
                                // JIS
                                return Encoding.GetEncoding(50220);

                            }
                        }
                        if (c1 == bOpen && c2 == bI)
                        {
                            // JIS_KANA
                            // JIS
                            return Encoding.GetEncoding(50220);
                        }
                        // ESC $ ( D needs a fourth byte and ESC & @ ESC $ B needs six, hence the
                        // extra bounds checks before reading further.
                        if (i < length - 3)
                        {
                            c3 = bytes[i + 3];
                            if (c1 == bDollar && c2 == bOpen && c3 == bD)
                            {
                                // JIS_0212
                                // JIS
                                return Encoding.GetEncoding(50220);
                            }
                            if (i < length - 5
                                && c1 == bAnd && c2 == bAt && c3 == bEscape
                                && bytes[i + 4] == bDollar && bytes[i + 5] == bB)
                            {
                                // JIS_0208 1990
                                // JIS
                                return Encoding.GetEncoding(50220);
                            }
                        }
                    }
                }

                // should be euc|sjis|utf8
                for (i = 0; i < length - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];
                    // Shift_JIS double-byte form: lead byte 0x81–0x9F or 0xE0–0xFC, trail byte
                    // 0x40–0x7E or 0x80–0xFC. A hit adds 2 and skips the trail byte so it is not
                    // read as a new lead.
                    if (((0x81 <= c1 && c1 <= 0x9F) || (0xE0 <= c1 && c1 <= 0xFC)) &&
                        ((0x40 <= c2 && c2 <= 0x7E) || (0x80 <= c2 && c2 <= 0xFC)))
                    {
                        // SJIS_C
                        sjisc += 2;
                        i++;
                    }
                }
                for (i = 0; i < length - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];
                    // EUC-JP: two bytes both in 0xA1–0xFE, or 0x8E followed by 0xA1–0xDF, add 2.
                    // The three-byte form starting with 0x8F adds 3 and skips both following
                    // bytes.
                    if (((0xA1 <= c1 && c1 <= 0xFE) && (0xA1 <= c2 && c2 <= 0xFE))
                        || (c1 == 0x8E && (0xA1 <= c2 && c2 <= 0xDF)))
                    {
                        // EUC_C
                        // EUC_KANA
                        eucc += 2;
                        i++;
                    }
                    else if (i < length - 2)
                    {
                        c3 = bytes[i + 2];
                        if (c1 == 0x8F && (0xA1 <= c2 && c2 <= 0xFE)
                            && (0xA1 <= c3 && c3 <= 0xFE))
                        {
                            // EUC_0212
                            eucc += 3;
                            i += 2;
                        }
                    }
                }
                for (i = 0; i < length - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];
                    // UTF-8 two-byte sequences (lead 0xC0–0xDF) add 2, and three-byte sequences
                    // (lead 0xE0–0xEF) add 3, each with continuation bytes 0x80–0xBF. Four-byte
                    // sequences are not counted.
                    if ((0xC0 <= c1 && c1 <= 0xDF) && (0x80 <= c2 && c2 <= 0xBF))
                    {
                        // utf8
                        utf8 += 2;
                        i++;
                    }
                    else if (i < length - 2)
                    {
                        c3 = bytes[i + 2];
                        if ((0xE0 <= c1 && c1 <= 0xEF) && (0x80 <= c2 && c2 <= 0xBF)
                            && (0x80 <= c3 && c3 <= 0xBF))
                        {
                            // utf8
                            utf8 += 3;
                            i += 2;
                        }
                    }
                }
                // Comparisons are strict: the encoding whose score beats both others wins, and any
                // tie for the top, including all zero, falls through to null. Example: bytes E3 81
                // 82 repeated three times score utf8 9, sjisc 8 (pairs E3 81, 82 E3, 81 82, E3 81)
                // and eucc 0, so UTF-8 is returned.
                if (sjisc > eucc && sjisc > utf8)
                {
                    // SJIS
                    return SClsCommonInfo.GCST_ENCODE_SHIFT_JIS;

                }
                // Code page 51932 is EUC-JP; the Shift_JIS result above is the shared instance
                // from SClsCommonInfo.
                if (eucc > sjisc && eucc > utf8)
                {
                    // EUC
                    return Encoding.GetEncoding(51932);
                }
                if (utf8 > sjisc && utf8 > eucc)
                {
                    // UTF8
                    return Encoding.UTF8;
                }
                return null;
            }
            catch (Exception ex)
            {
                string strException = string.Empty;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region 共通機能(指定したウィンドウが表示されているか)
        /// <summary>
        /// 指定したウィンドウが表示されているか(true：表示中 false：非表示)本チェックはChildを考慮しない。
        /// </summary>
        /// <returns>表示状態(true：表示 false：非表示)</returns>
        public static bool OpenFormsVisible()
        {
            try
            {
                // An empty or missing OpenForms collection gives false; otherwise the first
                // visible form found returns true.
                if (Application.OpenForms == null || Application.OpenForms.Count < 1)
                {
                    return false;
                }
                else
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Only each form's own Visible flag is read; controls inside the form are
                        // not examined.
                        if (form.Visible)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                string strException = Environment.NewLine;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
        }
        #endregion

        #region 共通機能(乱数生成)
        /// <summary>
        /// 乱数生成(0～9)
        /// </summary>
        /// <returns>乱数</returns>
        public static int Random()
        {
            //--------------------------------------------------
            //変数定義
            //--------------------------------------------------
            byte[] arrBuffer = null;
            // A new generator is created on each call.
            RNGCryptoServiceProvider rngClass = null;

            try
            {
                //--------------------------------------------------
                //初期化
                //--------------------------------------------------
                arrBuffer = new byte[4];
                // Four cryptographic random bytes are turned into an Int32. The remainder by 10
                // lies in -9..9 and Math.Abs folds it to 0..9, e.g. -17 % 10 = -7 gives 7.
                // int.MinValue % 10 is -8, so Math.Abs never receives int.MinValue and cannot
                // overflow.
                rngClass = new RNGCryptoServiceProvider();

                //--------------------------------------------------
                //乱数生成
                //--------------------------------------------------
                rngClass.GetBytes(arrBuffer);

                //--------------------------------------------------
                //4バイトの乱数から0～9の値を作る
                //--------------------------------------------------
                return Math.Abs(BitConverter.ToInt32(arrBuffer, 0) % 10);
            }
            catch (Exception ex)
            {
                string strException = Environment.NewLine;
                strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strException += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strException += "--------------------------------------------------" + Environment.NewLine;
                strException += ex.Message;

                throw new Exception(strException, ex);
            }
        }
        #endregion
        #endregion
    }
}
