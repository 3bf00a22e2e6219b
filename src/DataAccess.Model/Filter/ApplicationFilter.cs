using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    /// [Class   ] [ApplicationFilter] 
    /// [Access  ] [PUBLIC]
    /// [Overview] DataAccessModelのフィルター（アプリケーション一覧用）
    /// [Explain ] アプリケーション一覧で使用する項目の絞込み条件。
    /// </summary>
    [Serializable()]
    public class ApplicationFilter : BaseFilter
    {

        /// <summary>
        /// [Enum    ] [m_PropID] フィルタクラスのプロパティIndexを使用
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// These key numbers are local to this class. DeviceFilter uses different numbers for
            /// its own AppUniqIDs and DeviceIDs.
            /// </summary>
            AppUniqIDs = 0,     // アプリ固有ID
            DeviceIDs = 1,      // デバイスID
            IsArchive = 2,      // アーカイブフラグ
            IsGetEula = 3,      // EULA情報取得フラグ
            IsSettingDataFileRef = 4, // 設定情報ファイル使用有無
            IsGetFactoryResetFlag = 5 // 工場出荷リセットフラグ取得フラグ
        }

        #region ***Constructor

        /// <summary>
        /// [Method  ] [ApplicationFilter] 
        /// [Access  ] [PUBLIC]
        /// [Overview] ConstructorMethod
        /// [Argument] [NON]
        /// [Return  ] [なし: なし] 
        /// [Throws  ] [なし]
        /// </summary>
        public ApplicationFilter()
            : base(ClassId.ApplicationFilter)
        {
            // Traces under this type's name after the base constructor has already traced
            // BaseFilter.
            SrvcTrace.TraceStart(typeof(ApplicationFilter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        #endregion ***Constructor

        #region ***Property

        /// <summary>
        /// [Property] [AppUniqIDs]
        /// [Access  ] [PUBLIC]
        /// [Overview] アプリ固有IDリストの設定・取得(Read/Write)。
        /// [Explain ] アプリ固有IDリストを設定・取得する。
        /// </summary>
        public List<long> AppUniqIDs
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.AppUniqIDs))
                {
                    return (List<long>)m_Filteres[m_PropID.AppUniqIDs];
                }
                // Unlike GetAppListFilter.DevIDList, an unset list here comes back as null, so
                // callers must check for null before iterating.
                return null;
            }
            set
            {
                m_Filteres[m_PropID.AppUniqIDs] = value;
            }
        }

        /// <summary>
        /// [Property] [DeviceIDs]
        /// [Access  ] [PUBLIC]
        /// [Overview] デバイスIDリストの設定・取得(Read/Write)。
        /// [Explain ] デバイスIDリストを設定・取得する。
        /// </summary>
        public List<long> DeviceIDs
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.DeviceIDs))
                {
                    return (List<long>)m_Filteres[m_PropID.DeviceIDs];
                }
                // Unset returns null, not an empty list. A stored empty list therefore looks
                // different from no criterion at all.
                return null;
            }
            set
            {
                m_Filteres[m_PropID.DeviceIDs] = value;
            }
        }

        /// <summary>
        /// [Property] [IsArchive]
        /// [Access  ] [PUBLIC]
        /// [Overview] アーカイブフラグの設定・取得(Read/Write)。
        /// [Explain ] アーカイブフラグを設定・取得する。
        /// </summary>
        /// <value type="bool">  
        /// アーカイブフラグ
        /// </value>
        public bool IsArchive
        {
            // A stored false and an unset flag both read as false. REG_IsArchive below tells the
            // two cases apart.
            get { return m_Filteres.ContainsKey(m_PropID.IsArchive) ? (bool)m_Filteres[m_PropID.IsArchive] : false; }
            set { m_Filteres[m_PropID.IsArchive] = value; }
        }
        /// <summary>
        /// True once IsArchive has been assigned, whatever value was stored.
        /// </summary>
        public bool REG_IsArchive
        {
            get { return m_Filteres.ContainsKey(m_PropID.IsArchive); }
        }

        /// <summary>
        /// [Property] [IsGetEula]
        /// [Access  ] [PUBLIC]
        /// [Overview] EULA情報取得フラグの設定・取得(Read/Write)。
        /// [Explain ] EULA情報取得フラグを設定・取得する。
        /// </summary>
        /// <value type="bool">  
        /// EULA情報取得フラグ
        /// </value>
        public bool IsGetEula
        {
            // This flag has no REG_ companion, so an unset value and a stored false cannot be told
            // apart.
            get { return m_Filteres.ContainsKey(m_PropID.IsGetEula) ? (bool)m_Filteres[m_PropID.IsGetEula] : false; }
            set { m_Filteres[m_PropID.IsGetEula] = value; }
        }

        /// <summary>
        /// [Property] [REG_IsSettingDataFileRef]
        /// [Access  ] [PUBLIC]
        /// [Overview] 設定情報ファイル使用有無の登録判定。
        /// [Explain ] 設定情報ファイル使用有無が登録されているか取得する。
        /// </summary>
        public bool REG_IsSettingDataFileRef
        {
            // Lets callers ignore IsSettingDataFileRef when it was never set, because its getter
            // returns false in that case too.
            get { return m_Filteres.ContainsKey(m_PropID.IsSettingDataFileRef); }
        }
        public bool IsSettingDataFileRef
        {
            get { return m_Filteres.ContainsKey(m_PropID.IsSettingDataFileRef) ? (bool)m_Filteres[m_PropID.IsSettingDataFileRef] : false; }
            set { m_Filteres[m_PropID.IsSettingDataFileRef] = value; }
        }
        public bool IsGetFactoryResetFlag
        {
            get { return m_Filteres.ContainsKey(m_PropID.IsGetFactoryResetFlag) ? (bool)m_Filteres[m_PropID.IsGetFactoryResetFlag] : false; }
            set { m_Filteres[m_PropID.IsGetFactoryResetFlag] = value; }
        }

        #endregion ***Property
    }

}
