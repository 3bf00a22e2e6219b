namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary
{
	/// <summary>
	/// アプリケーションリスト表示タイプのenum定義
	/// </summary>
	public enum BackupAppListDisplayType
	{
		/// <summary>
		/// バックアップ一覧アプリリストの詳細情報
		/// </summary>
		BackupDetail,

		/// <summary>
		/// バックアップ配信設定（3段階設定）
		/// </summary>
		DistTaskSetting,

		/// <summary>
		/// バックアップ配信設定（3段階設定）（配信設定）
		/// </summary>
		DistTaskConfirm,

		/// <summary>
		/// 登録済みアプリリスト　バックアップ詳細 情報表示
		/// </summary>
		RegistedTaskDetail
	}
}
