/*
 * Builds a not-found exception message around the given name, and uses a fixed default name when
 * the argument is null or empty.
 */
namespace ZenvoLin.Class.Error
{
    using ZenvoLin.Class.Static;
    using System;

    public sealed class ExCommonNotFound : Exception
    {
        public ExCommonNotFound(string paramMessage = null)
        : base(string.Format("{0}が見つかりません。", SClsCommonUtil.IsNullValue(paramMessage) ? "データ" : paramMessage))
        { }
    }
}
