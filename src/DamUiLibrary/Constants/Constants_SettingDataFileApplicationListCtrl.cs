/*
 * Holds the names used by the grid that lists applications holding setting data. The class
 * contains a column enum, ViewState and Session keys, control IDs for the header and the items,
 * and the path of the application info page. Every member is static, and the class is sealed with
 * a private constructor, so it is only read through its name.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 設定データ・アプリケーション一覧Control用の定数クラス
    /// </summary>
    public sealed class Constants_SettingDataFileApplicationListCtrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_SettingDataFileApplicationListCtrl() { }

        #region enum
        /// <summary>
        /// CheckBox is 0, ApplicationName 1, Version 2, Error 3, ApplicationID 4, AppType 5 and
        /// ItemID 6. Constants_ApplicationListCtrl.dt_AppColumn uses 2, 3, 4, 5 and 10 for
        /// ApplicationName, Version, ApplicationID, AppType and ItemID, so values from the two
        /// enums are not interchangeable.
        /// </summary>
        public enum dt_AppColumn
        {
            CheckBox,
            ApplicationName,
            Version,
            /// <summary>
            /// Error (3) sits between Version and ApplicationID, so removing it would move
            /// ApplicationID, AppType and ItemID down by one.
            /// </summary>
            Error,
            ApplicationID,
            AppType,
            /// <summary>
            /// ItemID ends the enum at 6. The asp_lblItemID control ID below has the same text as
            /// Constants_ApplicationListCtrl.asp_lblItemID.
            /// </summary>
            ItemID
        }

        #endregion

        #region 定数

        #region ViewState用
        /// <summary>
        /// 設定データ取得原本XMLファイルパス格納キー
        /// </summary>
        public static readonly string VIEWSTATE_SETTINGDATAIMPORTDATA =
            "viewstate_settingdataimportdata";

        /// <summary>
        /// 設定データTypeのキー
        /// </summary>
        public static readonly string VIEWSTATE_SETTINGDATASUBMITTYPE =
            "viewstate_settingdatasubmittype";

        /// <summary>
        /// 設定データが登録されているアプリケーションリストのキー
        /// </summary>
        public static readonly string VIEWSTATE_SETTINGDATAFILEAPPLIST =
            "viewstate_settingdatafileapplist";

        /// <summary>
        /// エラーが発生したアプリケーションキーのリストを管理するキー
        /// </summary>
        public static readonly string VIEWSTATE_ERRORAPPKEYLIST =
            "viewstate_errorappkeylist";

        /// <summary>
        /// ページング使用可否のキー
        /// </summary>
        public static readonly string VIEWSTATE_VISIBLEPAGING =
            "viewstate_visiblePaging";
        #endregion

        #region Session用
        /// <summary>
        /// Sessionセッション用キー
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_SettingDataFileApplicationListCtrl";
        #endregion

        #region Gridviewの項目名

        #region Header
        /// <summary>
        /// アプリケーション名Header
        /// </summary>
        public static readonly string asp_lnbApplicationNameHeader = "asp_lnbApplicationNameHeader";
        #endregion

        #region Item 
        /// <summary>
        /// アプリケーション名
        /// </summary>
        public static readonly string asp_lnbApplicationName = "asp_lnbApplicationName";

        /// <summary>
        /// アプリケーション名(LinkButton以外)
        /// </summary>
        public static readonly string asp_lblApplicationName = "asp_lblApplicationName";

        /// <summary>
        /// バージョン
        /// </summary>
        public static readonly string asp_lblVersion = "asp_lblVersion";

        /// <summary>
        /// エラー
        /// </summary>
        public static readonly string asp_lblError = "asp_lblError";

        /// <summary>
        /// アプリケーションIDHeader
        /// </summary>
        public static readonly string asp_lnbApplicationIDHeader = "asp_lnbApplicationIDHeader";

        /// <summary>
        /// アプリケーションID
        /// </summary>
        public static readonly string asp_lblApplicationID = "asp_lblApplicationID";

        /// <summary>
        /// アプリケーションタイプHeader
        /// </summary>
        public static readonly string asp_lnbAppTypeHeader = "asp_lnbAppTypeHeader";

        /// <summary>
        /// アプリケーションタイプ
        /// </summary>
        public static readonly string asp_lblAppType = "asp_lblAppType";

        /// <summary>
        /// アプリケーションタイプのソート番号
        /// </summary>
        public static readonly string asp_lblAppTypeSort = "asp_lblAppTypeSort";

        /// <summary>
        /// アイテムID
        /// </summary>
        public static readonly string asp_lblItemID = "asp_lblItemID";

        /// <summary>
        /// チェックボックス
        /// </summary>
        public static readonly string asp_chbButton = "asp_chbButton";
        #endregion

        #endregion

        #region アプリケーションの詳細を表示するページのパス
        /// <summary>
        /// Same path text as Constants_ApplicationListCtrl.url_DamApplicationInfoPage. It begins
        /// with a slash, so it resolves from the site root rather than from the current page's
        /// folder.
        /// </summary>
        public static readonly string url_DamApplicationInfoPage =
            "/Plugin/DeviceApplicationManagement/InformationPages/DamApplicationInfoPage.aspx";
        #endregion



        #endregion
    }
}
