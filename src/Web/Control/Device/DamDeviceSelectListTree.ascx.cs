/*
 * Renders a user control holding a tree of device groups and reports which group the user picks.
 * Page_Load builds the tree once, on the first render, by fetching the top-level groups and then
 * walking each group's children depth first. It reattaches the selection handler and tree images
 * on every request. Selecting a node updates the root's selected state, then calls the
 * TreeSelectEvent delegate with the group id and raises TreeClickEvent. ReloadTree lets the host
 * clear and rebuild the tree with a chosen group selected. Errors in the event paths are logged
 * and passed to the hosting page's error screen.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

// 追加部分
using Selnevel.ManagementConsole.Framework.UI.TreeView;
using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.L10nAssist;

using Selnevel.ManagementConsole.Framework.GroupManagement.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>
    /// デバイスリスト(ツリー) 
    /// </summary>
    /// <created>2009/11/01</created>
    /// <modified>
    /// $Date: 2007/12/28 03:23:58 JST
    /// $Revision: 1.2
    /// </modified>
    public class DamDeviceSelectListTree : System.Web.UI.UserControl
    {
        /// <summary>
        /// Static, so one adapter serves every instance of this control and every request.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        
        /// <summary>
        /// Defaults to true, so per-group privilege lookups run unless the host turns them off.
        /// </summary>
        private bool m_enabledPrivilege = true;

        /// <summary>
        /// グループツリー
        /// </summary>
        protected Selnevel.ManagementConsole.Framework.UI.TreeView.GroupTree.GroupTree GroupTreeView;

        /// <summary>
        /// Single delegate that receives the selected group id.
        /// </summary>
        private TreeItemSelect m_treeSelectEvent;

        /// <summary>
        /// Backing delegate for TreeClickEvent; changedTreeItem invokes it directly.
        /// </summary>
        private EventHandler m_treeClickEvent;

        /// <summary>
        /// Threshold compared against each group's privilege for the user; groups at or below it
        /// get the alternate icon.
        /// </summary>
        private AccessInformation.Privilege m_privilege;

        /// <summary>
        /// Zero means no default selection; any other value is used as the group id selected after
        /// the tree is built.
        /// </summary>
        private int m_defaultSelect;
        
        /// <summary>
        /// リソースマネージャ
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }

        protected DefaultProfile Profile
        {
            get
            {
                // Throws InvalidCastException if the configured profile is not a DefaultProfile.
                return (DefaultProfile)Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// ツリー選択時の通知先
        /// </summary>
        public TreeItemSelect TreeSelectEvent
        {
            get
            {
                return m_treeSelectEvent;
            }
            set
            {
                m_treeSelectEvent = value;
            }
        }

        /// <summary>
        /// ツリークリックイベント
        /// </summary>
        public event EventHandler TreeClickEvent
        {
            add
            {
                m_treeClickEvent += value;
            }
            remove
            {
                m_treeClickEvent -= value;
            }
        }

        /// <summary>
        /// ユーザＩＤ
        /// </summary>
        public long UserID
        {
            get
            {
                // Reads the "user id" value from the current HttpContext, giving 0 when it is
                // absent.
                return HttpContextKey.GetLong(HttpContext.Current,
                    "user id",
                    0);
            }
        }

        /// <summary>
        /// 選択したデバイスの権限
        /// </summary>
        public AccessInformation.Privilege Privilege
        {
            get
            {
                return m_privilege;
            }
            set
            {
                m_privilege = value;
            }
        }

        /// <summary>
        /// 権限チェック有無
        /// </summary>
        public bool EnabledPrivilege
        {
            get
            {
                return m_enabledPrivilege;
            }
            set
            {
                m_enabledPrivilege = value;
            }
        }

        /// <summary>
        /// 初期選択時の自動遷移有無
        /// </summary>
        /// <value>初期選択時の自動遷移有無</value>
        public int DefaultSelect
        {
            get
            {
                return m_defaultSelect;
            }
            set
            {
                m_defaultSelect = value;
            }
        }

        #region イベント

        /// <summary>
        /// ロードイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Runs before Page_Load in the page lifecycle, so the trace is started before any
            // SrvcTrace.WriteLine call in this control.
            SrvcTrace.TraceStart(typeof(DamDeviceSelectListTree), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            base.OnInit(e);
        }

        /// <summary>
        /// ページロード時
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceInString());

            try
            {
                // 初回描画時のみ
                if (ViewState[Constants_DeviceListCommon.IsPostBack] == null)
                {
                    // The tree is built only while this ViewState flag is missing, which is the
                    // first render; later postbacks do not rebuild it here, and ReloadTree does
                    // that on demand.
                    createTreeView(null);
                    ViewState[Constants_DeviceListCommon.IsPostBack] = true;
                }

                // Called on every request, not only the first, because ASP.NET does not carry
                // event subscriptions across postbacks, so changedTreeItem must be attached again
                // each time.
                settingGroupTreeView();
                
            }
            catch (System.Threading.ThreadAbortException)
            {
                // リダイレクトの場合は無視する
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    "Type=ThreadAbortException");
            }
            catch (Exception ex)
            {
                // After logging, the error goes to the page's error screen instead of propagating.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    "Type={0} {1}",
                    ex.GetType(),
                    SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// グループのツリーを生成する
        /// </summary>
        /// <param name="id">選択するグループID</param>
        private void createTreeView(int? id)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceInString());

            try
            {
                GroupTreeView.RootVisible = true;

                // ルート作成
                var root = GroupTreeView.Root;
                // A null id or an id of 0 selects the root, for example on first render, where
                // Page_Load passes null.
                if (!id.HasValue || id == 0)
                {
                    root.Selected = true;
                }
                // Root text comes from the shared localized resource.
                root.Text = resourceManager.GetL10nString("tree_TreeViewRoot");

                //image
                root.ImageUrl = this.ResolveUrl(
                    DamUIUtility.ImagePath(
                    this.Page,
                    Constants_DeviceListTree.ImagePath_tree_Group));

                // 葉作成
                var childGroupInfos = new List<GroupInfo>();
                var group = new DeviceGroup();
                // Group id 0 is passed as the parent to fetch the top-level groups.
                childGroupInfos = group.GetChildren(0);
                // Builds the whole tree below the root from the top-level list, passing id so the
                // matching branch can be marked selected.
                createTreeViewLeaf(childGroupInfos, id, (TreeBranch)root);

                // A nonzero DefaultSelect overrides both the root selection and the id argument.
                // For example, with DefaultSelect = 7 the root is deselected and component 7
                // becomes the selected component.
                if (DefaultSelect != 0)
                {
                    root.Selected = false;
                    GroupTreeView.SelectedComponentId = DefaultSelect;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    "Type={0} {1}",
                    ex.GetType(),
                    SrvcTrace.ErrorString(ex));
                // Rethrows so that Page_Load or the caller of ReloadTree decides how to report the
                // failure.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// 子のグループのツリーを生成する
        /// </summary>
        /// <param name="i_list">子のグループ</param>
        /// <param name="id">選択するグループID</param>
        /// <param name="io_branch">親のブランチ</param>
        private void createTreeViewLeaf(
            List<GroupInfo> i_list,
            int? id,
            TreeBranch io_branch)
        {
            // Depth-first walk: each group is added to its parent, then its own children are
            // fetched and added beneath it. This makes one GetChildren call per group, and the
            // walk stops at groups whose child list is empty.
            for (int i = 0; i < i_list.Count; i++)
            {
                TreeBranch branch = GroupTreeView.CreateTreeBranch(
                    i_list[i].GroupId,
                    i_list[i].GroupName,
                    null,                  
                    this.ResolveUrl(
                    DamUIUtility.ImagePath(
                    this.Page,
                    Constants_DeviceListTree.ImagePath_list_dev_g)));
                
                // Every branch starts expanded, so the full hierarchy is visible without clicks.
                branch.Expanded = true;

                // Marks the branch whose GroupId equals id; when id is null no branch is selected
                // here.
                if (id.HasValue && id == i_list[i].GroupId)
                {
                    branch.Selected = true;
                }

                // 選択するデバイスグループによって
                // デバイスグループの権限取得
                if (EnabledPrivilege)
                {
                    // Makes one privilege lookup per group for the current UserID, only while
                    // EnabledPrivilege is true.
                    var privilege = new DeviceGroupMemberAccessLimited();
                    AccessInformation.Privilege AccessPrivilege =
                    privilege.GetPrivilege(i_list[i].GroupId, UserID);
                    // Compares the enum values; when the user's privilege on this group is less
                    // than or equal to the Privilege property, the default group icon is replaced.
                    if (AccessPrivilege <= Privilege)
                    {
                        branch.ImageUrl = this.ResolveUrl(
                        DamUIUtility.ImagePath(
                        this.Page,
                        Constants_DeviceListTree.Image_list_dev_g_na));
                    }
                }
                // 設定されてるグループをツリーに追加
                io_branch.Add(branch);

                // 子のグループのツリーがあれば表示するよう設定
                var group = new DeviceGroup();
                // Recurses with this branch as the parent and the same id, so a matching group at
                // any depth gets selected.
                createTreeViewLeaf(group.GetChildren(i_list[i].GroupId), id, branch);
            }
        }

        /// <summary>
        /// ツリーの設定
        /// </summary>
        private void settingGroupTreeView()
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceInString());

            // Only the handler, images and CSS class are set here; the tree's nodes are left
            // untouched.
            try
            {
                // ツリー選択時
                GroupTreeView.SelectedComponentChanged += new TreeViewBase.TreeViewEventHandler(changedTreeItem);
                // ツリーの Image
                GroupTreeView.ImageUrlExpand = this.ResolveUrl(
                    DamUIUtility.ImagePath(
                    this.Page,
                    Constants_DeviceListTree.ImagePath_tree_collapsed));
                // Collapse uses the expanded image and expand uses the collapsed one, each showing
                // the state a click leads to.
                GroupTreeView.ImageUrlCollapse = this.ResolveUrl(
                    DamUIUtility.ImagePath(
                    this.Page,
                    Constants_DeviceListTree.ImagePath_tree_expanded));
                GroupTreeView.ImageUrlNoChild = this.ResolveUrl(
                    DamUIUtility.ImagePath(
                    this.Page,
                    Constants_DeviceListTree.ImagePath_tree_null));
                // CSS class applied to the selected node.
                GroupTreeView.SelectedCssClass = Constants_DeviceListTree.Css_ActiveTreeItem;

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    "Type={0} {1}",
                    ex.GetType(),
                    SrvcTrace.ErrorString(ex));
                // Rethrows to Page_Load, whose catch sends the user to the error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ツリー選択イベント
        /// 選択されたノードの機器一覧が更新される。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void changedTreeItem(object sender, TreeComponentEventArgs e)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceInString());

            try
            {
                // Component id 0 stands for the root, so the root's Selected flag follows whether
                // the root itself was picked.
                if (e.ComponentId == 0)
                {
                    GroupTreeView.Root.Selected = true;
                }
                else
                {
                    GroupTreeView.Root.Selected = false;
                }
                // Both notifications are invoked directly, so the host must set TreeSelectEvent
                // and subscribe to TreeClickEvent before a selection arrives; if either is
                // missing, the resulting exception is handled by the general catch below and sent
                // to the error page.
                TreeSelectEvent.Invoke(e.ComponentId);
                m_treeClickEvent.Invoke(sender, e);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // リダイレクトの場合は無視する
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    "Type=ThreadAbortException");
            }
            catch (Exception ex)
            {
                // A ThreadAbortException caught above is raised again by the runtime at the end of
                // its catch block, so only other exceptions reach this branch.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    "Type={0} {1}",
                    ex.GetType(),
                    SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ツリーを再生成する
        /// </summary>
        /// <param name="id">選択するグループID</param>
        public void ReloadTree(int? id)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceInString());

            try
            {
                // Clears the existing children first because createTreeView adds branches to the
                // existing root; without this a reload would append a second copy of every group.
                GroupTreeView.Root.RemoveChildren();
                // Rebuilds with id selected, where null or 0 selects the root; the ViewState
                // first-render flag is not changed.
                createTreeView(id);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    "Type={0} {1}",
                    ex.GetType(),
                    SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD_INOUT,
                    SrvcTrace.TraceOutString());
            }
        }

        
        /// <summary>
        /// エラー画面に飛ばす
        /// </summary>
        /// <param name="i_message">メッセージ</param>
        /// <param name="i_isWriteSystemLog">SystemLogに出力するか否か</param>
        /// <param name="i_ex">例外</param>
        private void redirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceInString());

         
                // Acts only when the hosting page implements IPageChange; otherwise nothing is
                // shown, and the exception, already logged by the caller, is dropped.
                if (this.Page is IPageChange)
                {
                    ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
                }
            

            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.METHOD_INOUT,
                SrvcTrace.TraceOutString());
        }

        #endregion イベント
    }
}
