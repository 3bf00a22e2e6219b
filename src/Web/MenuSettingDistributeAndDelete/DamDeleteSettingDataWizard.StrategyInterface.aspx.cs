namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
	#region 内部インタフェイス

	/// <summary>
	/// [画面別設定削除] ウイザードstrategy
	/// </summary>
	internal interface IDelSettingDataWizardStrategy
	{
		/// <summary>
		/// ウイザードインデックス
		/// </summary>
		int ViewIndex { get; }
		/// <summary>
		/// タイトル
		/// </summary>
		string Title { get; }
		/// <summary>
		/// ガイダンス
		/// </summary>
		string Guidance { get; }
		/// <summary>
		/// ステップ
		/// </summary>
		int Step { get; }
		/// <summary>
		/// ヘルプID
		/// </summary>
		string HelpId { get; }

		/// <summary>
		/// オペレーションバー初期化
		/// </summary>
		void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard);
		/// <summary>
		/// 画面初期化
		/// </summary>
		void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active);
		/// <summary>
		/// プレレンダリング処理
		/// </summary>
		void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active);
	}

	#endregion
}
