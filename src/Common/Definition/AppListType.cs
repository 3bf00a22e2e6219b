namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// 各操作種別
	/// </summary>
	[System.Serializable]
	public enum AppListType
	{
		/// <summary>
		/// アプリケーションリスト
		/// </summary>
		AppList = 1,
		/// <summary>
		/// アプリケーションインストール
		/// </summary>
		Install = 2,
		/// <summary>
		/// アプリケーションアンインストール
		/// </summary>
		UnInstall = 3,
		/// <summary>
		/// アプリケーションライセンス
		/// </summary>
		License = 4,
		/// <summary>
		/// アプリケーション起動
		/// </summary>
		StartApp = 5,
		/// <summary>
		/// アプリケーション停止
		/// </summary>
		StopApp = 6,
		/// <summary>
		/// 機能情報配信
		/// </summary>
		Config = 7,
		/// <summary>
		/// バックアップ取得
		/// </summary>
		RetrieveBackup = 8,
		/// <summary>
		/// 設定削除
		/// </summary>
		DeleteSettingValue = 9,
		/// <summary>
		/// application information list of the selected devices (UMS)
		/// </summary>
		APP_DETAIL_UMS = 10,
		/// <summary>
		/// application information list of the selected devices' authentication (UMS)
		/// </summary>
		USERINFO_DETAIL_UMS = 11,
		/// <summary>
		/// application install list in the install task's modal dialog
		/// </summary>
		AppInstallTaskModal = 12,

		/// <summary>
		/// none
		/// </summary>
		None = 0
	}
}
