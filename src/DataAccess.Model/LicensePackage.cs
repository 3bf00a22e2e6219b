/*
 * Models a license package as a BaseInfo record tagged ClassId.LicensePackage, with its key
 * exposed as LicensePackageUniqueID. Besides package and order identifiers, names, archive data
 * and a URL, it owns a list of License records. The constructor traces, sets package and order
 * type to UnKnown, strings to null, the archive date to MinValue and the license list to a new
 * empty list. EncryptionID is not assigned, so it starts at 0.
 */
using System.Collections.Generic;
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ライセンスパッケージクラス
    /// </summary>
    [Serializable]
    public class LicensePackage : BaseInfo
    {
        private string m_PackageID;
        private string m_LicPackageName;
        private PackageType m_PackageType;
        private OrderType m_OrderType;
        private string m_OrderVersion;
        private string m_ArchiveName;
        private DateTime m_ArchiveDate;
        private string m_PackageUrl;
        private List<License> m_LicenseList;
        private string m_AppPackageName;
        private int m_EncryptionID;


        /// <summary>
        /// 初期化
        /// </summary>
        public LicensePackage() : base(ClassId.LicensePackage)
        {
            SrvcTrace.TraceStart(typeof(LicensePackage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_PackageID = null;
            m_LicPackageName = null;
            m_PackageType = PackageType.UnKnown;
            m_OrderType = OrderType.UnKnown;
            m_OrderVersion = null;
            m_ArchiveName = null;
            m_ArchiveDate = DateTime.MinValue;
            m_PackageUrl = null;
            // The license list starts empty rather than null, unlike the serial list inside
            // License, so licenses can be added to a new package at once.
            m_LicenseList = new List<License>();
            m_AppPackageName = null;

        }

        /// <summary>
        /// 機器固有ライセンスユニークID
        /// </summary>
        public long LicensePackageUniqueID
        {
            get
            {
                // No separate field: this reads the inherited m_Key, so the package ID and the
                // BaseInfo key always match.
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        public string PackageID
        {
            get { return m_PackageID; }
            set { m_PackageID = value; }
        }

        public string LicPackageName
        {
            get { return m_LicPackageName; }
            set { m_LicPackageName = value; }
        }

        public PackageType PackageType
        {
            get { return m_PackageType; }
            set { m_PackageType = value; }
        }

        public OrderType OrderType
        {
            get { return m_OrderType; }
            set { m_OrderType = value; }
        }

        public string OrderVersion
        {
            get { return m_OrderVersion; }
            set { m_OrderVersion = value; }
        }
        public string ArchiveName
        {
            get { return m_ArchiveName; }
            set { m_ArchiveName = value; }
        }

        public DateTime ArchiveDate
        {
            get { return m_ArchiveDate; }
            set { m_ArchiveDate = value; }
        }

        public string PackageUrl
        {
            get { return m_PackageUrl; }
            set { m_PackageUrl = value; }
        }

        public List<License> LicenseList
        {
            get { return m_LicenseList; }
            // The setter replaces the list reference, so a caller can store null here after
            // construction.
            set { m_LicenseList = value; }
        }

        public string AppPackageName
        {
            get { return m_AppPackageName; }
            set { m_AppPackageName = value; }
        }

        public int EncryptionID
        {
            // A plain int, 0 on a new package, with no check on the values it may take.
            get { return m_EncryptionID; }
            set { m_EncryptionID = value; }
        }

    }
}
