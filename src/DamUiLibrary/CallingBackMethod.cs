using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary
{
	/// <summary>
	/// サーバデバイスリストより選択されたデバイスIDを指定するためのデリゲート定義。
	/// </summary>
	/// <param name="id">サーバデバイスリストより選択されたデバイスID。</param>
	public delegate void TreeItemSelect( int id );

	/// <summary>
	/// SLP対象デバイス有無を取得するためのデリゲート定義。
	/// </summary>
	/// <param name="isNoDataDevice">対象デバイス有無。</param>
	public delegate void IsNonDataDevice(bool isNoDataDevice);

	/// <summary>
	/// UIに処理の最中に発生した例外を通知するためのデリゲート定義。
	/// </summary>
	/// <param name="ex">処理の最中に発生した例外クラス。</param>
	public delegate void NotifyException(Exception ex);

	/// <summary>
	/// FWアップデートサーバ登録時リスト表示条件を指定デリゲート
	/// </summary>
	/// <param name="isLeaDisplay">LEA導入ガイダンス表示有無。</param>
	public delegate void NotifyAppListGuidanceType(bool isLeaDisplay);

	/// <summary>
	/// 表示中のタブ項目を変更するためのデリゲート
	/// </summary>
	/// <param name="item">対象のタブID。</param>
	public delegate void ChangeCurrentItem( int item );

	/// <summary>
	/// エラーメッセージを表示する為のデリゲート。
	/// </summary>
	/// <param name="i_errMessageList">エラーメッセージのリスト。</param>
	public delegate void DispErrorMessage( List<string> i_errMessageList );

	/// <summary>
	/// データベースに登録されているライセンスより、適用可能なライセンスか判定するデリゲート。
	/// </summary>
	/// <param name="i_type">対象デバイスタイプ。</param>
	/// <param name="i_id">対象デバイスID。</param>
	public delegate void EvSelectTargetLicense( string i_type, long i_id );

	/// <summary>
	/// 保存データの破棄を通知するためのデリゲート。
	/// たとえば入力項目の内容は破棄されたりする。
	/// </summary>
	public delegate void NotifySaveData();
}
