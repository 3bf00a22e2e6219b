/*
 * Groups the option license packages for one device as a BaseInfo record tagged
 * ClassId.NativeOptionLicPackageSet: a package name, the device ID and serial number, and a list
 * of LicensePackage records. The constructor traces and sets the name and serial to null; DeviceID
 * starts at 0 and the list at null because neither is assigned.
 */
using System.Collections.Generic;
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// オプションライセンスパッケージセットクラス
    /// </summary>
    [Serializable]
    public class NativeOptionLicPackageSet : BaseInfo
    {
        private string m_PackageName;
        /// <summary>
        /// DeviceID is a field of its own here, not the inherited m_Key.
        /// </summary>
        private long m_DeviceID;
        private string m_DeviceSerialNo;
        private List<LicensePackage> m_NativeOptionLicPackageList;


        /// <summary>
        /// 初期化
        /// </summary>
        public NativeOptionLicPackageSet()
            : base(ClassId.NativeOptionLicPackageSet)
        {
            SrvcTrace.TraceStart(typeof(NativeOptionLicPackageSet), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_PackageName = null;
            m_DeviceSerialNo = null;
        }

        /// <summary>
        /// オプションライセンスパッケージ名
        /// </summary>
        public string PackageName
        {
            get { return m_PackageName; }
            set { m_PackageName = value; }
        }

        /// <summary>
        /// 機器ユニークID
        /// </summary>
        public long DeviceID
        {
            get { return m_DeviceID; }
            set { m_DeviceID = value; }
        }

        /// <summary>
        /// 機器シリアル番号
        /// </summary>
        public string DeviceSerialNo
        {
            get { return m_DeviceSerialNo; }
            set { m_DeviceSerialNo = value; }
        }

        /// <summary>
        /// オプションライセンスパッケージリスト
        /// </summary>
        public List<LicensePackage> NativeOptionLicPackageList
        {
            get { return m_NativeOptionLicPackageList; }
            // Null until a list is assigned, so callers must set one before adding packages.
            set { m_NativeOptionLicPackageList = value; }
        }
    }
}
