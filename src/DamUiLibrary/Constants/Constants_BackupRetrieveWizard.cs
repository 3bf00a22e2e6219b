/*
 * Gathers the keys under which the backup retrieval wizard keeps state between requests: one
 * ViewState key for the task mode, and Session keys for the chosen devices, device groups and
 * applications and for the per-application and per-backup target lists. Each key text must stay
 * distinct from keys other pages store in the same session, such as the backup list's
 * PAGE_SESSION_KEY.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>定数定義クラス：バックアップ情報取込み機能用ウィザードページ</summary>
	public sealed class Constants_BackupRetrieveWizard
	{
		/// <summary>
		/// Private so that no instance is made; every member is static and is read directly through
		/// the class name.
		/// </summary>
		private Constants_BackupRetrieveWizard()
		{
		}

		#region ViewState
		/// <summary>
		/// タスクモードキー値
		/// </summary>
		public static readonly String VIEWSTATE_TASKMODE = "Constants_BackupRetrieveWizard_ViewState_TaskMode";
		#endregion

		#region セッション
		/// <summary>ページにセッションデータを保存する時のキー定義</summary>
		public static readonly string PAGE_SESSION_KEY = "Session_BackupRetrieveWizard";

		/// <summary>機器リストのセッション保存キー値</summary>
		public static readonly String SESSION_SELECTDEVICELIST = "Session_SelectDeviceList";
		/// <summary>機器グループのセッション保存キー</summary>
		public static readonly String SESSION_SELECTDEVICEGROUPLIST = "Session_SelectGroupList";
		/// <summary>選択済みアプリリストのセッション保存キー値</summary>
		public static readonly String SESSION_SELECTAPPLICATIONLIST = "Session_SelectApplicationList";

		/// <summary>バックアップ情報取込み機能で作成した、アプリごとの対象機器情報を格納するためのキー値</summary>
		public static readonly String SESSION_APPSELECTTARGET = "Session_AppSelectTarget";
		/// <summary>バックアップ情報取込み機能で作成した、バックアップごとの対象機器情報を格納するためのキー値</summary>
		public static readonly String SESSION_BACKUPTARGET = "Session_BackupTarget";

		#endregion////////////////////////////////////////////////////////////////////////////
	}
}
