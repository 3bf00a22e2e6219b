/*
 * Part of a user control that holds two static resource managers and a per-instance session key,
 * and sends the user to an error page by asking the hosting page, when it implements IPageChange,
 * to switch itself to its error view with the given message, logging flag and exception.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.L10nAssist;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    public partial class DamWLSAuthMultiDeviceCtrl : System.Web.UI.UserControl
    {
	/// <summary>
        /// 	リソースパス取得
        /// </summary>		
        private static ResourceManagerAdapter m_resourceManager
                       = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// Being static, both adapters are built once per application domain and shared by every
        /// instance of this control; this one differs only in its base resource name.
        /// </summary>
        private static ResourceManagerAdapter m_EnResourceManager
                       = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// セッションキー
        /// </summary>
        private String m_sessionkey = Constants_WlsAuthMultiDeviceCtrl.PAGE_SESSION_KEY;

        /// <summary>
        /// エラーページへ遷移する
        /// </summary>
        /// <param name="i_message">表示メッセージ</param>
        /// <param name="i_isWriteSystemLog">ログ出力するかどうか</param>
        /// <param name="i_ex">例外</param>
        private void RedirectErrorPage(String i_message, Boolean i_isWriteSystemLog, Exception i_ex)
        {
            // If the page does not implement IPageChange, the method only writes these two traces
            // and returns, so the caller keeps running.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

	    // メインフレームのエラーページに遷移
            if (Page is IPageChange)
            {
                ((IPageChange)Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            // Reached only when ChangeErrorPage returns normally, because no try/finally wraps the
            // call.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }
}
}
