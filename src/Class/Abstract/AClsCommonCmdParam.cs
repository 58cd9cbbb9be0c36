/*
 * Turns command-line arguments shaped like /NAME=VALUE into a private dictionary keyed by the
 * upper-cased name, and lets subclasses read a value back through GetSectionValue. The constructor
 * fills the dictionary once. It skips arguments that are blank or do not fit the pattern, and it
 * throws on a repeated name. GetSectionValue can take the key from its caller's name, so a
 * subclass property getter can read its own argument without passing a key. Both methods rethrow
 * any failure as a plain Exception whose message adds the location, the exception type and the
 * original message.
 */
#region
using System;
using System.Collections.Generic;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
#endregion

namespace ZenvoLin.Class.Abstract
{
    /// <summary>
    /// コマンドパラメータ
    /// </summary>
    public abstract class AClsCommonCmdParam : IDisposable
    {
        #region 【 パラメータ 】

        #region 【 オブジェクト・外部 】
        #endregion
        #region 【 オブジェクト・内部 】

        /// <summary>
        /// パラメータ格納オブジェクト
        /// </summary>
        private Dictionary<string, string> _dicParam;

        #endregion

        #endregion

        #region 【 静的メソッド 】
        #endregion

        #region 【 コンストラクタ 】

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramArgs">コマンド引数</param>
        public AClsCommonCmdParam(string[] paramArgs = null)
        {
            // With no arguments _dicParam stays null, and GetSectionValue then returns null for
            // every key.
            try
            {
                // strArgsを分解して各オブジェクトに格納する。
                if (paramArgs == null || paramArgs.Length < 1)
                {
                    // オプション無し
                    return;
                }

                // Matches a slash, a name, an equals sign and a value, where neither part may
                // contain '/', '=', space or tab. Only the start is anchored, so "/Mode=Test
                // extra" yields name "Mode" and value "Test", while "Mode=Test" and "/Mode=" do
                // not match.
                string strRegex = @"^/(?<" + "SECTION" + @">[^/= \t]{1,})=(?<" + "VALUE" + @">[^/= \t]{1,})";
                foreach (var strArg in paramArgs)
                {
                    string strWork = strArg;
                    if (SClsCommonUtil.IsNullValue(strWork))
                    {
                        continue;
                    }
                    // Trimming lets an argument padded with whitespace still match, since the
                    // pattern must begin at the slash.
                    strWork = strWork.Trim();
                    if (SClsCommonUtil.IsNullValue(strWork))
                    {
                        continue;
                    }

                    // コマンド行引数解析
                    var match = System.Text.RegularExpressions.Regex.Match(strWork, strRegex);
                    // An argument that does not match is ignored rather than reported.
                    if (match == null || !match.Success)
                    {
                        continue;
                    }

                    string strSection = match.Groups["SECTION"].Value;
                    string strValue = match.Groups["VALUE"].Value;
                    if (SClsCommonUtil.IsNullValue(strSection))
                    {
                        throw new ExCommonSystem("セクションが不明。");
                    }
                    if (SClsCommonUtil.IsNullValue(strValue))
                    {
                        throw new ExCommonSystem("値がが不明。");
                    }
                    // Names are case-insensitive, so "/mode=1" is stored under "MODE"; values keep
                    // their case.
                    strSection = strSection.ToUpper();

                    // The dictionary is created on the first matching argument.
                    this._dicParam = (this._dicParam == null || this._dicParam.Count < 1) ? new Dictionary<string, string>() : this._dicParam;
                    // Duplicates are compared after upper-casing, so "/a=1" followed by "/A=2"
                    // throws, and the catch below then wraps that error.
                    if (this._dicParam.ContainsKey(strSection))
                    {
                        throw new ExCommonSystem("パラメータが重複しています。[{0}]", strSection);
                    }

                    this._dicParam.Add(strSection, strValue);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the ExCommonSystem errors above, is wrapped in a new
                // Exception. Its message lists the method, the trailing part of the stack trace
                // that matches the pattern (empty when nothing matches), the exception type and
                // the original message. The original is kept as InnerException.
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        #endregion

        #region 【 デストラクタ 】
        #endregion

        #region 【 IDisposable メソッド 】

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region 【 プロパティ 】

        #region 【 オーバーライドプロパティ 】
        #endregion

        #region 【 ユーザー定義プロパティ 】
        #endregion

        #endregion

        #region 【 メゾット 】
        #region 【 オーバーライドメソッド 】
        #endregion

        #region 【 ユーザー定義メソッド 】

        /// <summary>
        /// パラメータ値取得
        /// </summary>
        /// <param name="paramSection">キー</param>
        /// <returns>値</returns>
        protected string GetSectionValue(string paramSection = null)
        {
            try
            {
                // With no key given, the name of the immediate caller is used, for example a
                // subclass property getter named get_Mode.
                if (SClsCommonUtil.IsNullValue(paramSection))
                {
                    var frame = new System.Diagnostics.StackFrame(1);
                    paramSection = frame.GetMethod().Name;
                }
                // An explicit key also passes through this step, so a key that itself starts with
                // get_ or set_ loses that prefix.
                if (!SClsCommonUtil.IsNullValue(paramSection))
                {
                    // [get_{KEY}、set_{KEY}]形式からKEY部分を抜く
                    paramSection = System.Text.RegularExpressions.Regex.Replace(paramSection, @"^[gs]et_", string.Empty).Trim();
                }
                if (SClsCommonUtil.IsNullValue(paramSection))
                {
                    throw new ExCommonParameter();
                }
                // Upper-casing matches the keys the constructor stored: get_Mode becomes "Mode"
                // and then "MODE".
                paramSection = paramSection.ToUpper();

                // An argument that was not supplied gives null rather than an error, so callers
                // must treat null as absent.
                if (this._dicParam == null || this._dicParam.Count < 1)
                {
                    return null;
                }
                if (!this._dicParam.ContainsKey(paramSection))
                {
                    return null;
                }
                return this._dicParam[paramSection];
            }
            catch (Exception ex)
            {
                string strMessage;
                strMessage = "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += System.Text.RegularExpressions.Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += ex.Message;
                throw new Exception(strMessage, ex);
            }
        }

        #endregion

        #endregion
    }
}
