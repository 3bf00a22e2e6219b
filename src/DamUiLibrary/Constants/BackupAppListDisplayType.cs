namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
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
		RegistedTaskDetail,

		// The pages name the same display types in their own words. The list control looks the
		// applications up (keeping unknown ones as placeholders) for the backup detail, shows the
		// conf./pref. check boxes for the distribution setting and shows the given list as it
		// stands for the distribution confirmation.
		MANAGED_TARGETED = BackupDetail, confOnly = BackupDetail,
		COUNTER = DistTaskSetting, DistributeSelect = DistTaskSetting,
		ALL = DistTaskConfirm, AddDistribution = DistTaskConfirm,
		DATA_DIST_RESULT = RegistedTaskDetail
	}
}
