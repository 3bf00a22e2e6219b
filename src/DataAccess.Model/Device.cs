/*
 * Holds one device's record for application management: JVM, DIS and DIS2 versions, two info URLs,
 * a specification ID, capability flags, config and preference schema version lists, authentication
 * data, and a status snapshot taken from the device-select data layer. The constructor passes
 * ClassId.Device to BaseInfo and gives every field a defined start value. The two lists therefore
 * start empty, not null. DeviceID reads and writes the key field inherited from BaseInfo, so the
 * device ID and that key are one stored value. SetDeviceSelectInfo is how device-select data gets
 * in: it creates the DeviceInfo on first use, then lets DeviceInfo.SetDSInfo copy the values
 * across.
 */
using System;
using System.Collections.Generic;

using DbAccesserModel = Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;

using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 種機情報クラス
    /// </summary>
    /// <vermod>1.2.4</vermod>    
    [global::System.Serializable]
    public class Device : BaseInfo
    {
        /// <summary>
        /// JVMバージョン
        /// </summary>
        private string m_JVMVersion;

        /// <summary>
        /// LogInfoURL
        /// </summary>
        private string m_LogInfoURL;

        /// <summary>
        /// DevInfoURL
        /// </summary>
        private string m_DevInfoURL;

        /// <summary>
        /// デバイス仕様ID
        /// </summary>
        private string m_DeviceSpecificationID;

        /// <summary>
        /// DISバージョン
        /// </summary>
        private string m_DISVersion;

        /// <summary>
        /// DIS2バージョン
        /// </summary>
        private string m_DIS2Version;

        /// <summary>
        /// 認証情報
        /// </summary>
        private DeviceAuthentication m_Authentication;

        /// <summary>
        /// DeviceSelectで取得した種機情報
        /// </summary>
        private DeviceInfo m_DeviceSelectInfo;

        /// <summary>
        /// アプリケーション情報格納日時
        /// </summary>
        private DateTime m_AppInfoDate;

        /// <summary>
        /// WLS対応種機かどうか
        /// </summary>
        private bool m_IsWLS;

        /// <summary>
        /// Eagle対応ファームウェアかどうか
        /// </summary>
        private bool m_IsEagle;

        /// <summary>
        /// LEA対応ファームウェアかどうか
        /// </summary>
        private bool m_IsLEA;

        /// <summary>
        /// コンフィグschema対応バージョンリスト
        /// </summary>
        private List<string> m_ConfSchemaVersionList;

        /// <summary>
        /// 環境設定schema対応バージョンリスト
        /// </summary>
        private List<string> m_PrefSchemaVersionList;

        /// <summary>
        /// Eagleサポートサービス情報
        /// </summary>
        private Definition.EagleServiceType m_EagleSupportServices;

        /// <summary>
        /// DAM_DEVICEテーブルのレコードが存在するか
        /// </summary>
        private bool m_isInDamDeviceTable;
        
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public Device()
            : base(ClassId.Device)
        {
            SrvcTrace.TraceStart(typeof(Device), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The string and object fields start null. Nothing in this class creates
            // Authentication, and only SetDeviceSelectInfo creates DeviceSelectInfo, so callers
            // must check both for null before use.
            m_JVMVersion = null;
            m_LogInfoURL = null;
            m_DevInfoURL = null;
            m_DeviceSpecificationID = null;
            m_DISVersion = null;
            m_DIS2Version = null;
            m_Authentication = null;
            m_DeviceSelectInfo = null;
            // DateTime.MinValue means no application info date has been stored yet. It compares
            // earlier than any real date, so a check such as AppInfoDate < someDate is true for a
            // new Device.
            m_AppInfoDate = DateTime.MinValue;
            // The three capability flags start false, so a new Device reads as supporting none of
            // them until code sets them.
            m_IsWLS = false;
            m_IsEagle = false;
            m_IsLEA = false;
            // Both schema version lists start empty, not null, so callers can Add to them or loop
            // over them at once. The setters can still replace them with null.
            m_ConfSchemaVersionList = new List<string>();
            m_PrefSchemaVersionList = new List<string>();
            // EagleServiceType.None is the start value, so no Eagle service reads as supported
            // until EagleSupportServices is assigned.
            m_EagleSupportServices = Definition.EagleServiceType.None;
            // Starts false, and nothing in this class sets it to true; only a caller of the
            // IsInDamDeviceTable setter can do that.
            m_isInDamDeviceTable = false;
        }


        /// <summary>
        /// デバイスIDプロパティです
        /// </summary>
        public long DeviceID
        {
            // There is no separate field here: the device ID is the inherited key. Setting
            // DeviceID therefore also changes the key the base class holds, and the reverse.
            get { return m_Key; }
            set { m_Key = value; }
        }

        /// <summary>
        /// JVMバージョンプロパティです
        /// </summary>
        public string JVMVersion
        {
            get { return m_JVMVersion; }
            set { m_JVMVersion = value; }
        }

        /// <summary>
        /// LogInfoURLを取得／設定します
        /// </summary>
        public string LogInfoURL
        {
            get { return m_LogInfoURL; }
            set { m_LogInfoURL = value; }
        }

        /// <summary>
        /// DevInfoURLを取得／設定します
        /// </summary>
        public string DevInfoURL
        {
            get { return m_DevInfoURL; }
            set { m_DevInfoURL = value; }
        }

        /// <summary>
        /// デバイス仕様IDを取得／設定します
        /// </summary>
        public string DeviceSpecificationID
        {
            get { return m_DeviceSpecificationID; }
            set { m_DeviceSpecificationID = value; }
        }

        /// <summary>
        /// DISバージョンを取得／設定します
        /// </summary>
        public string DISVersion
        {
            get { return m_DISVersion; }
            set { m_DISVersion = value; }
        }

        /// <summary>
        /// DIS2バージョンを取得／設定します
        /// </summary>
        public string DIS2Version
        {
            get { return m_DIS2Version; }
            set { m_DIS2Version = value; }
        }

        /// <summary>
        /// 認証情報を取得／設定します
        /// </summary>
        public DeviceAuthentication Authentication
        {
            get { return m_Authentication; }
            set { m_Authentication = value; }
        }

        /// <summary>
        /// DeviceSelectInfoを取得／設定
        /// </summary>
        public DeviceInfo DeviceSelectInfo
        {
            // Stays null until it is assigned or until SetDeviceSelectInfo runs.
            get { return m_DeviceSelectInfo; }
            set { m_DeviceSelectInfo = value; }
        }


        /// <summary>
        /// アプリケーション情報格納日時を取得／設定を行います
        /// </summary>
        public DateTime AppInfoDate
        {
            get { return m_AppInfoDate; }
            set { m_AppInfoDate = value; }
        }

        /// <summary>
        /// WLS対応種機かどうかを取得／設定を行います
        /// </summary>
        public bool IsWLS
        {
            get { return m_IsWLS; }
            set { m_IsWLS = value; }
        }

        /// <summary>
        /// Eagle対応ファームウェアかどうかを取得／設定を行います
        /// </summary>
        public bool IsEagle
        {
            get { return m_IsEagle; }
            set { m_IsEagle = value; }
        }

        /// <summary>
        /// LEA対応ファームウェアかどうかを取得／設定を行います
        /// </summary>
        public bool IsLEA
        {
            get { return m_IsLEA; }
            set { m_IsLEA = value; }
        }

        /// <summary>
        /// コンフィグschema対応バージョンリストを取得／設定を行います
        /// </summary>
        public List<string> ConfSchemaVersionList
        {
            get { return m_ConfSchemaVersionList; }
            set { m_ConfSchemaVersionList = value; }
        }

        /// <summary>
        /// 環境設定schema対応バージョンリストを取得／設定を行います
        /// </summary>
        public List<string> PrefSchemaVersionList
        {
            get { return m_PrefSchemaVersionList; }
            set { m_PrefSchemaVersionList = value; }
        }

        /// <summary>
        /// Eagleサポートサービス情報を取得／設定を行います
        /// </summary>
        public Definition.EagleServiceType EagleSupportServices
        {
            get { return m_EagleSupportServices; }
            set { m_EagleSupportServices = value; }
        }

        /// <summary>
        /// DeviceSelectInfoを設定を行います
        /// </summary>
        public void SetDeviceSelectInfo(DbAccesserModel.DeviceInfo dsInfo)
        {
            // The DeviceInfo is created on the first call only. Later calls reuse the same object,
            // and SetDSInfo overwrites its values, so a second call with other data replaces what
            // the first one stored.
            if (this.DeviceSelectInfo == null)
            {
                this.DeviceSelectInfo = new DeviceInfo();
            }

            // If dsInfo is null, SetDSInfo reads from it and throws NullReferenceException. By
            // then the new, empty DeviceInfo created above is already attached to this Device.
            DeviceSelectInfo.SetDSInfo(dsInfo);
        }

        /// <summary>
        /// DAM_DEVICEテーブルのレコードが存在するか
        /// </summary>
        public bool IsInDamDeviceTable
        {
            get { return m_isInDamDeviceTable; }
            set { m_isInDamDeviceTable = value; }
        }
    }
}
