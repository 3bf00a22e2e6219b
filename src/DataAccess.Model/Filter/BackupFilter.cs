using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    ///  [Class   ] [BackupFilter] 
    ///  [Access  ] [PUBLIC]
    ///  [Overview] DataAccessModelのフィルター（バックアップ一覧取得）
    ///  [Explain ] バックアップ一覧で使用する項目の絞込み条件。
    /// </summary>
    [Serializable]
    public class BackupFilter : BaseFilter
    {

        /// <summary>
        /// [ENUM    ] [m_PropID] BackupFilterクラスのプロパティIndexを使用
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// These values are keys only within this class. Another filter class can use the same
            /// numbers without conflict, because each instance has its own table.
            /// </summary>
            BackupID = 0,           // バックアップID
            BackupName = 1,         // バックアップ名
            BackupListType = 2,     // バックアップ一覧の取得対象
            /// <summary>
            /// 登録状態
            /// </summary>
            Registered = 3,
            /// <summary>
            /// 対象デバイス名
            /// </summary>
            DeviceName = 4,
            /// <summary>
            /// 対象デバイスIpアドレスv4
            /// </summary>
            Ipv4Address = 5,
            /// <summary>
            /// 対象デバイスIpアドレスv6
            /// </summary>
            Ipv6Address = 6,
            /// <summary>
            /// 取得データタイプ
            /// </summary>
            GetDataType = 7,
        }

        /// <summary>
        /// [Method  ] [BackupFilter] 
        /// [Access  ] [PUBLIC]
        /// [Overview] ConstructorMethod
        /// [Argument] [NON]
        /// [Return  ] [なし: なし] 
        /// [Throws  ] [なし]
        /// </summary>
        public BackupFilter()
            : base(ClassId.BackupFilter)
        {
            // Runs after the base constructor has already set the class ID to
            // ClassId.BackupFilter.
            SrvcTrace.TraceStart(typeof(BackupFilter), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// [Property] [BackupID] 
        /// [Access  ] [PUBLIC]
        /// [Overview] バックアップIDの設定・取得(Read/Write)。
        /// [Explain ] バックアップIDを設定・取得する。
        /// </summary>
        /// <value type="long">  
        /// バックアップID
        /// </value>
        public long BackupID
        {
            // When no ID has been stored, the result is 0. Callers cannot tell an unset ID from a
            // stored 0, because this class has no REG_ property for it.
            get { return m_Filteres.ContainsKey(m_PropID.BackupID) ? (long)m_Filteres[m_PropID.BackupID] : 0; }
            set { m_Filteres[m_PropID.BackupID] = value; }
        }

        /// <summary>
        /// [Property] [BackupName] 
        /// [Access  ] [PUBLIC]
        /// [Overview] バックアップ名の設定・取得(Read/Write)。
        /// [Explain ] バックアップ名を設定・取得する。
        /// </summary>
        /// <value type="string">  
        /// バックアップ名
        /// </value>
        public string BackupName
        {
            // The cast is on the stored object; storing a non-string under this key is not
            // possible through the typed setter.
            get { return m_Filteres.ContainsKey(m_PropID.BackupName) ? (string)m_Filteres[m_PropID.BackupName] : null; }
            set { m_Filteres[m_PropID.BackupName] = value; }
        }

        /// <summary>
        /// [Property] [BackupListType] 
        /// [Access  ] [PUBLIC]
        /// [Overview] バックアップ一覧の取得対象の設定・取得(Read/Write)。
        /// [Explain ] バックアップ一覧の取得対象を設定・取得する。
        /// </summary>
        /// <value type="BackupListType">  
        /// バックアップ一覧の取得対象
        /// </value>
        public BackupListType BackupListType
        {
            // When no list type has been stored, the result is BackupListType.All.
            get { return m_Filteres.ContainsKey(m_PropID.BackupListType) ? (BackupListType)m_Filteres[m_PropID.BackupListType] : BackupListType.All; }
            set { m_Filteres[m_PropID.BackupListType] = value; }
        }

        /// <summary>
        /// [Property] [Registered] 
        /// [Access  ] [PUBLIC]
        /// [Overview] 登録状態の設定・取得(Read/Write)。
        /// [Explain ] 登録状態を設定・取得する。
        /// </summary>
        /// <value type="string">  
        /// 登録状態
        /// </value>
        public string Registered
        {
            // Registered is held as a string rather than a flag. When it is unset, the result is
            // null.
            get { return m_Filteres.ContainsKey(m_PropID.Registered) ? (string)m_Filteres[m_PropID.Registered] : null; }
            set { m_Filteres[m_PropID.Registered] = value; }
        }

        /// <summary>
        /// [Property] [DeviceName] 
        /// [Access  ] [PUBLIC]
        /// [Overview] 対象デバイス名の設定・取得(Read/Write)。
        /// [Explain ] 対象デバイス名を設定・取得する。
        /// </summary>
        /// <value type="string">  
        /// 対象デバイス名
        /// </value>
        public string DeviceName
        {
            // A null result can mean either that nothing was set or that null was stored
            // explicitly.
            get { return m_Filteres.ContainsKey(m_PropID.DeviceName) ? (string)m_Filteres[m_PropID.DeviceName] : null; }
            set { m_Filteres[m_PropID.DeviceName] = value; }
        }

        /// <summary>
        /// [Property] [Ipv4Address] 
        /// [Access  ] [PUBLIC]
        /// [Overview] 対象デバイスIpアドレスv4の設定・取得(Read/Write)。
        /// [Explain ] 対象デバイスIpアドレスv4を設定・取得する。
        /// </summary>
        /// <value type="string">  
        /// 対象デバイスIpアドレスv4
        /// </value>
        public string Ipv4Address
        {
            // The address is kept as the caller's string, with no parsing or format checks.
            get { return m_Filteres.ContainsKey(m_PropID.Ipv4Address) ? (string)m_Filteres[m_PropID.Ipv4Address] : null; }
            set { m_Filteres[m_PropID.Ipv4Address] = value; }
        }

        /// <summary>
        /// [Property] [Ipv6Address] 
        /// [Access  ] [PUBLIC]
        /// [Overview] 対象デバイスIpアドレスv6の設定・取得(Read/Write)。
        /// [Explain ] 対象デバイスIpアドレスv6を設定・取得する。
        /// </summary>
        /// <value type="string">  
        /// 対象デバイスIpアドレスv6
        /// </value>
        public string Ipv6Address
        {
            // The address is kept as the caller's string, with no parsing or format checks.
            get { return m_Filteres.ContainsKey(m_PropID.Ipv6Address) ? (string)m_Filteres[m_PropID.Ipv6Address] : null; }
            set { m_Filteres[m_PropID.Ipv6Address] = value; }
        }

        /// <summary>
        /// [Property] [GetDataType] 
        /// [Access  ] [PUBLIC]
        /// [Overview] 取得データタイプの設定・取得(Read/Write)。
        /// [Explain ] 取得データタイプを設定・取得する。
        /// </summary>
        /// <value type="BackupType">取得データタイプ</value>
        public BackupType GetDataType
        {
            // When no data type has been stored, the result is all data types (Configuration, Preference and LEA).
            get { return m_Filteres.ContainsKey(m_PropID.GetDataType) ? (BackupType)m_Filteres[m_PropID.GetDataType] : BackupType.Configuration | BackupType.Preference | BackupType.LEA; }
            set { m_Filteres[m_PropID.GetDataType] = value; }
        }

    }
}
