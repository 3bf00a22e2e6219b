/*
 * Describes one application installed on a device, built on BaseInfo with the
 * ClassId.InstalledApplication tag. The device ID has no field of its own: DeviceID reads and
 * writes the inherited m_Key, so this record's key is the device it belongs to. The constructor
 * gives each own field an explicit empty value: IDs and counters zero, dates DateTime.MinValue,
 * license status Unknown, kind its default and the native name null. Every property just stores or
 * returns its field with no checks.
 */
using System;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    [Serializable]
    public class InstalledApplication : BaseInfo
    {

        private long m_AppUniqueID;
        private long m_LicenseUniqueID;
        private DateTime m_InstalledDate;
        private DateTime m_ExpirationDate;
        private int m_ExpiresAfter;
        private int m_ApplicationStatus;
        private LicenseStatusType m_LicenseStatus;
        private AppKind m_AppKind;
        private string m_NativeAppName;
        private DateTime m_ContractEndDate;

        public InstalledApplication() : base(ClassId.InstalledApplication)
        {
            m_AppUniqueID = 0;
            m_LicenseUniqueID = 0;
            // DateTime.MinValue is the empty value for the installed, expiration and contract end
            // dates; comparing against it tells an unset date from a real one.
            m_InstalledDate = DateTime.MinValue;
            m_ExpirationDate = DateTime.MinValue;
            m_ExpiresAfter = 0;
            m_ApplicationStatus = 0;
            // Unlike AppKind on the next line, the status is set by its named Unknown member.
            m_LicenseStatus = LicenseStatusType.Unknown;
            // default(AppKind) is the enum value 0, whether or not a named member has that value.
            m_AppKind = default(AppKind);
            m_NativeAppName = null;
            m_ContractEndDate = DateTime.MinValue;
        }

        public long DeviceID
        {
            get
            {
                // DeviceID shares storage with the inherited m_Key, so setting DeviceID changes
                // the record key and the other way round.
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        public long AppUniqueID
        {
            get
            {
                return m_AppUniqueID;
            }
            set
            {
                m_AppUniqueID = value;
            }
        }
        public long LicenseUniqueID
        {
            get
            {
                return m_LicenseUniqueID;
            }
            set
            {
                m_LicenseUniqueID = value;
            }
        }
        public DateTime InstalledDate
        {
            get
            {
                return m_InstalledDate;
            }
            set
            {
                m_InstalledDate = value;
            }
        }
        public DateTime ExpirationDate
        {
            get
            {
                return m_ExpirationDate;
            }
            set
            {
                m_ExpirationDate = value;
            }
        }
        public int ExpiresAfter
        {
            get
            {
                // ExpiresAfter and ApplicationStatus are plain ints stored without a range check,
                // so negative values are kept as given.
                return m_ExpiresAfter;
            }
            set
            {
                m_ExpiresAfter = value;
            }
        }
        public int ApplicationStatus
        {
            get
            {
                return m_ApplicationStatus;
            }
            set
            {
                m_ApplicationStatus = value;
            }
        }
        public LicenseStatusType LicenseStatus
        {
            get
            {
                return m_LicenseStatus;
            }
            set
            {
                m_LicenseStatus = value;
            }
        }

        public AppKind AppKind
        {
            get
            {
                return m_AppKind;
            }
            set
            {
                m_AppKind = value;
            }
        }

        public string NativeAppName
        {
            get
            {
                return m_NativeAppName;
            }
            set
            {
                m_NativeAppName = value;
            }
        }

        public DateTime ContractEndDate
        {
            get
            {
                return m_ContractEndDate;
            }
            set
            {
                m_ContractEndDate = value;
            }
        }
    }
}
