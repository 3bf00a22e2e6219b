using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    ///  [Class   ] [GetAppListFilter] 
    ///  [Access  ] [PUBLIC]
    ///  [Overview] DataAccessModelのフィルター（アプリ一覧取得）
    ///  [Explain ] アプリ一覧で使用する項目の絞込み条件。
    /// </summary>
    [Serializable]
    public class GetAppListFilter : BaseFilter
    {
        #region Enumeration

        /// <summary>
        /// [ENUM    ] [m_PropID] GetAppListFilterクラスのプロパティIndexを使用
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// Each member's integer value is the key used in the inherited m_Filteres table; keep
            /// the values distinct within this enum, or two properties will read and write the same
            /// slot.
            /// </summary>
            AppListType = 0, // アプリケーション情報一覧の取得対象 @see AppListType
            AppType = 1, // アプリケーションの種類 @see AppType
            DevIDList = 2, // メンバデバイスIDリスト
        }

        #endregion

        /// <summary>
        /// [Method  ] [GetAppListFilter] 
        /// [Access  ] [PUBLIC]
        /// [Overview] ConstructorMethod
        /// [Argument] [NON]
        /// [Return  ] [なし: なし] 
        /// [Throws  ] [なし]
        /// </summary>
        public GetAppListFilter()
                : base(ClassId.GetAppListFilter)
        {
            // Runs after the base constructor, so the criteria table already exists and is empty
            // when this trace call is made.
            SrvcTrace.TraceStart(typeof(GetAppListFilter), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// [Property] [GetAppListType] 
        /// [Access  ] [PUBLIC]
        /// [Overview] アプリケーション情報一覧の取得対象の設定・取得(Read/Write)。
        /// [Explain ] アプリケーション情報一覧の取得対象を設定・取得する。
        /// </summary>
        public AppListType GetAppListType
        {
            get
            {
                // A criterion counts as set only when its key is present; any value stored through
                // the setter, even the enum's first member, makes it present.
                if (m_Filteres.ContainsKey(m_PropID.AppListType))
                {
                    return (AppListType)m_Filteres[m_PropID.AppListType];
                }
                // When no list type has been stored, the result is AppList.
                return AppListType.AppList;
            }
            set
            {
                m_Filteres[m_PropID.AppListType] = value;
            }
        }

        /// <summary>
        /// [Property] [AppInfoType]
        /// [Access  ] [PUBLIC]
        /// [Overview] アプリケーションの種類の設定・取得(Read/Write)。
        /// [Explain ] アプリケーションの種類を設定・取得する。
        /// </summary>
        /// <value type="AppType">アプリケーションの種類</value>
        public AppType AppInfoType
        {
            get
            {
                if (m_Filteres.ContainsKey(m_PropID.AppType))
                {
                    return (AppType)m_Filteres[m_PropID.AppType];
                }
                // When no application type has been stored, the result is AllApplication.
                return AppType.AllApplication;
            }
            set
            {
                m_Filteres[m_PropID.AppType] = value;
            }
        }

        /// <summary>
        /// [Property] [DevIDList]
        /// [Access  ] [PUBLIC]
        /// [Overview] アプリケーション情報を取得する対象とする複数メンバデバイスのデバイスID値のリストの設定・取得(Read/Write)。
        /// [Explain ] アプリケーション情報を取得する対象とする複数メンバデバイスのデバイスID値のリストの設定・取得をする。
        /// </summary>
        /// <value type="List<long>">複数メンバデバイスのデバイスID値のリスト</value>
        public List<long> DevIDList
        {
            get
            {
                // This check is the only way to tell that a list was stored, because the unset
                // case also returns a list.
                if (m_Filteres.ContainsKey(m_PropID.DevIDList))
                {
                    return (List<long>)m_Filteres[m_PropID.DevIDList];
                }
                // A fresh empty list is returned on each call while nothing is set. Items added to
                // it are not kept in the filter, so callers must assign a list through the setter.
                return new List<long>();
            }
            set
            {
                // The list reference itself is stored, so later changes the caller makes to that
                // list are seen by this filter. Assigning null stores null, and the getter then
                // returns null.
                m_Filteres[m_PropID.DevIDList] = value;
            }
        }

    }
}
