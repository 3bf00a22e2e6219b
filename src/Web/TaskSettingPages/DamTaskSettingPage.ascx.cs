/*
 * A task-settings user control loads the task held in session into its name, comment, schedule,
 * notification-address and option controls, then validates the edits and writes them back. On the
 * first request Page_Load fills the fields from the session TaskData, localizes the labels and
 * keeps the plugin id in view state. On every request it re-evaluates the version-check panel and
 * configures the address component. The host calls From_PageMove with its TaskData by reference,
 * and the values are copied back only when errorCheck finds nothing. Failures during load or
 * schedule setup are handed to the host page's IPageChange instead of propagating.
 */
using System;
using System.Web;
using System.Data;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.AddressInput;
using Selnevel.ManagementConsole.WebPage.Component.AddressInput.Library;
using static Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage;
using Selnevel.ManagementConsole.Framework.UI.ScheduleSet;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages
{
	public partial class DamTaskSettingPage : System.Web.UI.UserControl
	{
		/// <summary>業務ロジック：resource</summary>
		private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

		#region プロパティ

		/// <summary>業務ロジック：resource</summary>
		private IL10nResourceManager resourceManager
		{
			get
			{
				// Every instance shares the one static adapter created when the type loads, so all
				// localized lookups in this control use the same resource set.
				return DamTaskSettingPage.m_resourceManager;
			}
		}

		/// <summary>業務ロジック：VIEWSTATEパラメータ保持</summary>
		private Int32 PluginId
		{
			get
			{
				// Defaults to 0 when the view state entry is missing or holds something other than
				// Int32, e.g. before Page_Load has stored an id or when the plugin lookup returned
				// null.
				Int32 ret = 0;

				if (this.ViewState[Constants_TaskSettingPage.VIEWSTATE_PLUGINID] != null
					&& this.ViewState[Constants_TaskSettingPage.VIEWSTATE_PLUGINID] is Int32)
				{
					ret = (Int32)this.ViewState[Constants_TaskSettingPage.VIEWSTATE_PLUGINID];
				}

				return ret;
			}
			set
			{
				// Kept in view state so the id set on the first, non-postback load survives
				// postbacks; Page_Load reads it back on every request for
				// AddressInput1.OptionPluginID.
				this.ViewState[Constants_TaskSettingPage.VIEWSTATE_PLUGINID] = value;
			}
		}



		#endregion

		#region 外部公開メソッド

		/// <summary>ページ移動類時のチェック</summary>
		/// <param name="io_taskData">タスクデータ</param>
		public Boolean From_PageMove(ref TaskData io_taskData)
		{
			// Entry and exit traces pair with the finally block, so the exit line is written even
			// when an exception is rethrown.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

			// True means validation failed and io_taskData was left untouched; false means the
			// screen values were copied into it.
			Boolean err = false;

			try
			{
				// エラーチェック
				err = errorCheck();

				// エラーが無かった場合
				if (!err)
				{
					// 画面上の情報見をido_taskDataに保存
					io_taskData.TaskName = asp_txtTaskName.Text;
					io_taskData.TaskComment = asp_txtTaskComment.Text;

					// Only edit and update states are switched: a checked new-task box selects
					// EDIT and an unchecked one selects UPDATE. NEW and COPY keep their state, and
					// dispTaskInfo hides the checkbox row for them.
					if (io_taskData.State == TaskData.TASK_STATE.EDIT || io_taskData.State == TaskData.TASK_STATE.UPDATE)
					{
						if (asp_chbNewTask.Checked)
						{
							//アクティブステータス（更新日時）発令する
							io_taskData.State = TaskData.TASK_STATE.EDIT;
						}
						else
						{
							//アクティブステータス（更新日時）発令しない
							io_taskData.State = TaskData.TASK_STATE.UPDATE;
						}
					}

					// Each branch casts TaskInfo to the subclass matching its Type, so the cast
					// depends on Type agreeing with the runtime class.
					if (io_taskData.TaskInfo != null)
					{
						if (io_taskData.TaskInfo.Type.Equals(TaskType.InstallApp))
						{
							//事前（インストール時実行）を設定する（InstallTask）
							(((InstallTask)io_taskData.TaskInfo ).StartOnInstall) = asp_chbStartOnInstallTitle.Checked;
						}

						// The checkbox is stored inverted, so checked means CheckVersion is false.
						// dispTaskInfo applies the same negation when filling the box, so a saved
						// CheckVersion of true shows unchecked and round-trips back to true.
						if (io_taskData.TaskInfo.Type.Equals(TaskType.RetrieveBackup))
						{
							//事前（バージョン情報の確認）を設定する（BackupTask）
							(((BackupTask)io_taskData.TaskInfo).CheckVersion) = !asp_chbVersionCheck.Checked;
						}
						if(io_taskData.TaskInfo.Type.Equals(TaskType.DistributeSetting))
						{
							(((DistributeSettingDataTask)io_taskData.TaskInfo).CheckVersion) = !asp_chbVersionCheck.Checked;
						}
					}


					//スケジュール設置ボタン削除対応、スケジュールの情報は画面遷移する前に保存する
					ScheduleSet1.SaveInfo();

					// The schedule and address components persist their own state only after
					// validation passes; when errors are found, neither SaveInfo runs.
					AddressInput1.SaveInfo();
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				// The exception is rethrown after logging, so the caller decides how to handle it.
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}

			return err;
		}


		#endregion

		#region プライベートメソッド


		/// <summary>エラーチェック</summary>
		private Boolean errorCheck()
		{
			// Becomes true only when at least one message row was collected; an over-length name
			// or comment throws instead of adding a row.
			Boolean ret = false;

			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

			try
			{
				// エラーメッセージ表示の初期化
				initSettingError();

				// Messages are gathered as rows of a one-column table so the repeater can show
				// them all at once, e.g. an empty name plus an invalid schedule gives two rows.
				DataTable tbl = new DataTable();
				tbl.Columns.Add(Constants_TaskSettingPage.ERROR_TABLE_COLUMN_NAME);

				// タスク名のチェック
				if (this.asp_txtTaskName.Text.Trim().Length == 0)
				{
					// A name of only spaces, such as "   ", trims to length 0. It shows the name
					// error flag and adds a localized message, and the else below skips the length
					// check.
					asp_lblTaskNameError.Visible = true;
					DataRow addRow = tbl.NewRow();
					addRow[Constants_TaskSettingPage.ERROR_TABLE_COLUMN_NAME] = resourceManager.GetL10nString("TaskSetting_ErrorMsg_TaskNameEmpty");
					tbl.Rows.Add(addRow);
				}
				else if (DamUIUtility.CheckStringLength(Constants_Common.VALUE_TASKNAME_MIN, Constants_Common.VALUE_TASKNAME_MAX, asp_txtTaskName.Text))
				{
					// A true result from CheckStringLength is treated as out of range; it raises
					// an exception rather than a screen message, and From_PageMove rethrows it.
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString());
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, "TaskName value is over the limit.");
					throw new SrvcGeneralException("TaskName value is over the limit.");
				}

				//　タスク説明のチェック
				if (DamUIUtility.CheckStringLength(Constants_Common.VALUE_TASKCOMMENT_MIN, Constants_Common.VALUE_TASKCOMMENT_MAX, asp_txtTaskComment.Text))
				{
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString());
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, "TaskComment value is over the limit.");
					throw new SrvcGeneralException("TaskComment value is over the limit.");
				}

				//スケジュール設定のチェック
				string scheduleSetMsg = string.Empty;
				// The schedule component reports validity by its return value and supplies the
				// text to display through the out parameter.
				if (!ScheduleSet1.Comfirm(out scheduleSetMsg))
				{
					DataRow addRowSchedule = tbl.NewRow();
					addRowSchedule[Constants_TaskSettingPage.ERROR_TABLE_COLUMN_NAME] = scheduleSetMsg;
					tbl.Rows.Add(addRowSchedule);
				}
				
				//通知先のチェック
				string inputAddressMsg = string.Empty;
				// The address component follows the same contract: false plus a message adds one
				// more row.
				if (!AddressInput1.Comfirm(out inputAddressMsg))
				{
					DataRow addRow = tbl.NewRow();
					addRow[Constants_TaskSettingPage.ERROR_TABLE_COLUMN_NAME] = inputAddressMsg;
					tbl.Rows.Add(addRow);
				}

				// データテーブルが空でなければ、エラー表示する。
				if (tbl.Rows.Count > 0)
				{
					// エラーメッセージの表示
					asp_rptErrorDisp1.DataSource = tbl;
					// Binding happens only when rows exist. initSettingError hid the panel at the
					// start, so a pass with no errors leaves it hidden.
					asp_rptErrorDisp1.DataBind();

					// エラー表示を行うコンテナを表示する。
					asp_pnlErrorDisp1.Visible = true;

					// エラーあり状態とする。
					ret = true;
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}

			return ret;
		}

		/// <summary>ページロード(初回)</summary>
		/// <param name="e">イベント</param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Trace output is started here, before the trace calls in Page_Load run.
			SrvcTrace.TraceStart(typeof(DamTaskSettingPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
		}

		/// <summary>ページロード</summary>
		/// <param name="sender">イベント</param>
		/// <param name="e">イベント</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

			try
			{
				// Session-driven setup runs only on the first request. On a postback, dispTaskInfo
				// would otherwise overwrite the posted values with the stored task.
				if (!this.IsPostBack)
				{
					// タスク情報表示
					dispTaskInfo();

					// 初期情報設定
					initSetting();

					//PluginIDの取得
					Framework.Plugin.Bll.Plugin pluginBll = new Framework.Plugin.Bll.Plugin();
					// The id found by plugin name is kept in view state; a null result leaves
					// PluginId at 0.
					Framework.Plugin.Model.PluginInformation pluginInfo = pluginBll.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);

					if (pluginInfo != null)
					{
						// VIEWSTATE情報
						PluginId = pluginInfo.PluginId;
					}
				}

				// Runs on every request, so the version-check panel and its labels follow the
				// current session TaskData and LEA status.
				dispVersionCheckInfo();

				// Configured on every request after PluginId is read back, so OptionPluginID
				// carries the view-state value, or 0 if none was stored.
				AddressInput1.BaseVersion = AddressInput.VersionType.CMC5_3;
				AddressInput1.SetDisplayType(AddressInput.DisplayType.Mail);
				AddressInput1.OptionPluginID = PluginId;
			}
			catch (SrvcDataBaseException db_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(db_ex));
				// Database and other errors both end here without rethrowing, and the redirect
				// happens only if the host page implements IPageChange.
				this.RedirectErrorPage(SystemError.ErrorMessage, true, db_ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				this.RedirectErrorPage(SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>スケジュールコンポーネントの表示</summary>
		public void OnLoadScheduleSet(Boolean i_active)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());
			try
			{
				// CreateInfo and DisplaySetting run only on the first request. This variant passes
				// false for the last four display flags, where OnLoadScheduleSetCycle passes true.
				if (!this.IsPostBack)
				{
					ScheduleSet1.CreateInfo();
					ScheduleSet1.DisplaySetting(true, true, true, false, false, false, false, false);
				}

				// With i_active true, the component saves its current state before LoadInfo
				// reloads it in mail display mode; with false, it loads without saving first.
				if (i_active)
				{
					ScheduleSet1.SaveInfo();
				}

				ScheduleSet1.LoadInfo(Framework.UI.ScheduleSet.ScheduleSet.DisplayType.MAIL);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>スケジュールコンポーネントの表示</summary>
		public void OnLoadScheduleSetCycle(Boolean i_active)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());
			try
			{
				if (!this.IsPostBack)
				{
					ScheduleSet1.CreateInfo();
					// The sequence matches OnLoadScheduleSet except that display flags five to
					// eight are true.
					ScheduleSet1.DisplaySetting(true, true, true, false, true, true, true, true);
				}

				if (i_active)
				{
					ScheduleSet1.SaveInfo();
				}

				ScheduleSet1.LoadInfo(Framework.UI.ScheduleSet.ScheduleSet.DisplayType.MAIL);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				// Any failure ends in the host page's error redirect rather than propagating to
				// the caller.
				RedirectErrorPage(SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>初期設定</summary>
		private void initSetting()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

			try
			{

				// Called only from the non-postback branch of Page_Load, so labels are localized
				// once per first load.
				this.asp_lblTaskTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblTaskTitle");
				this.asp_lblTaskName.Text = resourceManager.GetL10nString("TaskSetting_asp_lblTaskName");
				this.asp_lblTaskNameError.Text = resourceManager.GetL10nString("Validaltion_Error_Flag");
				this.asp_lblTaskNameLimit.Text = resourceManager.GetL10nString("TaskSetting_MaximumCharacter_TaskName");
				this.asp_lblTaskComment.Text = resourceManager.GetL10nString("TaskSetting_asp_lblTaskComment");
				this.asp_lblTaskCommentError.Text = resourceManager.GetL10nString("Validaltion_Error_Flag");
				this.asp_lblTaskCommentLimit.Text = resourceManager.GetL10nString("TaskSetting_MaximumCharacter_Comment");
				this.asp_lblScheduleSetTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblSchedule");
				this.asp_lblInputAddressTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblInputMail");
				this.asp_chbNewTask.Text = resourceManager.GetL10nString("TaskSetting_cboxNewTask");
				this.asp_lblStartOnInstallTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblStartOnInstallTitle");
				this.asp_chbStartOnInstallTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_chbStartOnInstallTitle");
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>エラーメッセージ表示の初期化</summary>
		private void initSettingError()
		{
			// Hides every error indicator before the checks run, so messages from an earlier
			// attempt do not stay visible when the new input is valid.
			asp_lblTaskNameError.Visible = false;
			asp_lblTaskCommentError.Visible = false;
			asp_pnlErrorDisp1.Visible = false;
			AddressInput1.ClearErrorMessage();
		}

		/// <summary>タスク情報表示</summary>
		private void dispTaskInfo()
		{
			// Reads the TaskData kept in session; a missing entry or an object of another type
			// leaves the controls as declared in markup.
			Object obj = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);

			if (obj != null && obj is TaskData)
			{
				TaskData data = (TaskData)obj;

				// The start-on-install panel is made visible only for InstallApp tasks; it is not
				// hidden for other types here.
				if (data.TaskInfo != null)
				{
					//画面制御
					if (data.TaskInfo.Type.Equals(TaskType.InstallApp))
					{
						//インストール以外の場合は非表示とする
						//事前（インストール時実行）
						this.asp_pnlStartOnInstall.Visible = true;
					}
					// 新規以外の場合（編集、更新、または通常のコピー）
					if (data.State == TaskData.TASK_STATE.EDIT || data.State == TaskData.TASK_STATE.UPDATE || data.State == TaskData.TASK_STATE.COPY)
					{
						// Edit, update and copy prefill the fields from the existing task, taking
						// the name from TaskLogic.GetTaskName rather than from a field on data.
						string taskName = string.Empty;
						
						TaskLogic taskLogic = new TaskLogic();
						taskLogic.GetTaskName(data, out taskName);

						this.asp_txtTaskName.Text = taskName;
						// For edit and update only, the schedule is then loaded from the database,
						// provided TaskID differs from INT_ZERO; a copy skips LoadInfoDb.
						this.asp_txtTaskComment.Text = data.TaskComment;

						//コピーの場合はスケジュール情報を表示しない
						if (data.State == TaskData.TASK_STATE.EDIT || data.State == TaskData.TASK_STATE.UPDATE)
						{
							//初期化用と比較
							if (!Constants_Common.INT_ZERO.Equals(data.TaskInfo.TaskID))
							{
								//スケジュールコンポーネント情報
								ScheduleSet1.LoadInfoDb(data.TaskInfo.TaskID);
							}
						}
						
						//通知先アドレス押し込み
						String[] ArrStr = data.TaskInfo.MailAddressList.ToArray();
						// The notification flag, addresses and language go to the address
						// component together; MailAddressList must be non-null for ToArray.
						AddressInput1.SetInfo(new AddressInputInfo(data.TaskInfo.NotificationFlg, ArrStr, data.TaskInfo.Language));

						if (data.TaskInfo.Type.Equals(TaskType.InstallApp))
						{
							//インストール画面
							//デフォルトで表示する場合
							this.asp_chbStartOnInstallTitle.Checked = ((InstallTask)data.TaskInfo).StartOnInstall;
						}

						// The version-check box is filled only when LEAExistStatus is true,
						// matching dispVersionCheckInfo, which shows the panel only then. The box
						// shows the negation of CheckVersion, e.g. a CheckVersion of true leaves
						// it unchecked.
						if (BackupLogic.LEAExistStatus())
						{
							//LEA：有の場合(false)：チェックなし
							//LEA：無の場合(true)：チェックあり
							if (data.TaskInfo.Type.Equals(TaskType.RetrieveBackup))
							{
								//バックアップ画面
								this.asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblGetBackupCheckVersionTitle");
								this.asp_chbVersionCheck.Text = resourceManager.GetL10nString("TaskSetting_asp_chbGetBackupCheckVersion");
								//デフォルトで表示する場合
								this.asp_chbVersionCheck.Checked = !((BackupTask)data.TaskInfo).CheckVersion;
							}
							else if (data.TaskInfo.Type.Equals(TaskType.DistributeSetting))
							{
								//リストア画面
								this.asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblDistSettingCheckVersionTitle");
								this.asp_chbVersionCheck.Text = resourceManager.GetL10nString("TaskSetting_asp_chbDistSettingCheckVersion");
								//デフォルトで表示する場合
								this.asp_chbVersionCheck.Checked = !((DistributeSettingDataTask)data.TaskInfo).CheckVersion;
							}
						}
					}
					
					// 新規＋コピーのみ表示
					if (data.State == TaskData.TASK_STATE.NEW || data.State == TaskData.TASK_STATE.COPY)
					{
						// タスク新規チェックボックス部分を隠す
						tr_NewTaskCheckBox.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// For backup and distribute-setting tasks without LEA, the panel is hidden and the box
		/// forced unchecked. From_PageMove then saves that as CheckVersion true.
		/// </summary>
		private void dispVersionCheckInfo()
		{
			Object obj = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);

			if (obj != null && obj is TaskData)
			{
				TaskData data = (TaskData)obj;
				if (data.TaskInfo != null)
				{
					//画面制御
					if (data.TaskInfo.Type.Equals(TaskType.RetrieveBackup) || data.TaskInfo.Type.Equals(TaskType.DistributeSetting))
					{
						//LEAの設定によって表示・非表示を切り替える
						if (BackupLogic.LEAExistStatus())
						{
							// With LEA present, the panel is shown and the title and checkbox text
							// switch between backup and distribute-setting wording. The checked
							// state is left to dispTaskInfo or to the posted value.
							this.asp_pnlVersionCheck.Visible = true;
							if (data.TaskInfo.Type.Equals(TaskType.RetrieveBackup))
							{
								//バックアップ画面
								this.asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblGetBackupCheckVersionTitle");
								this.asp_chbVersionCheck.Text = resourceManager.GetL10nString("TaskSetting_asp_chbGetBackupCheckVersion");
							}
							if (data.TaskInfo.Type.Equals(TaskType.DistributeSetting))
							{
								//リストア画面
								this.asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("TaskSetting_asp_lblDistSettingCheckVersionTitle");
								this.asp_chbVersionCheck.Text = resourceManager.GetL10nString("TaskSetting_asp_chbDistSettingCheckVersion");
							}
						}
						else
						{
							//LEAの設定がなしなら非表示
							this.asp_pnlVersionCheck.Visible = false;
							//デフォルトで表示する場合
							this.asp_chbVersionCheck.Checked = false;
						}
					}
				}
			}
		}

		/// <summary>各スクリプトコントロール設定</summary>
		public void SetScript()
		{
			// Registers the schedule component's client-side display script on the host page,
			// keyed by this control's type.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());
			try
			{
				//スケジュールコンポーネント
				ScheduleSet1.SetDisplayControl(Page.ClientScript, this.GetType());
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>エラーページにリダイレクト</summary>
		/// <param name="i_message">メッセージ</param>
		/// <param name="i_isWriteSystemLog">ログ出力に出力するか示すフラグ</param>
		/// <param name="i_ex">例外</param>
		private void RedirectErrorPage(String i_message, Boolean i_isWriteSystemLog, Exception i_ex)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());
			// The redirect is delegated to the host page. If that page does not implement
			// IPageChange, only the trace lines are written and the caller carries on.
			if(this.Page is IPageChange)
			{
				((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
		}

		#endregion
	}
}
