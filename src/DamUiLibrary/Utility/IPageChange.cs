using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility
{
	/// <summary>
	/// ページページ遷移を行うモジュールからページを遷移させるための
	/// 要求を出す為のインタフェース。
	/// </summary>
	public interface IPageChange
	{
		/// <summary>
		/// ページページ遷移要求インタフェース。
		/// </summary>
		/// <param name="i_changePageId">遷移ID。</param>
        void ChangePage(Constants.Constants_Common.ChangePageID i_changePageId);

		/// <summary>
		/// エラーページ表示要求。
		/// </summary>
		/// <param name="i_message">エラーメッセージ。</param>
		/// <param name="i_isWriteSystemLog">エラーログ出力フラグ。</param>
		/// <param name="i_ex">例外クラス。</param>
		void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex);
	}
}
