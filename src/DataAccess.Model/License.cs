/*
 * Models one license as a BaseInfo record tagged ClassId.License, whose key is exposed as
 * LicenseUniqueID. It carries a license ID, file version, name, type, application ID, archive name
 * and date, and a list of device serial numbers. The constructor makes a trace call naming the
 * type and the information XML file constant, then sets strings and the serial list to null, the
 * type to None and the archive date to DateTime.MinValue. Properties store and return their fields
 * without checks; NativeOptionLicense derives from this class and runs this constructor too.
 */
using System.Collections.Generic;
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ライセンスクラス
    /// </summary>
    [Serializable]
    public class License : BaseInfo
    {
        private string m_LicenseID;
        private string m_LicenseFileVersion;
        private string m_LicenseName;
        /// <summary>
        /// The serial number list starts null, not empty, so readers have to test for null before
        /// counting or looping.
        /// </summary>
        private List<string> m_DeviceSerialNoList;
        private LicenseType m_Type;
        private string m_ApplicationID;
        private string m_ArchiveName;
        private DateTime m_ArchiveDate;

        /// <summary>
        /// 初期化
        /// </summary>
        public License() : base(ClassId.License)
        {
            // The trace call runs before any field is assigned, so it sees the object with only
            // the base class set up.
            SrvcTrace.TraceStart(typeof(License), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_LicenseID = null;
            m_LicenseFileVersion = null;
            m_LicenseName = null;
            m_DeviceSerialNoList = null;
            // None is the default type until a loader sets a different one.
            m_Type = LicenseType.None;
            m_ApplicationID = null;
            m_ArchiveName = null;
            // MinValue marks an archive date that was never set.
            m_ArchiveDate = DateTime.MinValue;
        }

        /// <summary>
        /// 機器固有ライセンスユニークID
        /// </summary>
        public long LicenseUniqueID
        {
            get
            {
                // LicenseUniqueID has no field of its own; it reads and writes the inherited
                // m_Key.
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        /// <summary>
        /// ライセンス番号
        /// </summary>
        public string LicenseID
        {
            get
            {
                return m_LicenseID;
            }
            set
            {
                m_LicenseID = value;
            }
        }

        /// <summary>
        /// ライセンスファイルバージョン
        /// </summary>
        public string LicenseFileVersion
        {
            get
            {
                return m_LicenseFileVersion;
            }
            set
            {
                m_LicenseFileVersion = value;
            }
        }

        /// <summary>
        /// ライセンス名
        /// </summary>
        public string LicenseName
        {
            get
            {
                return m_LicenseName;
            }
            set
            {
                m_LicenseName = value;
            }
        }

        /// <summary>
        /// デバイスシリアルリスト
        /// </summary>
        public List<string> DeviceSerialNoList
        {
            get
            {
                return m_DeviceSerialNoList;
            }
            set
            {
                // Stores the caller's list reference, so adding to that list afterwards changes
                // what this property returns.
                m_DeviceSerialNoList = value;
            }
        }

        /// <summary>
        /// ライセンス種別
        /// </summary>
        public LicenseType Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                // Any LicenseType value is accepted, including None, which a new license already
                // holds.
                m_Type = value;
            }
        }

        /// <summary>
        /// アプリケーション番号
        /// </summary>
        public string ApplicationID
        {
            get
            {
                return m_ApplicationID;
            }
            set
            {
                m_ApplicationID = value;
            }
        }

        /// <summary>
        /// アーカイブ名
        /// </summary>
        public string ArchiveName
        {
            get
            {
                return m_ArchiveName;
            }
            set
            {
                m_ArchiveName = value;
            }
        }

        /// <summary>
        /// アーカイブ生成日
        /// </summary>
        public DateTime ArchiveDate
        {
            get
            {
                return m_ArchiveDate;
            }
            set
            {
                m_ArchiveDate = value;
            }
        }
    }
}
