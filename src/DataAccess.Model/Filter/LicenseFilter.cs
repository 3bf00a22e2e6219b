/*
 * Holds the narrowing conditions for a license list as entries in the inherited m_Filteres
 * hashtable, keyed by the private m_PropID enum. Each setter writes its key, and each getter
 * checks ContainsKey first and returns a fixed default when the key is absent, so reading an unset
 * condition never throws. The REG_ properties report whether a key was written at all, which is
 * the only way to tell an unset IsUsed or AppType from one stored with the same value as its
 * default.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    /// [Class   ] [LicenseFilter] 
    /// [Access  ] [PUBLIC]
    /// [Overview] DataAccessModelのフィルター（ライセンス一覧用）
    /// [Explain ] ライセンス一覧で使用する項目の絞込み条件。
    /// </summary>
    [Serializable()]
    public class LicenseFilter : BaseFilter
    {
        #region ***Constructor

        /// <summary>
        /// [Method  ] [LicenseFilter] 
        /// [Access  ] [PUBLIC]
        /// [Overview] ConstructorMethod
        /// [Argument] [NON]
        /// [Return  ] [なし: なし] 
        /// [Throws  ] [なし]
        /// </summary>
        public LicenseFilter()
            : base(ClassId.LicenseFilter)
        {
            // The base constructor runs first, so m_Filteres already exists and BaseFilter's own
            // trace call has already been made before this one; the class ID passed up is
            // ClassId.LicenseFilter, 0x0000C000.
            SrvcTrace.TraceStart(typeof(LicenseFilter), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion ***Constructor

        #region Enumeration

        /// <summary>
        /// [ENUM    ] [m_PropID] LicenseFilterクラスのプロパティIndexを使用
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// Each member is a hashtable key, so values must stay unique within this enum; two
            /// properties sharing a value would overwrite each other's condition. They only need to
            /// be distinct here, since every filter instance has its own table.
            /// </summary>
            LicenseUniqIDs = 0,    // ライセンス固有IDリスト
            AppCategory = 1,       // アプリケーションカテゴリ(アプリ/アプリ以外)
            IsUsed = 2,            // 設定・解除状態
            AppType = 3,           // アクティブ/ノンアクティブ
            ApplicationIDs = 4,     // アプリケーションID文字列リスト
            IsGetCounter = 5,       // カウント情報取得フラグ
        }

        #endregion

        #region ***Property

        /// <summary>
        /// [Property] [LicenseUniqIDs]
        /// [Access  ] [PUBLIC]
        /// [Overview] ライセンス固有IDリストの設定・取得(Read/Write)。
        /// [Explain ] ライセンス固有IDリストを設定・取得する。
        /// </summary>
        public List<long> LicenseUniqIDs
        {
            get
            {
                // Storing null through the setter still adds the key, so after LicenseUniqIDs =
                // null this check passes and the cast returns null, the same result as never
                // setting it; a stored list is returned as the same object, so a caller's changes
                // to it change the filter.
                if (m_Filteres.ContainsKey(m_PropID.LicenseUniqIDs))
                {
                    return (List<long>)m_Filteres[m_PropID.LicenseUniqIDs];
                }
                return null;
            }
            set
            {
                m_Filteres[m_PropID.LicenseUniqIDs] = value;
            }
        }

        /// <summary>
        /// アプリケーションカテゴリ(アプリ/アプリ以外)
        /// </summary>
        public AppCategory AppCategory
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.AppCategory))
                {
                    return (AppCategory)m_Filteres[m_PropID.AppCategory];
                }
                // An unset category reads as AppCategory.Unknown without any key being added to
                // the table.
                return Common.Definition.AppCategory.Unknown;
            }
            set
            {
                m_Filteres[m_PropID.AppCategory] = value;
            }
        }

        /// <summary>
        /// 設定・解除状態
        /// </summary>
        public LicenseUsed IsUsed
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.IsUsed))
                {
                    return (LicenseUsed)m_Filteres[m_PropID.IsUsed];
                }
                // When unset, the result is All. REG_IsUsed tells this apart from a stored
                // All.
                return LicenseUsed.All;
            }
            set
            {
                m_Filteres[m_PropID.IsUsed] = value;
            }
        }

        /// <summary>
        /// 設定・解除状態
        /// </summary>
        public bool REG_IsUsed
        {
            get
            {
                return m_Filteres.ContainsKey(m_PropID.IsUsed);
            }
        }


        /// <summary>
        /// アクティブ/ノンアクティブ
        /// </summary>
        public AppType AppType
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.AppType))
                {
                    return (AppType)m_Filteres[m_PropID.AppType];
                }
                // An unset type reads as the enum's zero value; check REG_AppType to know whether
                // a value was actually stored.
                return default(AppType);
            }
            set
            {
                m_Filteres[m_PropID.AppType] = value;
            }
        }

        /// <summary>
        /// アクティブ/ノンアクティブ
        /// </summary>
        public bool REG_AppType
        {
            get
            {
                return m_Filteres.ContainsKey(m_PropID.AppType);
            }
        }
        /// <summary>
        /// アプリケーションID文字列リスト
        /// </summary>
        public List<string> ApplicationIDs
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.ApplicationIDs))
                {
                    // As with LicenseUniqIDs, the stored list is handed back as the same object,
                    // and a stored null reads the same as no entry.
                    return (List<string>)m_Filteres[m_PropID.ApplicationIDs];
                }
                return null;
            }
            set
            {
                m_Filteres[m_PropID.ApplicationIDs] = value;
            }
        }
        /// <summary>
        /// [Property] [IsGetCounter]
        /// [Access  ] [PUBLIC]
        /// [Overview] カウント情報取得フラグの設定・取得(Read/Write)。
        /// [Explain ] カウント情報取得フラグを設定・取得する。
        /// </summary>
        public bool IsGetCounter
        {
            // Reads false until set; once set, the stored object is unboxed back to bool.
            get { return m_Filteres.ContainsKey(m_PropID.IsGetCounter) ? (bool)m_Filteres[m_PropID.IsGetCounter] : false; }
            set { m_Filteres[m_PropID.IsGetCounter] = value; }
        }
        #endregion ***Property
    }

}
