using System.Security;
using System.Windows.Forms;

using ZenvoLin.Class.Static;
using ZenvoLin.EnumCommon;

namespace ZenvoLin.StructCommon
{
    #region " プロファイル管理 "
    /// <summary>
    /// プロファイル管理情報
    /// </summary>
    public struct StcCommonIniKeyInfo
    {
        /// <summary>
        /// キー名
        /// </summary>
        public string strKey;
        /// <summary>
        /// 値
        /// </summary>
        public string strValue;
        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Both fields are set to null, so an initialized entry has neither a key name nor a
            // value.
            strKey = null;
            strValue = null;
        }
    }
    #endregion

    #region " ネットワーク共有管理 "
    /// <summary>
    /// ネットワーク共有情報
    /// </summary>
    public struct StcCommonShareUser
    {
        /// <summary>
        /// 接続状態
        /// </summary>
        public ShareMode ShareMode { get; set; }

        /// <summary>
        /// アカウント名
        /// </summary>
        public string AccountName { get; set; }
    }
    #endregion
}
