/*
 * General system exception whose message is the caller's text, a fixed default when that text is
 * null or empty, or a format string filled by string.Format.
 */
namespace ZenvoLin.Class.Error
{
    using ZenvoLin.Class.Static;
    using System;

    public sealed class ExCommonSystem : Exception
    {
        private const string PCST_DEFAULT_MESSAGE = "システムエラーが発生しました。";

        public ExCommonSystem(string paramMessage = null)
        : base(SClsCommonUtil.IsNullValue(paramMessage) ? ExCommonSystem.PCST_DEFAULT_MESSAGE : paramMessage)
        { }
        /// <summary>
        /// The first argument is treated as a format string, so literal braces must be doubled or
        /// string.Format throws FormatException.
        /// </summary>
        public ExCommonSystem(string paramFormat, string paramValue)
        : base(string.Format(paramFormat, paramValue))
        { }
        public ExCommonSystem(string paramFormat, params string[] paramValues)
        : base(string.Format(paramFormat, paramValues))
        { }
    }
}
