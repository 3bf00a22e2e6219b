/*
 * Groups the option licenses of one native application on one device as a BaseInfo record tagged
 * ClassId.NativeOptionLicenseSet. It holds the native application ID, the device ID and serial
 * number, and a list of NativeOptionLicense records. The constructor only traces, so both IDs
 * start at 0 and the serial and list at null.
 */
using System.Collections.Generic;
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// オプションライセンスセットクラス
    /// </summary>
    [Serializable]
    public class NativeOptionLicenseSet : BaseInfo
    {
        /// <summary>
        /// A plain field, not the inherited key, unlike NativeApplication, where the native
        /// application ID lives in m_Key.
        /// </summary>
        private long m_NativeAppUniqueID;
        private long m_DeviceID;
        private string m_DeviceSerialNo;
        private List<NativeOptionLicense> m_NativeOptionLicenseList;

        /// <summary>
        /// 初期化
        /// </summary>
        public NativeOptionLicenseSet() : base(ClassId.NativeOptionLicenseSet)
        {
            SrvcTrace.TraceStart(typeof(NativeOptionLicenseSet), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// ネイティブアプリユニークID
        /// </summary>
        public long NativeAppUniqueID
        {
            get
            {
                return m_NativeAppUniqueID;
            }
            set
            {
                m_NativeAppUniqueID = value;
            }
        }

        /// <summary>
        /// 機器ユニークID
        /// </summary>
        public long DeviceID
        {
            get
            {
                return m_DeviceID;
            }
            set
            {
                m_DeviceID = value;
            }
        }

        /// <summary>
        /// 機器シリアル番号
        /// </summary>
        public string DeviceSerialNo
        {
            get
            {
                return m_DeviceSerialNo;
            }
            set
            {
                m_DeviceSerialNo = value;
            }
        }

        /// <summary>
        /// オプションライセンスリスト
        /// </summary>
        public List<NativeOptionLicense> NativeOptionLicenceList
        {
            get
            {
                // The property is named NativeOptionLicenceList, spelled with a c; it returns the
                // list field, which is null until a list is assigned.
                return m_NativeOptionLicenseList;
            }
            set
            {
                m_NativeOptionLicenseList = value;
            }
        }
    }
}
