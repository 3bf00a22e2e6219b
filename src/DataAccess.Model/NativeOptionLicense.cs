/*
 * Extends License with one string, exposed as OptionLicenseID. The parameterless License
 * constructor runs first, so its trace call and field setup happen before the trace call here.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// オプションライセンスクラス
    /// </summary>
    [Serializable]
    public class NativeOptionLicense : License
    {
        private string m_NativeLicenseKey;
        /// <summary>
        /// 初期化
        /// </summary>
        public NativeOptionLicense()
        {
            SrvcTrace.TraceStart(typeof(License), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // OptionLicenseID starts null, separate from the inherited LicenseID.
            m_NativeLicenseKey = null;
        }

        /// <summary>
        /// オプションライセンス番号
        /// </summary>
        public string OptionLicenseID
        {
            get
            {
                return m_NativeLicenseKey;
            }
            set
            {
                m_NativeLicenseKey = value;
            }
        }
    }
}
