/*
 * Holds the fixed names and values for a grid in which each selected application row gets a
 * preference set and a configuration choice. The nested enums give the display control kind, the
 * column order and the task type. The string fields give control IDs for each column, ViewState
 * and Session keys, and the name of the DataTable column that carries error text. The class is
 * sealed and has a private constructor, so nothing outside it can create or extend it, and every
 * member is reached through the class name. The fields are static readonly rather than const, so
 * they cannot serve as switch case labels, and they are read at run time instead of being copied
 * into calling code.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{

    /// <summary>
    /// アプリケーション情報入力画面用のConstances
    /// </summary>
    public sealed class Constants_AppPrefConfSelect
    {

        /// <summary>
        /// アプリケーション情報入力画面Constants用コンストラクタ
        /// </summary>
        private Constants_AppPrefConfSelect()
        {
        }

        #region Enum

        /// <summary>
        /// コントローラータイプ
        /// </summary>
        public enum ControlType
        {
            /// <summary>ドロップダウンリスト</summary>
            DropDownList = 0,
            /// <summary>ラベル</summary>
            Label
        }

        /// <summary>
        /// Grid列
        /// </summary>
        public enum dt_AppColumn
        {
            /// <summary>
            /// Members take the values 0 to 5 in declaration order: CheckBox 0, ApplicationName 1,
            /// ApplicationID 2, AppType 3, PreferenceSet 4 and Configuration 5. Inserting a member
            /// shifts every member below it.
            /// </summary>
            CheckBox,
            ApplicationName,
            /// <summary>
            /// ApplicationID is 2 here, but it is 4 in both
            /// Constants_ApplicationListCtrl.dt_AppColumn and
            /// Constants_SettingDataFileApplicationListCtrl.dt_AppColumn, so a value taken from one
            /// of these enums does not carry over to another.
            /// </summary>
            ApplicationID,
            AppType,
            /// <summary>
            /// PreferenceSet (4) and Configuration (5) are the only columns with their own drp,
            /// lbl, Id and Error control IDs below. TaskType uses the same order, with Preference 0
            /// and Configuration 1.
            /// </summary>
            PreferenceSet,
            /// <summary>
            /// Configuration ends the enum at 5. ErrorColumnName names a DataTable column that has
            /// no member here.
            /// </summary>
            Configuration
        }
       
        /// <summary>
        /// タスクタイプ
        /// </summary>
        public enum TaskType
        {
            /// <summary>プリファレンスセット機能を呼び出す際に渡すタスクタイプ</summary>
            Preference = 0,
            /// <summary>コンフィグレーション機能を呼び出す際に渡すタスクタイプ</summary>
            Configuration
        }

        #endregion

        #region 定数

        #region Grid列共通部分
        /// <summary>
        /// Lbl ItemID
        /// </summary>
        public static readonly string asp_lblItemId = "asp_lblItemId";

        /// <summary>
        /// Chb 選択チェックボックス
        /// </summary>
        public static readonly string asp_chbSelect = "asp_chbSelect";

        /// <summary>
        /// アプリケーション名ヘッダー
        /// </summary>
        public static readonly string asp_lnbApplicationNameHeader = "asp_lnbApplicationNameHeader";

        /// <summary>
        /// アプリケーションIDヘッダー
        /// </summary>
        public static readonly string asp_lnbApplicationIDHeader = "asp_lnbApplicationIDHeader";

        /// <summary>
        /// アプリケーションタイプヘッダー
        /// </summary>
        public static readonly string asp_lnbAppTypeHeader = "asp_lnbAppTypeHeader";

        #endregion

        #region プリセット列

        /// <summary>
        /// 推奨プリセットセットヘッダー
        /// </summary>
        public static readonly string asp_lnbPreferenceSetHeader = "asp_lnbPreferenceSetHeader";

        /// <summary>
        /// 推奨プリセットセットドロップダウンリスト
        /// </summary>
        public static readonly string asp_drpPreferenceSet = "asp_drpPreferenceSet";
        
        /// <summary>
        /// 推奨プリセットセットラベル
        /// </summary>
        public static readonly string asp_lblPreferenceSet = "asp_lblPreferenceSet";
        
        /// <summary>
        /// 推奨プリセットセット番号ラベル
        /// </summary>
        public static readonly string asp_lblPreferenceSetId = "asp_lblPreferenceSetId";
        
        /// <summary>
        /// 推奨プリセットセットエラーメッセージラベル
        /// </summary>
        public static readonly string asp_lblPreferenceSetError = "asp_lblPreferenceSetError";

        #endregion

        #region コンフィグレーション列
        /// <summary>
        /// コンフィグレーションヘッダー
        /// </summary>
        public static readonly string asp_lnbConfigurationHeader = "asp_lnbConfigurationHeader";

        /// <summary>
        /// コンフィグレーションドロップダウンリスト
        /// </summary>
        public static readonly string asp_drpConfiguration = "asp_drpConfiguration";
        
        /// <summary>
        /// コンフィグレーションラベル
        /// </summary>
        public static readonly string asp_lblConfiguration = "asp_lblConfiguration";
        
        /// <summary>
        /// コンフィグレーション番号ラベル
        /// </summary>
        public static readonly string asp_lblConfigurationId = "asp_lblConfigurationId";
        
        /// <summary>
        /// コンフィグレーションエラーメッセージラベル
        /// </summary>
        public static readonly string asp_lblConfigurationError = "asp_lblConfigurationError";
        #endregion
        
        #region ViewState用ConstantsKey
        /// <summary>
        /// コンフィグレーションテーブルビューステート保管用キー
        /// </summary>
        public static readonly string ViewState_ConfigurationTable
       = "ViewState_ConfigurationTable";

        /// <summary>
        /// プリファレンスセットテーブルビューステート保管用キー
        /// </summary>
        public static readonly string ViewState_PrefereceSetTable
        = "ViewState_PrefereceSetTable";

        /// <summary>
        /// エラーアプリケーション情報ビューステート保管用キー
        /// </summary>
        public static readonly string ViewState_ErrorItemIdList
        = "ViewState_ErrorItemIdList";

        /// <summary>
        /// DLL呼び出しタイプ(プリファレンス、コンフィグレーション)
        /// </summary>
        public static readonly string ViewState_TaskType
        = "ViewState_TaskType";
        #endregion

        #region Session用ConstantsKey
        /// <summary>
        /// Sessionセッション用キー
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_AppPrefConfSelect";

        /// <summary>
        /// 選択設定値テーブル
        /// </summary>
        public static readonly string SESSION_SELECTSETTINGVALUE_TABLE =
            "SelectSettingValue_Table";
        #endregion
        
        /// <summary>
        /// 画面最大選択可能数
        /// </summary>
        public static readonly int SELECT_MAXCOUNT = 5;

        /// <summary>
        /// DataTableの最終列（エラーメッセージ格納用）
        /// </summary>
        public static readonly string ErrorColumnName = "ErrorMessage";

        #endregion
    }
}
