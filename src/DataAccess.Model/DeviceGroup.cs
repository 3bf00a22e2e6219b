/*
 * Holds a device group whose number is kept in the key field inherited from BaseInfo. Key and
 * GroupID are two views of that one long. Both setters call ValidateInt64To32 before storing, and
 * the GroupID getter narrows the value with Convert.ToInt32.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// グループ情報クラス
    /// </summary>
    /// <vermod>1.2.4</vermod>
    [global::System.Serializable]
    public class DeviceGroup : BaseInfo
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public DeviceGroup()
            : base(ClassId.DeviceGroup)
        {
            SrvcTrace.TraceStart(typeof(DeviceGroup), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// キーの取得／設定を行います
        /// </summary>
        public override long Key
        {
            get { return m_Key; }
            set
            {
                ValidateInt64To32(value);
                m_Key = value;
            }
        }

        /// <summary>
        /// グループ番号を取得／設定を行います
        /// </summary>
        public int GroupID
        {
            // Convert.ToInt32 throws OverflowException if m_Key lies outside the Int32 range, for
            // example at 3,000,000,000.
            get { return Convert.ToInt32(m_Key); }
            set
            {
                ValidateInt64To32(value);
                m_Key = Convert.ToInt64(value);
            }
        }
    }
}
