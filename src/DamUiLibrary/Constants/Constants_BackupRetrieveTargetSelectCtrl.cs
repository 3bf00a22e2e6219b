/*
 * Holds the two keys the backup restore target selection control uses: a validation message column
 * named "ErrorMessage", the same text as in the backup list constants, and a ViewState key for the
 * selected application list type.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>定数定義クラス：バックアップ復元対象機器指定コントロール</summary>
	public sealed class Constants_BackupRetrieveTargetSelectCtrl
	{
		private Constants_BackupRetrieveTargetSelectCtrl()
		{
		}

		#region 行表示制御
		/// <summary>表示列定義（※添付ファイル結果メッセージ）定義「ErrorMessage」</summary>
		public static readonly String COLUMN_VALIDATION_ERRORMESSAGE = "ErrorMessage";
		#endregion

		/// <summary>
		/// 選択済みのアプリケーションリストのタイプViewState
		/// </summary>
		public static readonly String VIEWSTATE_SELECT_APPLICATIONLISTTYPE = "viewstate_selectApplicationListType";
	}
}
