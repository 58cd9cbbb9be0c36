using System.Reflection;
using System.Text;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// 静的クラス(SClsCommonInfo)。
    ///     ライブラリ共通の定数定義
    /// </summary>
    public static class SClsCommonInfo
    {
        #region 文字コード
        /// <summary>
        /// Shift-JIS(コードページ932)
        /// </summary>
        public static readonly Encoding GCST_ENCODE_SHIFT_JIS = Encoding.GetEncoding(932);
        /// <summary>
        /// UTF-8
        /// </summary>
        public static readonly Encoding GCST_ENCODE_UTF8 = Encoding.UTF8;
        #endregion

        #region 文字
        /// <summary>
        /// タブ
        /// </summary>
        public const string GCST_CHAR_TAB = "\t";
        /// <summary>
        /// ダブルクォーテーション
        /// </summary>
        public const string GCST_CHAR_DOUBLEQUOTATION = "\"";
        #endregion

        #region リフレクション
        /// <summary>
        /// プロパティ取得時の検索条件(非公開のインスタンスプロパティを含む)
        /// </summary>
        public const BindingFlags GCST_BINDING_FLAGS_PROPERTY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        #endregion

        #region パスワード
        /// <summary>
        /// パスワードに使用しない文字(半角英数字・記号以外)の正規表現
        /// </summary>
        public const string GCST_PASSWORD_PATTERN = "[^\\x21-\\x7E]";
        /// <summary>
        /// パスワード暗号化のキーワード(半角英数字)
        /// </summary>
        internal const string ICST_USER_PASSWORD_KEYWORD = "ZenvoLin";
        /// <summary>
        /// 暗号化パスワード1文字分の桁数
        /// </summary>
        internal const int ICST_USER_PASSWORD_SPLIT_LEN = 3;
        #endregion
    }
}
