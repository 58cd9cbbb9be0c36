/*
 * Exception for unset instances. The single-name form names one instance or uses a generic
 * message, and the array form lists each name on its own line under a fixed heading.
 */
namespace ZenvoLin.Class.Error
{
    using ZenvoLin.Class.Static;
    using System;

    public sealed class ExCommonNullInstance : Exception
    {
        public ExCommonNullInstance(string paramName = null)
        : base(SClsCommonUtil.IsNullValue(paramName) ? "インスタンスが未設定。" : string.Format("インスタンス[ {0} ]が未設定。", paramName))
        { }
        public ExCommonNullInstance(string[] paramName)
        : base(SClsCommonUtil.StringsNewLineJoin(new string[] { "以下のインスタンスが未設定。", "", "■インスタンス一覧", SClsCommonUtil.StringsNewLineJoin(paramName) }))
        { }
    }
}
