using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    /// [Class   ] [DeviceFilter] 
    /// [Access  ] [PUBLIC]
    /// [Overview] デバイスフィルタクラス
    /// [Explain ] デバイス一覧表示で使用する項目の絞込み条件。
    /// </summary>
    [Serializable]
    public class DeviceFilter : BaseFilter
    {
        #region ***Constructor

        /// <summary>
        /// [Method  ] [DeviceFilter] 
        /// [Access  ] [PUBLIC]
        /// [Overview] ConstructorMethod
        /// [Explain ] Constructor
        /// [Argument] [NON]
        /// [Return  ] [なし: なし] 
        /// [Throws  ] [なし]
        /// </summary>
        public DeviceFilter()
            : base(ClassId.DeviceFilter)
        {
            // Runs after BaseFilter has already created the empty criteria table.
            SrvcTrace.TraceStart(typeof(DeviceFilter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion ***Constructor

        #region Enumeration

        /// <summary>
        /// [ENUM    ] [m_PropID] DeviceFilterクラスのプロパティIndexを使用
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// Each value is this class's key into m_Filteres. Adding a member needs a value not
            /// yet used in this enum.
            /// </summary>
            Serial = 0,
            FilterInfo = 1,
            iQUserID = 2,
            DevGrpID = 3,
            GroupIDs = 4,
            TargetDeviceList = 5,
            CmcID = 6,
            ExcludeGroup = 7,
            DeviceIDs = 8,
            AppUniqIDs = 9, // アプリ固有ID
            IsAuthenticate = 10, // 認証対象判定フラグ
            GetAuthenticate = 11, // 認証デバイス抽出フラグ
            DevType = 12,       // 過マル子/PSCLフィルタ
        }

        #endregion

        #region ***Const

        /// <summary>
        /// [Const   ] [NOSET_DEVGRPID] 
        /// [Type    ] [int] 
        /// [Explain ] Filter初期値。
        /// </summary>
        private const int NOSET_DEVGRPID = -3;

        #endregion ***Const

        #region ***property

        /// <summary>
        /// [Property] [Serial] 
        /// [Access  ] [PUBLIC]
        /// [Overview] シリアル番号の設定・取得(Read/Write)。
        /// [Explain ] シリアル番号を設定・取得する。
        /// </summary>
        public string Serial
        {
            // Reads the value through REG_Serial, so both properties depend on the same key test.
            get { return REG_Serial ? (string)m_Filteres[m_PropID.Serial] : null; }
            set { m_Filteres[m_PropID.Serial] = value; }
        }

        /// <summary>
        /// [Property] [REG_Serial] 
        /// [Access  ] [PUBLIC]
        /// [Overview] シリアル番号の登録判定。
        /// [Explain ] シリアル番号が登録されているか取得する。
        /// </summary>
        public bool REG_Serial
        {
            // True whenever Serial has been assigned, including when null was stored.
            get { return m_Filteres.ContainsKey(m_PropID.Serial); }
        }
        
        /// <summary>
        /// [Property] [FilterInfo] 
        /// [Access  ] [PUBLIC]
        /// [Overview] 絞込み条件の設定・取得(Read/Write)。
        /// [Explain ] 絞込み条件を設定・取得する。
        /// </summary>
        /// <value type="selectFilter">  
        /// 絞込み条件
        /// </value>
        public selectFilter FilterInfo
        {
            // The nested selectFilter object is stored by reference, not copied.
            get { return m_Filteres.ContainsKey(m_PropID.FilterInfo) ? (selectFilter)m_Filteres[m_PropID.FilterInfo] : null; }
            set { m_Filteres[m_PropID.FilterInfo] = value; }
        }

        /// <summary>
        /// [Property] [iQUserID] 
        /// [Access  ] [PUBLIC]
        /// [Overview] ログイン中のユーザIDの設定・取得(Read/Write)。
        /// [Explain ] ログイン中のユーザIDを設定・取得する。
        /// </summary>
        /// <value type="long">  
        /// ログイン中のユーザID
        /// </value>
        public long iQUserID
        {
            // When no user ID has been stored, the result is 0.
            get { return m_Filteres.ContainsKey(m_PropID.iQUserID) ? (long)m_Filteres[m_PropID.iQUserID] : 0; }
            set { m_Filteres[m_PropID.iQUserID] = value; }
        }

        /// <summary>
        /// [Property] [DevGrpID] 
        /// [Access  ] [PUBLIC]
        /// [Overview] デバイスグループの設定・取得(Read/Write)。
        /// [Explain ] デバイスグループを設定・取得する。
        /// </summary>
        /// <value type="int">  
        /// デバイスグループID
        /// </value>
        public int DevGrpID
        {
            // NOSET_DEVGRPID (-3) is the unset marker. Because that value can be stored like any
            // other int, a stored -3 reads the same as unset.
            get { return m_Filteres.ContainsKey(m_PropID.DevGrpID) ? (int)m_Filteres[m_PropID.DevGrpID] : NOSET_DEVGRPID; }
            set
            {
                m_Filteres[m_PropID.DevGrpID] = value;
            }
        }

        /// <summary>
        /// [Property] [GroupIDs] 
        /// [Access  ] [PUBLIC]
        /// [Overview] リストのグループIDの設定・取得(Read/Write)。
        /// [Explain ] リストのグループIDを設定・取得する。
        /// </summary>
        /// <value type="List<int>">  
        /// リストのグループID
        /// </value>
        public List<int> GroupIDs
        {
            // The group list is stored by reference. When it is unset, the result is null.
            get { return m_Filteres.ContainsKey(m_PropID.GroupIDs) ? (List<int>)m_Filteres[m_PropID.GroupIDs] : null; }
            set { m_Filteres[m_PropID.GroupIDs] = value; }
        }

        /// <summary>
        /// [Property] [TargetDeviceList]
        /// [Access  ] [PUBLIC]
        /// [Overview] 絞込み条件の設定・取得(Read/Write)。
        /// [Explain ] 絞込み条件を設定・取得する。
        /// </summary>
        /// <value type="List<TargetDevice>">TargetDeviceクラスのList</value>
        public List<DeviceGroupAccessUtility.TargetDevice> TargetDeviceList
        {
            // The TargetDevice list is stored by reference. When it is unset, the result is null.
            get { return m_Filteres.ContainsKey(m_PropID.TargetDeviceList) ? (List<DeviceGroupAccessUtility.TargetDevice>)m_Filteres[m_PropID.TargetDeviceList] : null; }
            set { m_Filteres[m_PropID.TargetDeviceList] = value; }
        }
        /// <summary>
        /// [Property] [CmcID]
        /// [Access  ] [PUBLIC]
        /// [Overview] ログイン者のComponentManagerIDの設定・取得(Read/Write)。
        /// [Explain ] ログイン者のComponentManagerIDを設定・取得する。
        /// </summary>
        public long CmcID
        {
            // When no ID has been stored, the result is 0.
            get { return m_Filteres.ContainsKey(m_PropID.CmcID) ? (long)m_Filteres[m_PropID.CmcID] : 0; }
            set { m_Filteres[m_PropID.CmcID] = value; }
        }

        /// <summary>
        /// [Property] [ExcludeGroup]
        /// [Access  ] [PUBLIC]
        /// [Overview] フィルタにデバイスグループを含めるかどうかの設定・取得(Read/Write)。
        /// [Explain ] 
        /// フィルタにデバイスグループを含めるかどうかの設定・取得する。
        /// true：含めない。false：含める。
        /// </summary>
        public bool ExcludeGroup
        {
            // Per the summary, true means device groups are left out. When unset, the result is
            // false, meaning groups are included.
            get { return m_Filteres.ContainsKey(m_PropID.ExcludeGroup) ? (bool)m_Filteres[m_PropID.ExcludeGroup] : false; }
            set { m_Filteres[m_PropID.ExcludeGroup] = value; }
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
                // Unset returns null, which is different from GetAppListFilter.DevIDList.
                return null;
            }
            set
            {
                m_Filteres[m_PropID.DeviceIDs] = value;
            }
        }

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
                // Unset returns null. This key is 9 here but 0 in ApplicationFilter; the tables
                // are per instance, so the numbers do not clash.
                return null;
            }
            set
            {
                m_Filteres[m_PropID.AppUniqIDs] = value;
            }
        }
        /// <summary>
        /// [Property] [IsAuthenticate]
        /// [Access  ] [PUBLIC]
        /// [Overview] 認証対象判定フラグの設定・取得(Read/Write)。
        /// [Explain ] 認証対象判定フラグを設定・取得する。
        /// </summary>
        public bool IsAuthenticate
        {
            // When unset, the result is false. This flag has no REG_ companion.
            get { return m_Filteres.ContainsKey(m_PropID.IsAuthenticate) ? (bool)m_Filteres[m_PropID.IsAuthenticate] : false; }
            set { m_Filteres[m_PropID.IsAuthenticate] = value; }
        }
        /// <summary>
        /// [Property] [GetAuthenticate]
        /// [Access  ] [PUBLIC]
        /// [Overview] 認証デバイス抽出フラグの設定・取得(Read/Write)。
        /// [Explain ] 認証デバイス抽出フラグを設定・取得する。
        /// </summary>
        public bool GetAuthenticate
        {
            // When unset, the result is false. This flag has no REG_ companion.
            get { return m_Filteres.ContainsKey(m_PropID.GetAuthenticate) ? (bool)m_Filteres[m_PropID.GetAuthenticate] : false; }
            set { m_Filteres[m_PropID.GetAuthenticate] = value; }
        }
        /// <summary>
        /// [Property] [DevType]
        /// [Access  ] [PUBLIC]
        /// [Overview] 過マル子/PSCLフィルタの設定・取得(Read/Write)
        /// [Explain ] 過マル子/PSCLフィルタを設定・取得する
        /// </summary>
        public DeviceTargetType DevType
        {
            // When no device type has been stored, the result is DeviceTargetType.All.
            get { return m_Filteres.ContainsKey(m_PropID.DevType) ? (DeviceTargetType)m_Filteres[m_PropID.DevType] : DeviceTargetType.All; }
            set { m_Filteres[m_PropID.DevType] = value; }
        }

        #endregion ***property
    }
}
