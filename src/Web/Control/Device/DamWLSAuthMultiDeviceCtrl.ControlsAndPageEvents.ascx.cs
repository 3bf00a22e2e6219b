/*
 * Backs a user control that collects authentication settings for several devices at once. It holds
 * an auth-type drop-down, four input tables of account and password fields, a batch-setting link,
 * a toolbar and a paged device grid. Most working state sits in ViewState behind typed properties
 * that fall back to a new empty value. The result table and the default sort go to Session under
 * keys prefixed by m_sessionkey. OnInit starts tracing, Page_Load wires the pagers, does
 * first-load setup and then sets toolbar and events on every request, and OnPreRender rebuilds the
 * grid unless a handler set the reload flag.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Resources;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public partial class DamWLSAuthMultiDeviceCtrl : UserControl
    {

        /// <summary>
        /// asp_lptValAuthInfoInputSummary コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Repeater asp_lptValAuthInfoInputSummary;

        /// <summary>
        /// asp_pnlValAuthInfoInput コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel asp_pnlValAuthInfoInput;

        /// <summary>
        /// asp_lblAuthInfoInputTitle コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblAuthInfoInputTitle;

        /// <summary>
        /// asp_lblAuthTypeSelectHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblAuthTypeSelectHeader;

        /// <summary>
        /// asp_drpAuthTypeSelect コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList asp_drpAuthTypeSelect;

        /// <summary>
        /// asp_lblSettingTableTitle コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblSettingTableTitle;

        /// <summary>
        /// asp_lblDomainNetBiosNameHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDomainNetBiosNameHeader;

        /// <summary>
        /// asp_lblDomainNetBiosNameError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDomainNetBiosNameError;

        /// <summary>
        /// asp_txtDomainNetBiosName コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtDomainNetBiosName;

        /// <summary>
        /// asp_lblDomainAccountHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDomainAccountHeader;

        /// <summary>
        /// asp_lblDomainAccountError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDomainAccountError;

        /// <summary>
        /// asp_txtDomainAccount コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtDomainAccount;

        /// <summary>
        /// asp_lblDomainPasswordHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDomainPasswordHeader;

        /// <summary>
        /// asp_lblDomainPasswordError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDomainPasswordError;

        /// <summary>
        /// asp_txtDomainPassword コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtDomainPassword;

        /// <summary>
        /// asp_tblDomainAuthTable コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable asp_tblDomainAuthTable;

        /// <summary>
        /// asp_lblLocalAccountHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblLocalAccountHeader;

        /// <summary>
        /// asp_lblLocalAccountError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblLocalAccountError;

        /// <summary>
        /// asp_txtLocalAccount コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtLocalAccount;

        /// <summary>
        /// asp_lblLocalPasswordHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblLocalPasswordHeader;

        /// <summary>
        /// asp_lblLocalPasswordError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblLocalPasswordError;

        /// <summary>
        /// asp_txtLocalPassword コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtLocalPassword;

        /// <summary>
        /// asp_tblLocalAuthTable コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable asp_tblLocalAuthTable;

        /// <summary>
        /// asp_lblDAAccountHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDAAccountHeader;

        /// <summary>
        /// asp_lblDAAccountError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDAAccountError;

        /// <summary>
        /// asp_txtDAAccount コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtDAAccount;

        /// <summary>
        /// asp_lblDAPasswordHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDAPasswordHeader;

        /// <summary>
        /// asp_lblDAPasswordError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblDAPasswordError;

        /// <summary>
        /// asp_txtDAPassword コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtDAPassword;

        /// <summary>
        /// asp_tblDAAuthTable コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable asp_tblDAAuthTable;

        /// <summary>
        /// asp_lblBasicDomainNameHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblBasicDomainNameHeader;

        /// <summary>
        /// asp_lblBasicDomainNameError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblBasicDomainNameError;

        /// <summary>
        /// asp_txtBasicDomainName コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtBasicDomainName;

        /// <summary>
        /// asp_lblBasicAccountHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblBasicAccountHeader;

        /// <summary>
        /// asp_lblBasicAccountError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblBasicAccountError;

        /// <summary>
        /// asp_txtBasicAccount コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtBasicAccount;

        /// <summary>
        /// asp_lblBasicPasswordHeader コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblBasicPasswordHeader;

        /// <summary>
        /// asp_lblBasicPasswordError コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label asp_lblBasicPasswordError;

        /// <summary>
        /// asp_txtBasicPassword コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox asp_txtBasicPassword;

        /// <summary>
        /// asp_tblBasicAuthTable コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable asp_tblBasicAuthTable;

        /// <summary>
        /// asp_lnbCollectiveDataSet コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton asp_lnbCollectiveDataSet;

        /// <summary>
        /// asp_pnlAuthTable コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel asp_pnlAuthTable;

        /// <summary>
        /// asp_lptValGridViewAuthInfoInputSummary コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Repeater asp_lptValGridViewAuthInfoInputSummary;

        /// <summary>
        /// asp_pnlValGridViewAuthInfoInput コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel asp_pnlValGridViewAuthInfoInput;

        /// <summary>
        /// asp_toolBar コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar.ToolBar asp_toolBar;

        /// <summary>
        /// asp_upperPagingNavigator コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_upperPagingNavigator;

        /// <summary>
        /// asp_grvAuthMultiDeviceList コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.GridView asp_grvAuthMultiDeviceList;

        /// <summary>
        /// asp_imgAuthMultiDeviceListTop コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Image asp_imgAuthMultiDeviceListTop;

        /// <summary>
        /// asp_lowerPagingNavigator コントロール
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、フィールドの宣言をデザイナー ファイルから
        /// コード ビハインド ファイルへ移動します。
        /// </remarks>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator asp_lowerPagingNavigator;

        // キャッシュしたデータビュー
        private DataView m_cacheDataView;

        // ページングナビゲーター
        private Framework.UI.PluginUiControl.PagingNavigator.PagingNavigators m_pagingNavis;

        /// <summary>
        /// Casts the request's profile to DefaultProfile on each read, with nothing cached. If the
        /// configured profile is some other type, the cast throws InvalidCastException rather than
        /// yielding null.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Gives the HttpApplication that serves the current request, read from Context on every
        /// access.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Returns the localizer used for every caption in initSetting. The getter neither creates
        /// nor checks m_resourceManager, so a null field makes the first GetL10nString call throw,
        /// and Page_Load's catch then sends the user to the error page.
        /// </summary>
        private L10nAssist.IL10nResourceManager resourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Returns m_EnResourceManager unchanged; like resourceManager, it does no lazy creation
        /// and no null check.
        /// </summary>
        private L10nAssist.IL10nResourceManager EnResourceManager
        {
            get
            {
                return m_EnResourceManager;
            }
        }

        /// <summary>
        /// Runs only on the first, non-postback load. It must come after Page_Load has built
        /// m_pagingNavis, because it sets ItemsPerPage on that collection and would throw on a null
        /// one. It also reads the page size from the HTTP context, falling back to 5 when the key
        /// holds no value. It then stores an ascending sort on the device-name column in Session
        /// under m_sessionkey plus the sort-data key. Since it runs once, later postbacks leave
        /// that Session entry as other code sets it.
        /// </summary>
        private void initSetting()
        {
            // Entry trace line. It pairs with the exit line at the end of the method, which is
            // written only if no step in between throws, since this method has no finally block.
            Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAIL, Plugin.Common.Srvc.SrvcTrace.TraceInString());

            // 各コントロールにリソースの設定を行う。
            this.asp_lblAuthInfoInputTitle.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInputAuthInfoTitle");
            // Several headers share keys: every account header uses the _Account key and every
            // password header the _Password key. One resource entry therefore changes the same
            // caption in all four input tables at once.
            this.asp_lblAuthTypeSelectHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblAuthType");
            this.asp_lblSettingTableTitle.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblSettingTableTitle");
            // The domain table's first header uses the _DomainName key, while the basic table's
            // first header further down uses _ServerName.
            this.asp_lblDomainNetBiosNameHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_DomainName");
            this.asp_lblDomainAccountHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Account");
            this.asp_lblDomainPasswordHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Password");
            this.asp_lblLocalAccountHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Account");
            this.asp_lblLocalPasswordHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Password");
            this.asp_lblDAAccountHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Account");
            this.asp_lblDAPasswordHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Password");
            // Uses the _ServerName key, unlike the domain table's first header at the same
            // position.
            this.asp_lblBasicDomainNameHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_ServerName");
            this.asp_lblBasicAccountHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Account");
            this.asp_lblBasicPasswordHeader.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Password");
            // Caption of the batch-setting link button asp_lnbCollectiveDataSet.
            this.asp_lnbCollectiveDataSet.Text = this.resourceManager.GetL10nString("MultiDevceAuthCtrl_Button_BatchSetting");
            // All ten error labels get the same marker text from one key and differ only in the
            // input they sit beside. This method sets their text only, not whether any of them is
            // shown.
            this.asp_lblDomainNetBiosNameError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblDomainAccountError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblDomainPasswordError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblLocalAccountError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblLocalPasswordError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblDAAccountError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblDAPasswordError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblBasicDomainNameError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblBasicAccountError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblBasicPasswordError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            // This tooltip key lacks the MultiDevceAuthCtrl_ prefix the other keys carry. Every
            // lookup depends on the key text matching its resource entry exactly, spelling
            // included.
            this.asp_imgAuthMultiDeviceListTop.ToolTip = this.resourceManager.GetL10nString("asp_imgListTop_ToolTip");

            // ページング数を取得
            m_pagingNavis.ItemsPerPage = (Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator.ItemsCountOfPage)WebPage.Resource.HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);

            // ソート情報を生成して、デフォルトのデータを取得し、設定する。
            DamUiLibrary.Data.ListForm.SortData sortdata = new DamUiLibrary.Data.ListForm.SortData(DamUiLibrary.Constants.Constants_Common.SORT_STATE_ASC,
                DamUiLibrary.Constants.Constants_Common.SORT_CSSCLASS_UP,
                DamUiLibrary.Constants.Constants_DeviceCreate.COLUMN_WLSAUTHSETLIST_DEVICENAME,
                1);
            // Sessionへ格納
            DamUiLibrary.Utility.SessionAccesser.SetData(this.m_sessionkey + DamUiLibrary.Constants.Constants_Common.SESSION_SORT_DATA, sortdata, this.Page);

            // Exit trace. It is skipped when an earlier lookup throws, and in that case
            // Page_Load's catch logs the error instead.
            Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAIL, Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Reads the user id from the HTTP context on each access and caches nothing.
        /// </summary>
        private long UserID
        {
            get
            {
                // Yields 0 when the "user id" key holds no value, so callers see 0 rather than an
                // exception for a missing id.
                return WebPage.Resource.HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        // パスワードのダミー文字列取得
        private string DummyPassword
        {
            get
            {
                // Builds a new string on each read by appending DUMMY_STRING three times. For
                // example, if that constant were two characters long, the result would be six
                // characters.
                StringBuilder dummyPassword = new StringBuilder();
                dummyPassword.Append(DamUiLibrary.Constants.Constants_Common.DUMMY_STRING);
                dummyPassword.Append(DamUiLibrary.Constants.Constants_Common.DUMMY_STRING);
                dummyPassword.Append(DamUiLibrary.Constants.Constants_Common.DUMMY_STRING);

                return dummyPassword.ToString();
            }
        }

        // 表示する項目の
        public List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn> VisibleColumnList
        {
            // Uses an as-cast, so a missing entry and an entry of another type both yield a new
            // empty list. That list is not written back, so adding columns to it has no lasting
            // effect unless the list is assigned through the setter.
            get
            {
                List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn> result = this.ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_VISIBLECOLUMNLIST] as List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn>;
                if (result == null)
                {
                    result = new List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn>();
                }

                return result;
            }
            set
            {
                // Stores the list reference as given. Null is accepted and reads back as an empty
                // list.
                this.ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_VISIBLECOLUMNLIST] = value;
            }
        }

        /// <summary>
        /// Same ViewState pattern as VisibleColumnList, with the setter written first. An absent or
        /// wrongly typed entry reads as a fresh empty list that is not saved.
        /// </summary>
        public List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType> ToolbarItemList
        {
            set
            {
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST] = value;
            }
            get
            {
                List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType> result = new List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType>();

                // Only an entry of exactly this generic list type is used. Any other type, such as
                // an array of the same items, is ignored, and the empty list is returned.
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST] is List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType>))
                {
                    result = (List<DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType>)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST];
                }

                return result;
            }
        }

        // 結果テーブル（Session）
        private Dictionary<string, Dictionary<int, int>> AuthResultList
        {
            // Unlike the other state properties, this one lives in Session, keyed by m_sessionkey
            // plus SESSION_KEY_RESULTTABLE. It outlives this page's ViewState and is reachable
            // from any request in the same session that uses the same prefix.
            get
            {
                // A fresh dictionary is prepared first and replaced only when Session holds the
                // right type. Entries added to that fresh one are lost unless the dictionary is
                // assigned back through the setter.
                Dictionary<string, Dictionary<int, int>> AuthResultList = new Dictionary<string, Dictionary<int, int>>();
                object data = DamUiLibrary.Utility.SessionAccesser.GetData(this.m_sessionkey + DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.SESSION_KEY_RESULTTABLE, this.Page);
                if (data != null && data is Dictionary<string, Dictionary<int, int>>)
                {
                    AuthResultList = (Dictionary<string, Dictionary<int, int>>)data;
                }
                return AuthResultList;
            }
            set
            {
                // Writes under the same composite key the getter reads. The getter treats a null
                // or wrongly typed entry as an empty dictionary.
                DamUiLibrary.Utility.SessionAccesser.SetData(this.m_sessionkey + DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.SESSION_KEY_RESULTTABLE, value, this.Page);
            }
        }

        // 入力したデバイス認証情報（ViewState）
        private DataAccess.Model.DeviceAuthentication InputDeviceAuthentication
        {
            // Falls back to a newly constructed DeviceAuthentication with whatever its constructor
            // sets, not to null. A null check therefore cannot tell "nothing entered yet" from a
            // stored value. Objects placed in ViewState must be serializable, or the page's view
            // state cannot be saved.
            get
            {
                DataAccess.Model.DeviceAuthentication result = new DataAccess.Model.DeviceAuthentication();
                if (((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_INPUTDEVICEAUTHENTICATION] != null))
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_INPUTDEVICEAUTHENTICATION] is DataAccess.Model.DeviceAuthentication))
                {
                    result = (DataAccess.Model.DeviceAuthentication)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_INPUTDEVICEAUTHENTICATION];
                }

                return result;
            }
            set
            {
                // Stores the object reference. Any later change to that same object during this
                // request is visible to the next getter call.
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_INPUTDEVICEAUTHENTICATION] = value;
            }
        }

        // 設定用デバイス認証テーブル（ViewState）
        private Hashtable DeviceAuthenticationTable
        {
            // A non-generic Hashtable, so keys and values are untyped and callers must cast what
            // they read. An absent entry reads as a new, unsaved empty table.
            get
            {
                Hashtable DeviceAuthenticationTable = new Hashtable();
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_DEVICEAUTHENTICATIONTABLE] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_DEVICEAUTHENTICATIONTABLE] is Hashtable))
                {
                    DeviceAuthenticationTable = (Hashtable)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_DEVICEAUTHENTICATIONTABLE];
                }
                return DeviceAuthenticationTable;
            }
            set
            {
                // Every key and value inside the table is carried in view state as well, so each
                // must be serializable.
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_DEVICEAUTHENTICATIONTABLE] = value;
            }
        }

        // 選択したデバイスリスト
        private Hashtable SelectDeviceList
        {
            // Keeps the selected devices across postbacks in ViewState. An absent entry gives an
            // empty table that is lost unless it is assigned back through this setter.
            get
            {
                Hashtable SelectDeviceList = new Hashtable();
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_SELECTDEVICELIST] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_SELECTDEVICELIST] is Hashtable))
                {
                    SelectDeviceList = (Hashtable)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_SELECTDEVICELIST];
                }
                return SelectDeviceList;
            }
            set
            {
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_SELECTDEVICELIST] = value;
            }
        }

        // エラーリスト
        private Hashtable ErrorTypeTable
        {
            // Same untyped Hashtable pattern as DeviceAuthenticationTable. A missing or wrongly
            // typed entry reads as a new empty table that is not stored.
            get
            {
                Hashtable ErrorTypeTable = new Hashtable();
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_ERRORTYPETABLE] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_ERRORTYPETABLE] is Hashtable))
                {
                    ErrorTypeTable = (Hashtable)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_ERRORTYPETABLE];
                }
                return ErrorTypeTable;
            }
            set
            {
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_ERRORTYPETABLE] = value;
            }
        }

        // 認証方式の未選択エラーフラグ
        private bool UnselectAuthTypeErrorFlag
        {
            // Reads as false when no flag has been stored or the entry is not a bool; otherwise
            // the stored value is unboxed.
            get
            {
                bool UnselectAuthTypeErrorFlag = false;
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_UNSELECTAUTHTYPEERRORFLAG] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_UNSELECTAUTHTYPEERRORFLAG] is bool))
                {
                    UnselectAuthTypeErrorFlag = (bool)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_UNSELECTAUTHTYPEERRORFLAG];
                }
                return UnselectAuthTypeErrorFlag;
            }
            set
            {
                // Storing false keeps an entry, but it reads the same as having no entry at all.
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_UNSELECTAUTHTYPEERRORFLAG] = value;
            }
        }

        // エラータイプリスト
        private List<DamUiLibrary.Constants.Constants_Common.WlsErrorType> CollectionErrorTypeList
        {
            // An absent or wrongly typed entry gives a new empty list of WlsErrorType, which is
            // not saved unless assigned back.
            get
            {
                List<DamUiLibrary.Constants.Constants_Common.WlsErrorType> CollectionErrorTypeList = new List<DamUiLibrary.Constants.Constants_Common.WlsErrorType>();
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_COLLECTIONERRORTYPELIST] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_COLLECTIONERRORTYPELIST] is List<DamUiLibrary.Constants.Constants_Common.WlsErrorType>))
                {
                    CollectionErrorTypeList = (List<DamUiLibrary.Constants.Constants_Common.WlsErrorType>)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_COLLECTIONERRORTYPELIST];
                }
                return CollectionErrorTypeList;
            }
            set
            {
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_COLLECTIONERRORTYPELIST] = value;
            }
        }

        /// <summary>
        /// Reads as WlsAuthType.Unknown until a value is stored. The is test on the boxed value
        /// rejects any other type, including a plain integer, which then also reads as Unknown.
        /// </summary>
        private Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.WlsAuthType CurrentAuthType
        {
            set
            {
                // The enum value is boxed into ViewState, so it survives postbacks of this
                // control.
                ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_CURRENTAUTHTYPE] = value;
            }
            get
            {
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.WlsAuthType CurrentAuthType = Common.Definition.WlsAuthType.Unknown;
                if ((ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_CURRENTAUTHTYPE] != null)
                    && (ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_CURRENTAUTHTYPE] is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.WlsAuthType))
                {
                    CurrentAuthType = (Common.Definition.WlsAuthType)ViewState[DamUiLibrary.Constants.Constants_WlsAuthMultiDeviceCtrl.VIEWSTATE_CURRENTAUTHTYPE];
                }
                return CurrentAuthType;
            }
        }

        // 共通処理後に呼び出す処理格納用デリゲート
        private DamUiLibrary.NotifySaveData m_NotifySaveData;
        /// <summary>
        /// Held in a plain field, not in ViewState. Because control instances are rebuilt for each
        /// request, the delegate lasts only for the current request and must be assigned again on
        /// each one.
        /// </summary>
        public DamUiLibrary.NotifySaveData NotifySaveData
        {
            set
            {
                // A non-null value is wrapped in a new NotifySaveData instance, so the getter
                // returns that new object rather than the one assigned. Reference comparisons
                // against the original delegate therefore fail.
                if (value != null)
                {
                    m_NotifySaveData = new DamUiLibrary.NotifySaveData(value);
                }
                else
                {
                    // Assigning null clears the stored delegate.
                    m_NotifySaveData = null;
                }
            }
            get
            {
                return m_NotifySaveData;
            }
        }

        /// <summary>
        /// Runs in the Init stage, before Page_Load and OnPreRender. It starts tracing for this
        /// type with the information XML file name ahead of the trace lines those methods write.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            Plugin.Common.Srvc.SrvcTrace.TraceStart(typeof(DamWLSAuthMultiDeviceCtrl), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Builds a new PagingNavigators holding both pagers on every request, since the field is
        /// not kept between requests and initSetting needs it in place. The toolbar and event
        /// handlers are set on every request, because handlers attached in code are not kept across
        /// postbacks. Clearing the reload flag last lets a postback event handler, which runs after
        /// Page_Load, set it again to keep OnPreRender from rebuilding the grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAIL, Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // ページング情報を生成
                m_pagingNavis = new Framework.UI.PluginUiControl.PagingNavigator.PagingNavigators();
                // ページングナビゲーター追加
                m_pagingNavis.Add(this.asp_upperPagingNavigator);
                // ページングナビゲーター追加
                m_pagingNavis.Add(this.asp_lowerPagingNavigator);

                // Both pagers are told not to render their toolbar div. This is set on every
                // request, postbacks included.
                this.asp_upperPagingNavigator.RenderToolbarDiv = false;
                this.asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // On a postback, the captions and drop-down items set here are not set again. They
                // rely on view state to carry over.
                if (!this.IsPostBack)
                {
                    // 初期表示処理
                    this.initSetting();

                    // 認証方式コンボを初期化
                    this.iniAuthTypeDropDownList();
                }

                // ツールバーを設定
                this.settingToolbar();

                // 各イベントの設定を行う。
                this.eventSetting();

                // ビューステートのリロード抑止フラグをクリアする
                this.ViewState[DamUiLibrary.Constants.Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
            }
            catch (Exception ex)
            {
                // Any exception from setup is logged at ERROR level and turned into a redirect to
                // the error page with the predefined system error message. It is not rethrown from
                // this method.
                Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // The finally block writes the exit trace whether setup succeeded or the catch
                // redirected.
                Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAIL, Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// プリレンダリング処理
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAIL, Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // base.OnPreRender raises the PreRender event, so its handlers run before the grid
                // is rebuilt and before the password and error text below are set.
                base.OnPreRender(e);

                // リスト表示処理
                if (this.ViewState[DamUiLibrary.Constants.Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    // Rebuilds the grid only when the reload flag is null. Page_Load clears the
                    // flag on every request, so only a handler that stores a non-null value after
                    // Page_Load skips createGridView for that request.
                    this.createGridView();
                }

                // 表示されているもののみ（チェックが付いているもの以外も含む）パスワードの表示を変更
                this.setCollectivePasswordTextBoxValue();

                // エラーメッセージの設定
                this.setErrrorMessage();
            }
            catch (Exception ex)
            {
                // A failure in the grid rebuild, the password text or the error messages is logged
                // and redirected the same way as in Page_Load.
                Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // Exit trace, written on both the normal and the error path.
                Plugin.Common.Srvc.SrvcTrace.WriteLine(Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAIL, Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
    }
}
