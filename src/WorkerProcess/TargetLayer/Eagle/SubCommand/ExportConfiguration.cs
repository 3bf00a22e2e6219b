/*
 * Exports device application configuration through a web service proxy as a sub-command that runs
 * in two phases across repeated calls to Execute. The constructor fixes the temporary zip path and
 * builds the task-log target, resolving the selected application IDs unless all applications are
 * wanted. The first Execute sends an ExportDataA request and keeps the returned request ID in
 * m_requestID; later calls poll GetState with that ID until the device reports success, failure or
 * another state. On success the result data is fetched and written to ExportPath. The step's
 * progress is shared through m_polling, m_requestID, Status and ExecTarget.Result, and every fault
 * path finishes the step.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.ServiceModel;

using Selnevel.ManagementConsole.Plugin.Common;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand
{
	/// <summary>
	/// 【コンフィグレーションエクスポート処理】SubCommandクラスです。
	/// </summary>
	class ExportConfiguration : EagleSubCommandBase
	{
		/// <summary>
		/// 全アプリケーションを対象にするか。(true:する、false:しない)
		/// </summary>
		bool m_allApp;
		/// <summary>
		/// ポーリング中か。(true:中、false:一回目)
		/// </summary>
		bool m_polling;
		/// <summary>
		/// 本言語が利用するスキーマのバージョン。
		/// <para>メジャーバージョンとマイナーバージョンをピリオド記号（.）で区切った"{メジャー}.{マイナー}"を記述する。
		/// 省略された場合は、指定された機種が対応する最新のバージョンを利用する。</para>
		/// </summary>
		string m_schemaVersion = string.Empty;
		/// <summary>
		/// アプリケーションユニークIDリスト
		/// </summary>
		List<string> m_appIDList = new List<string>();
		/// <summary>
		/// エクスポートしたコンフィグレーションファイルをダウンロードするパス
		/// </summary>
		string m_ExportPath = string.Empty;
		/// <summary>
		/// ファイル名テンプレート文字列
		/// </summary>
		private string FileNameTemplate = "{0}_Config.zip";

		/// <summary>
		/// エージェント要求ID
		/// </summary>
		string m_requestID;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="i_order">実行順序</param>
		/// <param name="i_allApp">全アプリケーションを対象にするか(true:UI全選択,もしくは、CLIの全アプリケーションダウンロード、false:選択アプリあり)</param>
		/// <param name="i_appIDList">アプリケーションユニークIDリスト</param>
		/// <param name="i_baseFileName">名前を付けて保存する時のファイル名(.zip以外)</param>
		/// <param name="i_schemaVersion">スキーマバージョン</param>
		/// <param name="i_eagleProxy">Proxyのポインタ</param>
		/// <exception cref="SrvcGeneralException"></exception>
		public ExportConfiguration(int i_order, bool i_allApp, List<long> i_appIDList, string i_baseFileName, string i_schemaVersion, EagleWebService i_eagleProxy)
			: base(i_order, i_eagleProxy)
		{
			// SrvcException passes through unchanged; any other exception is traced and wrapped in
			// a SrvcGeneralException carrying the Constract API code.
			try
			{
				SrvcTrace.TraceStart(typeof(ExportConfiguration), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

				m_allApp = i_allApp;
				m_schemaVersion = i_schemaVersion;

				m_polling = false;

				// For a base name "dev01" the path is the temp path with "dev01_Config.zip"
				// appended directly, with no separator added.
				this.m_ExportPath = Common.Tool.GetTempFilePath() + string.Format(this.FileNameTemplate, i_baseFileName);

				// initResult reads m_allApp, so m_allApp must be assigned before this call.
				this.ExecTarget = initResult(i_appIDList);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				throw new SrvcGeneralException(ModuleErrId.DeviceTarget, TargetLayer.ApiCode.ExportConfiguration.Constract, ex.Message, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			}
		}

		/// <summary>
		/// 処理状態と結果を取得する処理
		/// </summary>
		/// <returns>処理状態と結果を取得した処理の結果を返します。</returns>
		/// <exception cref="SrvcGeneralException"></exception>
		public bool Execute()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			bool bEnd = false;

			try
			{
				// Without a token the step ends here and the authentication result is turned into
				// the target's result, so the device is never contacted. When the target is
				// already OptionNone, this branch is skipped and executeRequest finishes the step
				// instead.
				if (this.Token == null && ExecTarget.Result != ApplicationResultType.OptionNone)
				{
					ExecTarget.Result = GetVerifyPasswordDetail(this.AuthResult);
					this.Status = (uint)ItemBase.StatusKind.Finished;

					bEnd = true;
				}
				else
				{
					// Both the request and the polling phase need the proxy. After a fault handler
					// below has closed the proxy and set it to null, a later call fails here.
					if (this.Proxy == null)
					{
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, SrvcTrace.ErrorString());
						SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, "Proxy is null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
						throw new SrvcGeneralException(ModuleErrId.DeviceTarget, TargetLayer.ApiCode.ExportConfiguration.Execute, "Proxy is null");
					}

					// The token is applied before every call, so it also covers each polling
					// round, not just the first request.
					SetSecurityToken(this.Token, this.Proxy.Endpoint);

					// Polling
					if (!m_polling)
					{
						// m_polling is only set to true once executeRequest has received a
						// non-empty request ID. Until then every call goes down this path.
						bEnd = executeRequest();
					}
					else
					{
						bEnd = executePolling();
					}
				}
			}
			catch (SoapException sf_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, SrvcTrace.ErrorString(sf_ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				string MessageId = string.Empty;
				string Message = string.Empty;
				// The SOAP subcode name is split into a message ID and a message, which are used
				// only for tracing. The result becomes Others whatever the fault says.
				DividesSubcode(sf_ex.SubCode.Code.Name, ref MessageId, ref Message);
				TraceSoapFaultMessage(this.GetType().Name, MessageId, Message, sf_ex.Message);

				ExecTarget.Result = soapFaultError(sf_ex.Message);
				bEnd = true;
				if (this.Proxy != null)
				{
					this.Proxy.Close();
					this.Proxy = null;
				}
				this.Status = (uint)ItemBase.StatusKind.Finished;
			}
			catch (FaultException fault_ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, SrvcTrace.ErrorString(fault_ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				string MessageId = string.Empty;
				string Message = string.Empty;
				// A FaultException may carry no subcode; then MessageId and Message stay empty in
				// the trace.
				if (fault_ex.Code.SubCode != null)
				{
					DividesSubcode(fault_ex.Code.SubCode.Name, ref MessageId, ref Message);
				}
				TraceSoapFaultMessage(this.GetType().Name, MessageId, Message, fault_ex.Message);

				ExecTarget.Result = soapFaultError(fault_ex.Message);
				bEnd = true;
				if (this.Proxy != null)
				{
					this.Proxy.Close();
					this.Proxy = null;
				}
				this.Status = (uint)ItemBase.StatusKind.Finished;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

				// stepError, from the base class, decides both the result and the return value for
				// unexpected exceptions, including those that executeRequest, executePolling and
				// getExportResult rethrow.
				bEnd = stepError(ex);
				if (this.Proxy != null)
				{
					this.Proxy.Close();
					this.Proxy = null;
				}
				this.Status = (uint)ItemBase.StatusKind.Finished;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			}

			return bEnd;
		}

		/// <summary>
		/// 結果
		/// </summary>
		public string ExportPath
		{
			// The path is fixed in the constructor, but a file exists there only after polling has
			// reported success and getExportResult has saved the data.
			get { return this.m_ExportPath; }
		}

		/// <summary>
		/// Init Result
		/// </summary>
		/// <param name="i_appList"></param>
		/// <returns></returns>
		/// <exception cref="SrvcGeneralException"></exception>
		private TaskLogTarget initResult(List<long> i_appList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

			TaskLogBackup stepTask = null;
			try
			{
				stepTask = new TaskLogBackup();
				stepTask.Type = TaskType.RetrieveBackup;
				// NoTarget is the starting result and is replaced once the request or polling
				// reaches an outcome.
				stepTask.Result = ApplicationResultType.NoTarget;
				// The task log keeps the full list of requested IDs, even those that match no
				// application below.
				stepTask.AppUniqueIDList = i_appList;

				if (!this.m_allApp)
				{
					// Each selected long ID is looked up through EnumApplication, and only the
					// matching applications' ApplicationID strings are sent to the device. Unknown
					// IDs are dropped silently: for example, three IDs of which two match give two
					// entries.
					ApplicationLicense apl = new ApplicationLicense();

					ApplicationFilter tmpFilter = new ApplicationFilter();
					tmpFilter.AppUniqIDs = i_appList;

					foreach (Application app in apl.EnumApplication(tmpFilter))
					{
						m_appIDList.Add(app.ApplicationID);
					}

					// None of the selected IDs matched an installed application, so the target is
					// marked OptionNone; executeRequest then ends without
					// contacting the device.
					if (m_appIDList.Count == 0)
					{
						stepTask.Result = ApplicationResultType.OptionNone;
					}
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_TRACE, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.DeviceTarget, TargetLayer.ApiCode.ExportConfiguration.initResult, ex.Message, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceOutString());
			}

			return stepTask;
		}

		/// <summary>
		/// 要求実行
		/// </summary>
		/// <returns>処理状態と結果を取得した処理の結果を返します。</returns>
		private bool executeRequest()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			bool bEnd = false;
			try
			{
				if (ExecTarget.Result != ApplicationResultType.OptionNone)
				{
					// A terminate request that arrives before the request is sent ends the step
					// with Terminate, and nothing is sent.
					if (this.Status != (uint)ItemBase.StatusKind.Terminate)
					{
						// Request
						bool bRequest = false;
						EagleRequestCreater reqCreater = new EagleRequestCreater();
						// A null control-data buffer leaves bRequest false, so the step finishes
						// with Others without calling the service.
						byte[] contorolData = reqCreater.CreateConfiguration_ExportDataARequest(m_allApp, m_appIDList, m_schemaVersion);
						if (contorolData != null)
						{
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.REQUEST_DATA_TRACE, "##### URL is {0}. [{1}] #####", this.Proxy.Endpoint.Address, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							SrvcTrace.WriteLine(SrvcTrace.TraceLevel.REQUEST_DATA_TRACE, "##### ExportDataA Start. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							// apply user agent string
							using (OperationContextScope scope = new OperationContextScope(this.Proxy.InnerChannel))
							{
								// The OperationContextScope makes the header set by SetUserAgent
								// apply to the calls made inside it. The same pattern is repeated
								// for GetState and GetResult.
								SetUserAgent(scope);
								this.m_requestID = this.Proxy.ExportDataA(EagleSubCommandBase.SERVICE_CONFIGURATION, EagleSubCommandBase.TYPE_DATA, contorolData);
								SrvcTrace.WriteLine(SrvcTrace.TraceLevel.REQUEST_DATA_TRACE, "##### ExportDataA End. [{0}] #####", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
							}
							// A null or empty request ID is treated as a failed request, so no
							// polling starts and the result is Others.
							if (!string.IsNullOrEmpty(this.m_requestID))
							{
								bRequest = true;
							}
						}

						// Success here only means the request was accepted. Status Suspend with
						// result Executing keeps the step alive for polling.
						if (bRequest)
						{
							m_polling = true;
							ExecTarget.Result = ApplicationResultType.Executing;
							this.Status = (uint)ItemBase.StatusKind.Suspend;
						}
						else
						{
							ExecTarget.Result = ApplicationResultType.Others;
							this.Status = (uint)ItemBase.StatusKind.Finished;
						}
						// bEnd is true on every path of this method, so the caller must read
						// Status, not the return value, to know whether the step has finished.
						bEnd = true;
					}
					else 
					{
						ExecTarget.Result = ApplicationResultType.Terminate;
						this.Status = (uint)ItemBase.StatusKind.Finished;
						bEnd = true;
					}
				}
				else
				{
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.REQUEST_DATA_TRACE, "Target Application was none.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
					this.Status = (uint)ItemBase.StatusKind.Finished;
					bEnd = true;
				}
			}
			catch (Exception)
			{
				throw;
			}

			return bEnd;
		}

		/// <summary>
		/// ポーリング
		/// </summary>
		/// <returns>処理状態と結果を取得した処理の結果を返します。</returns>
		private bool executePolling()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

			bool bEnd = false;
			try
			{
				// A terminate request during polling calls ExecuteTermination with true; every
				// other outcome below passes false.
				if (this.Status != (uint)ItemBase.StatusKind.Terminate)
				{
					State myState = null;
					// apply user agent string
					using (OperationContextScope scope = new OperationContextScope(this.Proxy.InnerChannel))
					{
						SetUserAgent(scope);
						myState = this.Proxy.GetState(this.m_requestID);
					}

					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, "GetState > State = {0}.[{1}]", myState.Message, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
					// State names are compared case-insensitively. On hold and processing leave
					// the result as Executing, so a later Execute polls again.
					if (String.Compare(myState.Message, STATE_ONHOLD, true) == 0 || String.Compare(myState.Message, STATE_PROCESSING, true) == 0)
					{
						// On Hold/Processing
						this.Status = (uint)ItemBase.StatusKind.Suspend;
						bEnd = true;
					}
					else if (String.Compare(myState.Message, STATE_SUCCESS, true) == 0)
					{
						// Success
						getExportResult(this.m_requestID);
						// The result is fetched and saved before ExecuteTermination. If saving
						// throws, getExportResult calls ExecuteTermination itself and the
						// exception reaches Execute's general handler.
						ExecuteTermination(false, this.m_requestID);
						ExecTarget.Result = ApplicationResultType.Success;
						this.Status = (uint)ItemBase.StatusKind.Finished;
						bEnd = true;
						// Only the success branch closes the proxy here; the failure and
						// unknown-state branches leave it open.
						if (this.Proxy != null)
						{
							this.Proxy.Close();
							this.Proxy = null;
						}
					}
					else if (String.Compare(myState.Message, STATE_FAILURE, true) == 0)
					{
						// Failure
						ExecuteTermination(false, this.m_requestID);
						string MessageId = string.Empty;
						string Message = string.Empty;
						string Detail = string.Empty;
						// For an explicit failure the error information is parsed from the state's
						// Detail.
						GetSoapErrorInformation(myState.Detail, ref MessageId, ref Message, ref Detail);
						TraceSoapFaultMessage(this.GetType().Name, MessageId, Message, Detail);

						ExecTarget.Result = soapFaultError(myState.Detail);
						this.Status = (uint)ItemBase.StatusKind.Finished;

						bEnd = true;
					}
					else
					{
						ExecuteTermination(false, this.m_requestID);
						string MessageId = string.Empty;
						string Message = string.Empty;
						string Detail = string.Empty;
						// For any unrecognised state, the state message itself is parsed as the
						// error information.
						GetSoapErrorInformation(myState.Message, ref MessageId, ref Message, ref Detail);
						TraceSoapFaultMessage(this.GetType().Name, MessageId, Message, Detail);

						ExecTarget.Result = soapFaultError(myState.Message);
						this.Status = (uint)ItemBase.StatusKind.Finished;
						bEnd = true;
					}
				}
				else 
				{
					ExecuteTermination(true, this.m_requestID);
					ExecTarget.Result = ApplicationResultType.Terminate;
					this.Status = (uint)ItemBase.StatusKind.Finished;
					bEnd = true;
				}
			}
			catch (Exception)
			{
				throw;
			}

			return bEnd;
		}

		/// <summary>
		/// SOAPフォールトエラー
		/// </summary>
		/// <param name="i_faultString"></param>
		/// <returns></returns>
		private ApplicationResultType soapFaultError(string i_faultString)
		{
			// The fault text is ignored, and Others is the only value returned.
			ApplicationResultType info;

			// unknown error
			info = ApplicationResultType.Others;
			return info;
		}

		/// <summary>
		/// 配信予約した結果ファイルを受け取る
		/// </summary>
		/// <param name="i_reqID"></param>
		private void getExportResult(string i_reqID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION_TRACE, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

			try
			{
                DataInfo myData = null;
                // apply user agent string
                using (OperationContextScope scope = new OperationContextScope(this.Proxy.InnerChannel))
                {
                    SetUserAgent(scope);
                    // GetResult takes the request ID that ExportDataA returned, so this is reached
                    // only after polling has reported success.
                    myData = this.Proxy.GetResult(i_reqID);
                 }
 
				Configuration fileaccess = new Configuration();
				// The returned data is written to the temporary zip path fixed in the constructor.
				fileaccess.SaveUseTaskFile(myData.Data, this.ExportPath);
			}
			catch(Exception)
			{
				// Any failure while fetching or saving calls ExecuteTermination with false before
				// rethrowing, so the caller then sees the original exception.
				ExecuteTermination(false, i_reqID);
				throw;
			}
		}
	}
}
