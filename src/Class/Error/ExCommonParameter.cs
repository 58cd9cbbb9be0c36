/*
 * Exception for invalid arguments. It either puts one optional name into the message or, from an
 * array, writes a heading followed by one name per line, joined by StringsNewLineJoin.
 */
namespace ZenvoLin.Class.Error
{
    using ZenvoLin.Class.Static;
    using System;

    public sealed class ExCommonParameter : Exception
    {
        public ExCommonParameter(string paramName = null)
        : base(SClsCommonUtil.IsNullValue(paramName) ? "引数が不正です。" : string.Format("引数[{0}]が不正です。", paramName))
        { }
        public ExCommonParameter(string[] paramName)
        : base(SClsCommonUtil.StringsNewLineJoin(new string[] { "以下の引数が不正。", "", "■引数一覧", SClsCommonUtil.StringsNewLineJoin(paramName) }))
        { }
    }
}
