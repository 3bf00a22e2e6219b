/*
 * Names one item to distribute: an application ID and the ID of its setting data file. It passes
 * ClassId.DistributeSettingData to BaseInfo.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 配信設定情報（環境設定やコンフィグデータ）クラス
    /// </summary>
    [global::System.Serializable]
    public class DistributeSettingData : BaseInfo
    {
        /// <summary>
        /// 配信対象環境設定やコンフィグのアプリケーションID
        /// </summary>
        private string m_ApplicationID;

        /// <summary>
        /// 配信対象環境設定やコンフィグの設定情報ファイルID
        /// </summary>
        private long m_SettingDataID;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public DistributeSettingData()
            : base(ClassId.DistributeSettingData)
        {
            // A new entry reads ApplicationID as null and SettingDataID as 0 until both are
            // assigned. Code that builds entries must set both before the entry is used.
            m_ApplicationID = null;
            m_SettingDataID = 0;
        }

        /// <summary>
        /// 配信対象環境設定やコンフィグのアプリケーションIDを取得／設定を行います
        /// </summary>
        public string ApplicationID
        {
            get { return m_ApplicationID; }
            set { m_ApplicationID = value; }
        }

        /// <summary>
        /// 配信対象環境設定やコンフィグの設定情報ファイルIDを取得／設定を行います。
        /// </summary>
        public long SettingDataID
        {
            get { return m_SettingDataID; }
            set { m_SettingDataID = value; }
        }
    }
}
