/*
 * Each nested class adapts one view of the delete-setting-data wizard page to the
 * IDelSettingDataWizardStrategy interface that DamDeleteSettingDataWizard drives. The lifecycle
 * calls InitializeOperationBar, OnLoad and OnPreRender are forwarded to the matching wizard
 * method. Each forwarded call is wrapped in trace-in and trace-out lines, and any exception is
 * traced and rethrown. The properties supply fixed data that the page reads: the MultiView index
 * to activate, the progress step, the resource keys for title and guidance, and the help id. The
 * classes hold no fields, so one static instance of each is shared by every request and page
 * object.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    /// <summary>
    /// 設定削除ウィザードで実行される情報の操作戦略クラス
    /// </summary>
    internal class DelSettingDataWizardStrategy
	{
		/// <summary>
		/// Single shared instances, and the page copies them into its own static fields and its
		/// m_strategies array. The page identifies the current view by reference (el ==
		/// m_currentStrategy) and saves it as an array position, so each strategy must stay a
		/// single object. A new instance per call would never match. Sharing across threads is
		/// possible because none of these classes has instance state.
		/// </summary>
		internal static readonly DeviceSelectPageStrategy DeviceSelectPage = new DeviceSelectPageStrategy();
		internal static readonly DeviceAuthPageStrategy DeviceAuthPage = new DeviceAuthPageStrategy();
		internal static readonly DeleteTargetSelectPageStrategy DeleteTargetSelectPage = new DeleteTargetSelectPageStrategy();
		internal static readonly TaskSettingPageStrategy TaskSettingPage = new TaskSettingPageStrategy();
		internal static readonly TaskConfirmPageStrategy TaskConfirmPage = new TaskConfirmPageStrategy();
		internal static readonly TaskResultPageStrategy TaskResultPage = new TaskResultPageStrategy();
		/// <summary>
		/// The last three instances serve the My Filter screens opened from the device select view.
		/// Their Step of 0 keeps them out of the numbered progress.
		/// </summary>
		internal static readonly PageFilterListStrategy PageFilterList = new PageFilterListStrategy();
		internal static readonly PageAddFilterStrategy PageAddFilter = new PageAddFilterStrategy();
		/// <summary>
		/// The edit-filter strategy is its own object even though its ViewIndex equals the
		/// add-filter one. The page can therefore tell the two apart when saving the current
		/// position and when choosing buttons.
		/// </summary>
		internal static readonly PageEditFilterStrategy PageEditFilter = new PageEditFilterStrategy();

		#region ウィザードビュー戦略

		/// <summary>
		/// 機器選択ビューの処理戦略
		/// </summary>
		internal class DeviceSelectPageStrategy : IDelSettingDataWizardStrategy
		{
			/// <summary>
			/// changeStrategy calls this after it clears the operation bars, so the buttons added
			/// by the forwarded method are the only ones shown. The bare throw keeps the original
			/// stack trace. The finally block writes the trace-out line on both the normal and the
			/// failing path.
			/// </summary>
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.DeviceSelectPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			/// <summary>
			/// Page_Load calls OnLoad on every strategy on each request, not only the current one.
			/// i_active is true only for the current strategy, and the forwarded method decides
			/// what to do when it is false.
			/// </summary>
			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.DeviceSelectPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			/// <summary>
			/// changeStrategy copies this into asp_mlvWizardPages.ActiveViewIndex, so 0 selects the
			/// first view in the MultiView.
			/// </summary>
			public int ViewIndex
			{
				get
				{
					return 0;
				}
			}

			/// <summary>
			/// The wizard shows "step n of TOTAL_STEPS" only for values 1 to 5. With 1, the device
			/// select view is shown as step 1 of 5.
			/// </summary>
			public int Step
			{
				get
				{
					return 1;
				}
			}
			
			/// <summary>
			/// This is a resource key, not display text. OnLoadComplete passes it to
			/// resourceManager.GetL10nString to set the top operation bar title.
			/// </summary>
			public string Title
			{
				get
				{
					return "DeviceSelect_asp_lblTitle";
				}
			}

			/// <summary>
			/// The key is non-empty, so OnLoadComplete looks it up. In recover mode,
			/// DeviceSelectPageOnPreRender later replaces the text with a recovery guidance.
			/// </summary>
			public string Guidance
			{
				get
				{
					return "DeviceSelect_DeleteSettingGuidance";
				}
			}
			
			/// <summary>
			/// OnLoadComplete assigns this to the help id of both operation bars. All five numbered
			/// steps return the same constant.
			/// </summary>
			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_DELETE_SETTINGDATA;
				}
			}

			/// <summary>
			/// Called from the page's OnPreRender for every strategy after base.OnPreRender. The
			/// forwarded method acts only when i_active is true.
			/// </summary>
			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.DeviceSelectPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// 機器認証ビューの処理戦略
		/// </summary>
		internal class DeviceAuthPageStrategy : IDelSettingDataWizardStrategy
		{
			/// <summary>
			/// This strategy forwards to the wizard's PageDeviceAuth* methods; the wizard's
			/// PageDeviceAuthOnLoad and PageDeviceAuthOnPreRender only write trace lines.
			/// </summary>
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard){
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageDeviceAuthInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageDeviceAuthOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			/// <summary>
			/// Second view of the MultiView, reached only from DeviceSelectPageNextClicked or by
			/// going back from the delete target view.
			/// </summary>
			public int ViewIndex
			{
				get
				{
					return 1;
				}
			}

			/// <summary>
			/// Shown as step 2 of 5.
			/// </summary>
			public int Step
			{
				get
				{
					return 2;
				}
			}

			public string Title
			{
				get
				{
					return "DeviceAuth_asp_lblTitle";
				}
			}

			public string Guidance
			{
				get
				{
					return "DeviceAuth_DeleteSettingGuidance";
				}
			}

			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_DELETE_SETTINGDATA;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageDeviceAuthOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// 削除対象選択ビューの処理戦略
		/// </summary>
		internal class DeleteTargetSelectPageStrategy : IDelSettingDataWizardStrategy
		{
			/// <summary>
			/// Adds Back, Next and Cancel buttons through the wizard.
			/// </summary>
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.DeleteTargetSelectPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.DeleteTargetSelectPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			/// <summary>
			/// Third view, where the user picks which setting data to delete.
			/// </summary>
			public int ViewIndex
			{
				get
				{
					return 2;
				}
			}

			/// <summary>
			/// Shown as step 3 of 5.
			/// </summary>
			public int Step
			{
				get
				{
					return 3;
				}
			}

			public string Title
			{
				get
				{
					// The title and guidance keys carry the BackupTargetSelect_ prefix while the
					// strategy is for delete targets. They are passed to the resource lookup
					// exactly as written.
					return "BackupTargetSelect_DeleteSettingTitle";
				}
			}

			public string Guidance
			{
				get
				{
					return "BackupTargetSelect_DeleteSettingGuidance";
				}
			}

			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_DELETE_SETTINGDATA;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.DeleteTargetSelectPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// タスク設定ビューの処理戦略
		/// </summary>
		internal class TaskSettingPageStrategy : IDelSettingDataWizardStrategy
		{
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskSettingPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskSettingPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			/// <summary>
			/// Fourth view, where the schedule and name of the task are entered.
			/// </summary>
			public int ViewIndex
			{
				get
				{
					return 3;
				}
			}

			/// <summary>
			/// Shown as step 4 of 5.
			/// </summary>
			public int Step
			{
				get
				{
					return 4;
				}
			}

			public string Title
			{
				get
				{
					return "TaskSetting_asp_lblTitle";
				}
			}

			public string Guidance
			{
				get
				{
					return "TaskSetting_asp_lblGuidance";
				}
			}
			
			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_DELETE_SETTINGDATA;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskSettingPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// タスク確認ビューの処理戦略
		/// </summary>
		internal class TaskConfirmPageStrategy : IDelSettingDataWizardStrategy
		{
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskConfirmPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskConfirmPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public int ViewIndex
			{
				get
				{
					// Fifth view, where the assembled task is shown for confirmation before it is
					// registered.
					return 4;
				}
			}

			public int Step
			{
				get
				{
					// This is the last step that counts toward the 5-step progress display.
					return 5;
				}
			}

			public string Title
			{
				get
				{
					return "TaskConfirm_asp_lblTitle";
				}
			}

			public string Guidance
			{
				get
				{
					return "TaskConfirm_asp_lblGuidance";
				}
			}

			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_DELETE_SETTINGDATA;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskConfirmPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// タスク結果ビューの処理戦略
		/// </summary>
		internal class TaskResultPageStrategy : IDelSettingDataWizardStrategy
		{
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskResultPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskResultPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public int ViewIndex
			{
				get
				{
					// The result view follows a successful register and offers buttons to start
					// again, view registered tasks, or return to the menu top.
					return 5;
				}
			}

			public int Step
			{
				get
				{
					// 0 lies outside 1 to 5, so OnLoadComplete shows the top bar as step 1 of 1
					// instead of a position in the wizard.
					return 0;
				}
			}

			public string Title
			{
				get
				{
					return "RegistTask_asp_lblTitle";
				}
			}

			public string Guidance
			{
				get
				{
					// An empty guidance makes OnLoadComplete set the guidance text to String.Empty
					// without a resource lookup. TaskResultPageOnPreRender then hides the guidance
					// control entirely.
					return string.Empty;
				}
			}

			public string HelpId
			{
				get
				{
					// null is assigned as is to the operation bars' HelpId in OnLoadComplete.
					return null;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.TaskResultPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		#endregion

		#region フィルタ管理

		/// <summary>
		/// マイフィルタ一覧ビューの処理戦略
		/// </summary>
		internal class PageFilterListStrategy : IDelSettingDataWizardStrategy
		{
			/// <summary>
			/// This and the two strategies below belong to the filter screens, which sit outside
			/// the numbered wizard steps.
			/// </summary>
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard){
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageFilterListInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageFilterListOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public int ViewIndex
			{
				get
				{
					// Seventh view, holding the My Filter list.
					return 6;
				}
			}

			public int Step
			{
				get
				{
					// Step 0 makes the top bar show 1 of 1 while the filter list is open.
					return 0;
				}
			}

			public string Title
			{
				get
				{
					return "FilterList_Title";
				}
			}

			public string Guidance
			{
				get
				{
					return "FilterList_Guidance";
				}
			}

			public string HelpId
			{
				get
				{
					// The filter list uses the My Filter help id instead of the delete-setting
					// one.
					return Constants_Common.HELPID_SET_MYFILTER;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageFilterListOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// フィルタ追加ビューの処理戦略
		/// </summary>
		internal class PageAddFilterStrategy : IDelSettingDataWizardStrategy
		{
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageAddFilterInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageAddFilterOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public int ViewIndex
			{
				get
				{
					// Eighth view, holding the filter detail control used for adding a filter.
					return 7;
				}
			}

			public int Step
			{
				get
				{
					// Outside the numbered steps, like the other filter screens.
					return 0;
				}
			}

			public string Title
			{
				get
				{
					return "FilterDetail_Title";
				}
			}

			public string Guidance
			{
				get
				{
					return "FilterDetail_Guidance";
				}
			}

			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_ADD_EDIT_MYFILTER;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageAddFilterOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}

		/// <summary>
		/// フィルタ編集ビューの処理戦略
		/// </summary>
		internal class PageEditFilterStrategy : IDelSettingDataWizardStrategy
		{
			public void InitializeOperationBar(DamDeleteSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageEditFilterInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public void OnLoad(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageEditFilterOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}

			public int ViewIndex
			{
				get
				{
					// This uses the same index 7 as the add-filter strategy, so editing and adding
					// show the same detail view. The two differ only in their buttons (Update
					// versus Add), their title and guidance keys, and their topic path entry.
					return 7;
				}
			}

			public int Step
			{
				get
				{
					// Outside the numbered steps, like the other filter screens.
					return 0;
				}
			}

			public string Title
			{
				get
				{
					return "FilterEdit_Title";
				}
			}

			public string Guidance
			{
				get
				{
					return "FilterEdit_Guidance";
				}
			}

			public string HelpId
			{
				get
				{
					return Constants_Common.HELPID_ADD_EDIT_MYFILTER;
				}
			}

			public void OnPreRender(DamDeleteSettingDataWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
                try
                {
				    i_wizard.PageEditFilterOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
                }
			}
		}
		#endregion
	}
}
