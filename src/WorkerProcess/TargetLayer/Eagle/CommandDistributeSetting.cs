/*
 * Builds and runs the chain of steps that restores a stored backup's preference, configuration and
 * LEA data onto one device, then folds the step results into a single task-log record. The
 * constructor validates the command data, sets m_executableState and queues the steps in a fixed
 * order through AddSubCommand, numbering each by a running position. Execute handles one step at a
 * time. Sign-in steps write the token, location and auth result into fields that later import and
 * erase steps read, and the device information step sets m_LEAExist, which decides whether the LEA
 * steps contact the LEA service. CollectSubCommandResult reads those same fields to choose the
 * recorded outcome.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

using System.IdentityModel.Tokens;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.LEA.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using TaskLog = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;
using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle {
    /// <summary>
    /// Distribute command to device with EAGLE
    /// private method for each protocol are overrided.
    /// </summary>
    internal class CommandDistributeSetting : CommandBase {

        /// <summary>
        /// Temp file name for the filtered preference data; TargetID 42 gives 42_pref.xml.
        /// CreateSubCommand reuses an existing file with this name in the per-command temp folder
        /// without checking it again.
        /// </summary>
        private const string PREF_FILENAME_TEMPLATE = "{0}_pref.xml";
        /// <summary>
        /// Zip name for the configuration data written by CreateSubCommand; TargetID 42 gives
        /// 42_config.zip, placed in the same per-UniqueKey temp folder as the preference file.
        /// </summary>
        private const string CONFIG_FILENAME_TEMPLATE = "{0}_config.zip";

        #region FIELD
        /// <summary>
        /// Security token from the last sign-in step; it is passed into every import and erase step
        /// and into the token refresh. It stays null until a WLSAuthenticate step runs.
        /// </summary>
        private SecurityToken m_token = null;
        /// <summary>
        /// Time of the last sign-in or successful token refresh, used by CheckUpdateSecurityToken.
        /// It holds DateTime's default value until a sign-in step runs.
        /// </summary>
        private DateTime m_lastUpdateToken;
        /// <summary>
        /// Device service location, read and rewritten by the sign-in step; Eagle proxies for
        /// import and erase steps are built against it.
        /// </summary>
        private string m_location = string.Empty;
        /// <summary>
        /// LEA service location; each LEA step uses it for its proxy and then stores back the
        /// location it ended with.
        /// </summary>
        private string m_leaServiceLocation = string.Empty;
        /// <summary>
        /// Auth result taken from a sign-in step that reported AuthReq. When non-zero it is copied
        /// over every counted import and erase result in CollectSubCommandResult, so all of them
        /// record the same value.
        /// </summary>
        private ApplicationResultType m_authResult;
        /// <summary>
        /// Cleared by checkExecutableTarget when the device cannot take the requested data or the
        /// command data is bad. When false, no import or erase step is queued, and the outcome
        /// becomes NoExecuted if no step set one.
        /// </summary>
        private bool m_executableState = true;
        /// <summary>
        /// Backup name logged in TaskLogBackup; it is set only when the backup record exists.
        /// </summary>
        private string m_backupFileName = string.Empty;
        /// <summary>
        /// Backup type of the last command entry that checkExecutableTarget examined;
        /// CollectSubCommandResult uses it to decide NoExecuted for configuration-only requests.
        /// </summary>
        private BackupType m_targetBackupType;
        /// <summary>
        /// Set by the device information step. When false, the LEA steps finish without contacting
        /// the LEA service, and such steps count in the result only if their result is not
        /// NoExecuted.
        /// </summary>
        private bool m_LEAExist = false;
        /// <summary>
        /// Configuration application IDs kept by getExistsAppList; they also filter the backup's
        /// LEA entries. The list stays empty when the command gave none.
        /// </summary>
        private List<string> m_distConfAppIDList = new List<string>();
        /// <summary>
        /// Preference application IDs kept by getExistsAppList; they filter the preference data
        /// when TargetAll is not set.
        /// </summary>
        private List<string> m_distPrefAppIDList = new List<string>();
        /// <summary>
        /// Backup record ID, taken from the command's TargetID and logged with the result.
        /// </summary>
        private long m_backupFileID;
        /// <summary>
        /// True only when a backup record was found for the TargetID; false makes the logged result
        /// ApplicationNotInstalled and skips all step results.
        /// </summary>
        private bool m_backupFileExist = false;
        /// <summary>
        /// The command's TargetAll flag; when true, the stored backup data is sent unfiltered.
        /// </summary>
        private bool m_isAppAll;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="i_deviceTarget">device target info</param>
        /// <param name="i_callback">async callback</param>
        /// <param name="i_reserve">reserve</param>
        public CommandDistributeSetting(
            DeviceTargetData i_deviceTarget,
            AsyncCallback i_callback,
            object i_reserve
        ) : this( i_deviceTarget, ProxyKind.EAGLE, i_callback, i_reserve) { }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="i_deviceTarget">device target info</param>
        /// <param name="i_proxyKind">proxyKind</param>
        /// <param name="i_callback">async callback</param>
        /// <param name="i_reserve">reserve</param>
        /// <exception cref="SrvcInvalidParametertException">
        /// Thrown when a parameter passed into this method is invalid.
        /// </exception>
        /// <exception cref="SrvcException">Thrown when a underlying error has occurred.</exception>
        public CommandDistributeSetting(
            DeviceTargetData i_deviceTarget,
            CommandBase.ProxyKind    i_proxyKind,
            AsyncCallback i_callback,
            object i_reserve
        ) : base( i_deviceTarget, i_proxyKind, false, i_callback, i_reserve ) {

            try {
                SrvcTrace.TraceStart(typeof(CommandDistributeSetting),InfoXMLFilePath.GetInfoXmlFilePath( InfoXMLFilePath.InfoXmlFileType.Wp ));

                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                // DeviceAuth is required because the sign-in and LEA steps built later are given
                // it, and EraseLEA and ImportLEA read its AuthSms.
                if( i_deviceTarget.DeviceAuth == null ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "DeviceAuth is null.[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcInvalidParametertException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.Constract, "DeviceAuth is null.", null );
                }

                // Must run before CreateSubCommand, which reads m_executableState to decide
                // whether to queue the import and erase steps. It never throws: any failure,
                // including a null command list, only clears m_executableState.
                checkExecutableTarget(i_deviceTarget.CommandList);

                // Builds the ordered step list; a null or empty command list still yields the
                // device information and auth-check steps.
                CreateSubCommand( i_deviceTarget.CommandList );
                    

            } catch( SrvcException ) { 
                // Service exceptions pass through unchanged; any other exception is wrapped as
                // SrvcGeneralException with the constructor's API code.
                throw;
            } catch( Exception ex ) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( ex ) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                throw new SrvcGeneralException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.Constract, ex.Message, ex );

            } finally {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }
        }
        #endregion

        #region OVERRIDED METHOD
        /// <summary>
        /// CollectSubCommand.
        /// All subCommand result collect, result update.
        /// </summary>
        protected override void CollectSubCommandResult() {
            // Turns the finished steps' results into one TaskLogBackup and appends it to
            // ExecTargetList. A zero value in tmpApplicationResultType means that no result has
            // been chosen yet, and the checks after the loop rely on that.
            try {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                ApplicationResultType tmpApplicationResultType = 0;
                TaskLogBackup tmpTaskLog;

                // Without a backup record, no step result is read at all.
                if (!this.m_backupFileExist) {
                    tmpApplicationResultType = ApplicationResultType.ApplicationNotInstalled;
                } else {
                    bool isResult = false;
                    // isResult records whether any import or erase step has been counted. It
                    // decides below whether a run with no result is logged as Executing.
                    foreach (SubCommandBase tmpSubCommand in this.SubCommandList) {
                        if (tmpSubCommand == null) {
                            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "tmpSubCommand is null.");
                            throw new SrvcBadValueException( ModuleErrId.DeviceTarget, ApiCode.CommandBackup.CollectSubCommandResult, "tmpSubCommand is null.");
                        }

                        // Preference and configuration steps share one merge rule. The first
                        // non-zero result is taken as the running result. Any later non-zero
                        // result that differs from it turns the whole outcome into
                        // Executing. Zero results never change the running
                        // value.
                        if ((tmpSubCommand is ImportPreference)||(tmpSubCommand is ErasePreference)||(tmpSubCommand is ImportConfiguration)||(tmpSubCommand is EraseConfiguration)) {
                            // A step without an ExecTarget is ignored and does not set isResult.
                            if (tmpSubCommand.ExecTarget != null) {
                                isResult = true;
                                if (this.m_authResult != 0) {
                                    // The override writes into the step's own ExecTarget, so the
                                    // stored step result changes as well as the merged value.
                                    tmpSubCommand.ExecTarget.Result = this.m_authResult;
                                }
                                if (tmpApplicationResultType != 0) {
                                    // Example: the first counted result is A, then a non-zero B
                                    // different from A arrives, so the running value becomes
                                    // Executing. Every later non-zero result either equals
                                    // Executing or differs from it, so the value stays Executing.
                                    if ((tmpSubCommand.ExecTarget.Result != 0) && (tmpApplicationResultType != tmpSubCommand.ExecTarget.Result)) {
                                        tmpApplicationResultType = ApplicationResultType.Executing;
                                    }
                                } else {
                                    tmpApplicationResultType = tmpSubCommand.ExecTarget.Result;
                                }
                            }
                        } else if ((tmpSubCommand is ImportLEA)||(tmpSubCommand is EraseLEA)) {
                            // An LEA step is counted when the device reported LEA, or when it
                            // produced a result other than NoExecuted.
                            if ((tmpSubCommand.ExecTarget != null)
                                && (this.m_LEAExist || tmpSubCommand.ExecTarget.Result != ApplicationResultType.NoExecuted)
                            ) {
                                isResult = true;
                                if (this.m_authResult != 0) {
                                    tmpSubCommand.ExecTarget.Result = this.m_authResult;
                                }
                                if (tmpApplicationResultType != 0) {
                                    if ((tmpSubCommand.ExecTarget.Result != 0) && (tmpApplicationResultType != tmpSubCommand.ExecTarget.Result)) {
                                        tmpApplicationResultType = ApplicationResultType.Executing;
                                    }
                                } else {
                                    tmpApplicationResultType = tmpSubCommand.ExecTarget.Result;
                                }
                            }
                        } else {
                            // A step around the imports (device information, sign-in state) does not overrule an import's result.
                            if ((tmpSubCommand.ExecTarget != null) && (tmpSubCommand.ExecTarget.Result == ApplicationResultType.Success) && !isResult) {
                                // This applies only while isResult is false. A Success set here
                                // becomes the running value that later import results are compared
                                // against.
                                tmpApplicationResultType = ApplicationResultType.Success;
                            }
                        }
                    }
                    // Reached when no step left a non-zero result. NoExecuted is chosen if
                    // checkExecutableTarget blocked the run. It is also chosen if only
                    // configuration was requested and the device has neither the Configuration
                    // service nor LEA. Otherwise, if no step was counted, the run is logged as
                    // Executing.
                    if (tmpApplicationResultType == 0) {
                          if (this.m_executableState == false) {
                              tmpApplicationResultType = ApplicationResultType.NoExecuted;
                              isResult = true;
                          } else if ((this.m_targetBackupType == BackupType.Configuration) && (this.EagleSupportServices & EagleServiceType.Configuration) != EagleServiceType.Configuration && !this.m_LEAExist) {
                             tmpApplicationResultType = ApplicationResultType.NoExecuted;
                             isResult = true;
                          }
                        if (isResult == false) {
                              tmpApplicationResultType = ApplicationResultType.Executing;
                          }
                    }
                }
                // Terminate is never logged as a final outcome; it is recorded as Executing.
                if (tmpApplicationResultType == ApplicationResultType.Terminate) {
                    tmpApplicationResultType = ApplicationResultType.Executing;
                }

                // The record carries the application ID lists after getExistsAppList filtered
                // them, not the lists as requested.
                tmpTaskLog = new TaskLogBackup();
                tmpTaskLog.Type          = TaskType.DistributeSetting;
                tmpTaskLog.Result = tmpApplicationResultType;
                tmpTaskLog.BackupName = this.m_backupFileName;
                tmpTaskLog.BackupID = this.m_backupFileID;
                tmpTaskLog.ConfAppIDList = this.m_distConfAppIDList;
                tmpTaskLog.PrefAppIDList = this.m_distPrefAppIDList;
                this.ExecTargetList.Add(tmpTaskLog);

            } catch( SrvcException ) { 
                throw;
            } catch( Exception ex ) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( ex ));
                throw new SrvcGeneralException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.CollectSubCommandResult, ex.Message, ex );
            } finally {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// If client reconnecting happend, update security token.
        /// </summary>
        public override void UpdateSecurityToken() {
            // Refreshes the token with the current location and last refresh time; on success, the
            // returned time becomes m_lastUpdateToken. Any exception is swallowed, so a failed
            // refresh leaves the earlier time in place.
            try {
                this.m_lastUpdateToken = ExecuteUpdateSecurityToken(m_token, m_location, m_lastUpdateToken);
            } catch {
            }
        }

        /// <summary>
        /// Check elapsed time from last getting token time.
        /// </summary>
        /// <param name="i_interval">Check elapsed time threshold.</param>
        public override bool CheckUpdateSecurityToken( int i_interval ) {
            // Measures against the time stamped by the last sign-in step or the last successful
            // refresh.
            return CheckTokenUpdate(i_interval, m_lastUpdateToken);
        }
        
        /// <summary>
        /// Change status to execute.
        /// </summary>
        public override void ChangeStateExecute() {
            TaskLog tmpTaskLog = new TaskLog();
            // The device result is set to NoExecuted as soon as execution
            // starts. If the run stops before results are collected, the stored device status
            // already shows that it was not processed.
            TaskLogDevice.Result = DeviceResultType.NoExecuted;
            // update TaskLogDevice
            tmpTaskLog.SetResult(TaskLogId, TaskLogDevice, TaskType.DistributeSetting);
        }
        #endregion

        #region PRIVATE METHOD
        /// <summary>
        /// Exec SubCommand.
        /// </summary>
        /// <param name="i_subCommand">SubCommand</param>
        /// <exception cref="SrvcGeneralException">CommandExecute failed by General Error</exception>
        protected override bool Execute(SubCommandBase i_subCommand) {
            // Returns the step's own success flag; skipped steps and tolerated failures return
            // true.
            bool    retValue = false;

            try {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                if( i_subCommand == null ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "SubCommand Data is null" + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                    throw new SrvcGeneralException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.Execute, "SubCommand Data is null" );
                }

                // Each Eagle import or erase step gets the current token, the auth result and a
                // new Eagle proxy bound to m_location. The using block disposes that proxy once
                // the step's Execute returns.
                if ( i_subCommand is ImportConfiguration ) {
                    ImportConfiguration tmpImportConfiguration = (ImportConfiguration) i_subCommand;
                    tmpImportConfiguration.Token = this.m_token;
                    tmpImportConfiguration.AuthResult = this.m_authResult;
                    using (EagleWebService tmpProxy = (EagleWebService)this.getWebServiceProxy(ProxyKind.EAGLE, this.m_location)) {
                        tmpImportConfiguration.Proxy = tmpProxy;
                        retValue = tmpImportConfiguration.Execute();
                    }
                } else if ( i_subCommand is EraseConfiguration ) {
                    EraseConfiguration tmpEraseConfiguration = (EraseConfiguration) i_subCommand;
                    tmpEraseConfiguration.Token = this.m_token;
                    tmpEraseConfiguration.AuthResult = this.m_authResult;
                    using (EagleWebService tmpProxy = (EagleWebService)this.getWebServiceProxy(ProxyKind.EAGLE, this.m_location)) {
                        tmpEraseConfiguration.Proxy = tmpProxy;
                        retValue = tmpEraseConfiguration.Execute();
                    }
                } else if ( i_subCommand is ImportPreference ) {
                    ImportPreference tmpImportPreference = (ImportPreference) i_subCommand;
                    tmpImportPreference.Token = this.m_token;
                    tmpImportPreference.AuthResult = this.m_authResult;
                    using (EagleWebService tmpProxy = (EagleWebService)this.getWebServiceProxy(ProxyKind.EAGLE, this.m_location)) {
                        tmpImportPreference.Proxy = tmpProxy;
                        retValue = tmpImportPreference.Execute();
                    }
                } else if ( i_subCommand is ErasePreference ) {
                    ErasePreference tmpErasePreference = (ErasePreference) i_subCommand;
                    tmpErasePreference.Token = this.m_token;
                    tmpErasePreference.AuthResult = this.m_authResult;
                    using (EagleWebService tmpProxy = (EagleWebService)this.getWebServiceProxy(ProxyKind.EAGLE, this.m_location)) {
                        tmpErasePreference.Proxy = tmpProxy;
                        retValue = tmpErasePreference.Execute();
                    }
                } else if ( i_subCommand is ImportLEA ) {
                    // When the device has no LEA, the step is marked Finished and reported as
                    // successful without calling the LEA service.
                    if(this.m_LEAExist) {
                        ImportLEA tmpImportLEA = (ImportLEA) i_subCommand;
                        tmpImportLEA.Token = this.m_token;
                        tmpImportLEA.AuthResult = this.m_authResult;
                        using (LeaWebService tmpProxy = (LeaWebService)this.getWebServiceProxy(ProxyKind.LEA, this.m_leaServiceLocation)) {
                            tmpImportLEA.LeaProxy = tmpProxy;
                            retValue = tmpImportLEA.Execute();
                            // The LEA step may end at another service location or SSL setting.
                            // Storing them here lets the next LEA step and the command's LeaSsl
                            // use them.
                            this.m_leaServiceLocation = tmpImportLEA.ServiceLocation_Lea;
                            this.LeaSsl = tmpImportLEA.Ssl;
                        }
                    } else {
                        retValue = true;
                        i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                    }                    
                } else if ( i_subCommand is EraseLEA ) {
                    if(this.m_LEAExist) {
                        EraseLEA tmpEraseLEA = (EraseLEA) i_subCommand;
                        tmpEraseLEA.Token = this.m_token;
                        tmpEraseLEA.AuthResult = this.m_authResult;
                        using (LeaWebService tmpProxy = (LeaWebService)this.getWebServiceProxy(ProxyKind.LEA, this.m_leaServiceLocation)) {
                            tmpEraseLEA.LeaProxy = tmpProxy;
                            retValue = tmpEraseLEA.Execute();
                            this.m_leaServiceLocation = tmpEraseLEA.ServiceLocation_Lea;
                            this.LeaSsl = tmpEraseLEA.Ssl;
                        }
                    } else {
                        retValue = true;
                        i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                    }                    
                } else if ( i_subCommand is WLSAuthenticate ) {
                    // Sign-in gets the current token and location and reads them back afterwards,
                    // whatever Execute returned, so later steps use the refreshed values.
                    WLSAuthenticate tmpWLSAuthenticate = (WLSAuthenticate) i_subCommand;
                    tmpWLSAuthenticate.Token = this.m_token;
                    tmpWLSAuthenticate.Location = this.m_location;
                    retValue = tmpWLSAuthenticate.Execute();
                    tmpWLSAuthenticate.GetSecurityInfo(ref this.m_location, out this.m_token);
                    // SSL use is worked out again from the location, which may have changed.
                    this.Ssl = this.checkSslConnect( this.m_location );
                    // Only a sign-in that reported AuthReq changes m_authResult; otherwise the
                    // earlier value, zero by default, stays.
                    if (tmpWLSAuthenticate.AuthReq) {
                        this.m_authResult = tmpWLSAuthenticate.AuthResult;
                    }
                    // Stamped whether or not sign-in succeeded, so token refresh timing restarts
                    // from here.
                    this.m_lastUpdateToken = DateTime.Now;
                    
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                } else if ( i_subCommand is GetApplicationInfo ) {
                    GetApplicationInfo tmpDisInfo = ( GetApplicationInfo ) i_subCommand;
                    
                    retValue = tmpDisInfo.Execute();
                    
                    if( retValue == false ) {
                        // Get DSLML.xml fail (AU or WLS) Result: Success
                        retValue = true;
                    } else {
                        // With SSL, the proxy the information step ended with replaces the
                        // command's proxy.
                        if (tmpDisInfo.Ssl) {
                            this.Proxy = tmpDisInfo.Proxy;
                        }
                        // The DSLML data feeds the installed application info, the Eagle state and
                        // the LEA flag. CreateSubCommand queues this step ahead of the LEA steps,
                        // which need m_LEAExist.
                        setInstAppInfo(tmpDisInfo.DslmlXML);
                        setEagleState(tmpDisInfo.DslmlXML);
                        this.m_LEAExist = setLeaState(tmpDisInfo.DslmlXML);
                    }
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                } else if ( i_subCommand is CheckAuthState ) {
                    CheckAuthState tmpCheckAuth = ( CheckAuthState ) i_subCommand;
                    tmpCheckAuth.Location = this.m_location;
                    
                    retValue = tmpCheckAuth.Execute();
                    // The auth-check result is passed on to setWlsState.
                    setWlsState(tmpCheckAuth.IsValid);
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                } else {
                    // Any step type not listed above is an error; CreateSubCommand only creates
                    // the types handled above.
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "Get SubCommand Error" + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                    throw new SrvcGeneralException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.Execute, "Get SubCommand Error" );
                }

            } catch( SrvcException ) { 
                throw;
            } catch( Exception ex ) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( ex ) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                throw new SrvcGeneralException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.Execute, ex.Message, ex );

            } finally {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }

            return retValue;
        }

        /// <summary>
        /// Create SubCommand.
        /// </summary>
        /// <param name="i_listCommandData">List of commandDatabase</param>
        /// <exception cref="SrvcBadValueException">commandList is null or invalidType</exception>
        /// <exception cref="SrvcGeneralException">CommandExecute failed by General Error</exception>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData) {
            try {
                // Queues the steps in this order: opening sign-in, preference import or erase,
                // configuration import or erase, device information, LEA import or erase, closing
                // sign-in, device information again if not yet queued, and the auth check. pos
                // numbers each step in that order and increases only when a step is created.
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );

                // These proxies are created once and handed to the step constructors. The Eagle
                // and LEA import and erase steps are given fresh proxies again in Execute.
                WebServiceBase tmpProxy = this.getDslmlxmlBase();
                LeaWebService tmpLeaProxy = (LeaWebService)this.getWebServiceProxy(ProxyKind.LEA);
                LeaInfoWebService tmpLeaInfoProxy = (LeaInfoWebService)this.getWebServiceProxy(ProxyKind.LEAINFO);
                EagleWebService tmpEagleProxy = (EagleWebService)this.getWebServiceProxy(ProxyKind.EAGLE);

                int pos = 0;
                bool isDis = false;
                if ((i_listCommandData != null) && (i_listCommandData.Count != 0)) {
                    // Only the first command entry builds steps; further entries only affect
                    // checkExecutableTarget.
                    DistributeDeviceCommandData i_commandData = i_listCommandData[0] as DistributeDeviceCommandData;
                    if(i_commandData == null) {
                        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "commandData is null or invalidType."+ "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                        throw new SrvcBadValueException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.CreateSubCommand, "commandData is null or invalidType." );
                    }
                    // When no backup record exists, no import, erase or sign-in steps are queued.
                    // Only the information and auth-check steps are added, and the run is later
                    // logged as ApplicationNotInstalled.
                    DataAccess.Model.Backup tmpBackup = new DataAccess.BLL.Backup().GetBackup(i_commandData.TargetID);
                    if (tmpBackup != null) {
                        this.m_backupFileExist = true;
                        if (IsWLS) {
                            // The opening sign-in step is built with true and the closing one with
                            // false; both are added only for WLS devices.
                            WLSAuthenticate tmpWLSAuthenticate = new WLSAuthenticate(pos++, DeviceAuth, true, this.getUrlIPAddressString(DeviceIP), IsEagle);
                            this.AddSubCommand(tmpWLSAuthenticate);
                        }

                        this.m_backupFileName = tmpBackup.BackupName;
                        // The logged backup ID is the requested TargetID, the same key the backup
                        // was looked up by.
                        this.m_backupFileID = i_commandData.TargetID;
                        this.m_isAppAll = i_commandData.TargetAll;
                        // IDs that match no application record are dropped; a missing or empty
                        // list leaves the field as an empty list.
                        if ((i_commandData.DistConfAppIDList != null) && (i_commandData.DistConfAppIDList.Count > 0)) {
                            List<string> tmpAppIDList = getExistsAppList(i_commandData.DistConfAppIDList);
                            this.m_distConfAppIDList = tmpAppIDList;
                        }
                        if ((i_commandData.DistPrefAppIDList != null) && (i_commandData.DistPrefAppIDList.Count > 0)) {
                            List<string> tmpAppIDList = getExistsAppList(i_commandData.DistPrefAppIDList);
                            this.m_distPrefAppIDList = tmpAppIDList;
                        }

                        // When checkExecutableTarget has cleared m_executableState, all data steps
                        // are skipped. The sign-in, information and auth-check steps are still
                        // queued.
                        if (m_executableState) {
                            // Per-command temp folder under the tool's temp path, keyed by
                            // UniqueKey, that holds the prepared preference and configuration
                            // files.
                            string uniqueTempPath = Path.Combine(Tool.GetTempFilePath(), i_commandData.UniqueKey);
                            // Preferenceデータの適用
                            if ((i_commandData.DistributeBackupType & BackupType.Preference) == BackupType.Preference
                                && IsEagle && (EagleSupportServices & EagleServiceType.UserPreferences) == EagleServiceType.UserPreferences) {
                                // Preference steps are queued only when preference was requested,
                                // the device is Eagle and it supports UserPreferences.
                                SubCommandBase tmpSubCommand  = null;

                                bool tmpChkEntry = false;
                                string prefPath = Path.Combine(uniqueTempPath, string.Format(PREF_FILENAME_TEMPLATE, i_commandData.TargetID));
                                // An existing file is taken as already prepared and checked.
                                // Otherwise checkPrefEntry writes and checks the data, filtered to
                                // m_distPrefAppIDList unless TargetAll is set, and leaves no file
                                // behind when the check fails.
                                if (!File.Exists(prefPath)) {
                                    byte[] tmpData = tmpBackup.PreferenceData;
                                    if (!m_isAppAll) {
                                        tmpData = getDistributeData(tmpBackup.PreferenceData,BackupType.Preference);
                                    }
                                    tmpChkEntry = checkPrefEntry(prefPath, tmpData);
                                } else {
                                    tmpChkEntry = true;
                                }
                                // Import needs both the Preference bit in the backup and a passing
                                // check. Otherwise ImportAfterDelete erases the device's
                                // preferences, and any other distribute type adds no preference
                                // step.
                                if (((tmpBackup.Type & BackupType.Preference) == BackupType.Preference) && tmpChkEntry) {
                                    tmpSubCommand = new ImportPreference(pos++, i_commandData.DistributeType, prefPath, tmpEagleProxy);
                                } else if( i_commandData.DistributeType == DistributeType.ImportAfterDelete ) {
                                    tmpSubCommand = new ErasePreference( pos++, true, string.Empty, tmpEagleProxy );
                                }
                                if( tmpSubCommand != null ) {
                                    this.AddSubCommand(tmpSubCommand);
                                }
                            }

                            if ((i_commandData.DistributeBackupType & BackupType.Configuration) == BackupType.Configuration) {
                                if (this.IsEagle
                                    && (EagleSupportServices & EagleServiceType.Configuration) == EagleServiceType.Configuration) {
                                    SubCommandBase tmpConfigSubCommand  = null;

                                    bool tmpChkEntry = false;
                                    string configPath = Path.Combine(uniqueTempPath, string.Format(CONFIG_FILENAME_TEMPLATE, i_commandData.TargetID));
                                    // checkConfigEntry only checks the data through a temporary
                                    // XML file. The zip at configPath is written afterwards and
                                    // only on a passing check, so an existing zip marks data
                                    // already checked.
                                    if( !File.Exists( configPath ) ) {
                                        byte[] tmpData = tmpBackup.ConfigurationData;
                                        if (!m_isAppAll) {
                                            tmpData = getDistributeData(tmpBackup.ConfigurationData,BackupType.Configuration);
                                        }
                                        tmpChkEntry = checkConfigEntry(uniqueTempPath, tmpData);
                                        if( tmpChkEntry ) {
                                            Configuration tmpConfig = new Configuration();
                                            tmpConfig.SaveUseTaskFile(tmpData, configPath);
                                        }
                                    } else {
                                        tmpChkEntry = true;
                                    }
                                    // Same choice as for preferences: import when the backup has
                                    // configuration and the check passed, erase under
                                    // ImportAfterDelete, otherwise no step.
                                    if (((tmpBackup.Type & BackupType.Configuration) == BackupType.Configuration) && tmpChkEntry) {
                                        tmpConfigSubCommand = new ImportConfiguration( pos++, i_commandData.DistributeType, configPath, tmpEagleProxy );
                                    } else if( i_commandData.DistributeType == DistributeType.ImportAfterDelete ) {
                                        tmpConfigSubCommand = new EraseConfiguration( pos++, true, string.Empty, tmpEagleProxy );
                                    }
                                    if( tmpConfigSubCommand != null ) {
                                        this.AddSubCommand(tmpConfigSubCommand);
                                    }
                                }

                                // Device information is queued in the configuration branch even
                                // for devices without the Configuration service, ahead of the LEA
                                // step, so m_LEAExist is set before that step runs. isDis stops a
                                // second copy being added below.
                                GetApplicationInfo tmpDisInfoCommand = new GetApplicationInfo( pos++, this.getUrlIPAddressString(DeviceIP), tmpProxy );
                                this.AddSubCommand(tmpDisInfoCommand);
                                isDis = true;

                                SubCommandBase tmpSubCommand = null;
                                // Example: with TargetAll false and m_distConfAppIDList holding
                                // only app A, LEA entries from apps A and B reduce to A's entries.
                                // If none remain, no LEA step is queued, not even an erase under
                                // ImportAfterDelete.
                                if ((tmpBackup.Type & BackupType.LEA) == BackupType.LEA) {
                                    List<LEAInfo> tmpLEAData = tmpBackup.LEAData;
                                    if (!m_isAppAll) {
                                        tmpLEAData = getDistributeData(tmpBackup.LEAData);
                                    }
                                    // The filtered list replaces the backup object's LEA data, and
                                    // that is the list ImportLEA receives.
                                    tmpBackup.LEAData = tmpLEAData;
                                    if (tmpLEAData != null && tmpLEAData.Count > 0) {
                                        tmpSubCommand = new ImportLEA (pos++, i_commandData.TargetID, i_commandData.DistributeType, i_commandData.UniqueKey, tmpBackup.LEAData, i_commandData.LeaCheckVersion, this.IsWLS, DeviceAuth.AuthSms, tmpLeaProxy, tmpLeaInfoProxy);
                                    }
                                } else if( i_commandData.DistributeType == DistributeType.ImportAfterDelete ) {
                                    // The erase step is given an empty application list.
                                    tmpSubCommand = new EraseLEA( pos++, true, new List<Application>(), this.IsWLS, DeviceAuth.AuthSms, tmpLeaProxy, tmpLeaInfoProxy );
                                }
                                if (tmpSubCommand != null) {
                                    this.AddSubCommand(tmpSubCommand);
                                }
                            }
                        }
                        
                        if (IsWLS) {
                            WLSAuthenticate tmpWLSAuthenticate = new WLSAuthenticate(pos++, DeviceAuth, false, this.getUrlIPAddressString(DeviceIP), IsEagle);
                            this.AddSubCommand(tmpWLSAuthenticate);
                        }
                    }
                }

                // Makes sure device information runs even when the configuration branch was
                // skipped.
                if (!isDis) {
                    GetApplicationInfo tmpDisInfoCommand = new GetApplicationInfo( pos++, this.getUrlIPAddressString(DeviceIP), tmpProxy );
                    this.AddSubCommand(tmpDisInfoCommand);
                }

                // The auth check is always the last step queued.
                CheckAuthState tmpCheckAuth = new CheckAuthState(pos++, this.getUrlIPAddressString(DeviceIP), DeviceID, tmpLeaInfoProxy);
                this.AddSubCommand(tmpCheckAuth);

            } catch( SrvcException ) { 
                throw;
            } catch( Exception ex ) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( ex ) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                throw new SrvcGeneralException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.CreateSubCommand, ex.Message, ex );

            } finally {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }
        }
        
        /// <summary>
        /// Check command target.
        /// </summary>
        /// <param name="i_listCommandData">DeviceCommandDataBase</param>
        private void checkExecutableTarget(List<DeviceCommandDataBase> i_listCommandData) {
            // Every entry is checked, so m_targetBackupType ends as the last entry's type, while
            // any one unsupported entry clears m_executableState.
            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            try {
                foreach (DeviceCommandDataBase tmpData in i_listCommandData) {
                    DistributeDeviceCommandData tmpCommandData = tmpData as DistributeDeviceCommandData;
                    if(tmpCommandData == null) {
                        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "commandData is null or invalidType."+ "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
                        throw new SrvcBadValueException( ModuleErrId.DeviceTarget, ApiCode.CommandDistributeSetting.checkExecutableTarget, "commandData is null or invalidType." );
                    }
                    this.m_targetBackupType = tmpCommandData.DistributeBackupType;
                    // Only a request for exactly Preference is blocked here. A type that combines
                    // Preference with Configuration passes, and the missing preference service
                    // then only leaves out the preference steps.
                    if (this.m_targetBackupType == BackupType.Preference && (EagleSupportServices & EagleServiceType.UserPreferences) != EagleServiceType.UserPreferences ) {
                        m_executableState = false;
                    }
                }
            } catch (SrvcException) {
                // Errors are not rethrown: a non-distribute entry, a null list or any other
                // failure only marks the command as not executable.
                m_executableState = false;
            } catch( Exception ex ) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( ex ));
                m_executableState = false;
            } finally {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
            }
        }

        /// <summary>
        /// Distribute Data Check
        /// </summary>
        /// <param name="i_xmlFileData">backup file data</param>
        /// <param name="i_type">backup type</param>
        private byte[] getDistributeData(byte[] i_xmlFileData,BackupType i_type) {
            // Returns the backup data reduced to the application IDs kept for the given type, as
            // produced by EagleRequestCreater.
            byte[] distData = null;
            try {
                EagleRequestCreater eagle_req_create = new EagleRequestCreater();
                // For any type other than Preference or Configuration, this returns null and the
                // data is not filtered.
                if (i_type.Equals(BackupType.Preference)) {
                    distData = eagle_req_create.GetDistributeData(i_xmlFileData, m_distPrefAppIDList, i_type);
                } else if (i_type.Equals(BackupType.Configuration)) {
                    distData = eagle_req_create.GetDistributeData(i_xmlFileData, m_distConfAppIDList, i_type);
                }
            } catch  {
                // The rethrow leaves the exception to the caller; CreateSubCommand then wraps it
                // as SrvcGeneralException.
                throw;
            }
            return distData;
        }

        /// <summary>
        /// Get Distribute LEA Data
        /// </summary>
        /// <param name="i_leaData">LEA data of the backup</param>
        private List<LEAInfo> getDistributeData(List<LEAInfo> i_leaData) {
            // Keeps the LEA entries whose source application is in the configuration ID list,
            // using a case-sensitive match. Null or empty input gives an empty list, never null.
            List<LEAInfo> distLeaData = new List<LEAInfo>();
            try {
                if (i_leaData != null && i_leaData.Count != 0) {
                    foreach (LEAInfo tmpLEAInfo in i_leaData) {
                        if (tmpLEAInfo != null && !string.IsNullOrEmpty(tmpLEAInfo.SourceApplicationId) && m_distConfAppIDList.Contains(tmpLEAInfo.SourceApplicationId)) {
                            distLeaData.Add(tmpLEAInfo);
                        }
                    }
                }
            } catch  {
                throw;
            }
            return distLeaData;
        }

        /// <summary>
        /// Get exists application List 
        /// </summary>
        /// <param name="i_appIDList">argument application id list</param>
        private List<string> getExistsAppList(List<string> i_appIDList) {
            // Keeps each non-empty ID for which the license data returns an application with the
            // same ID, compared ignoring case. The caller's spelling and any duplicates are kept.
            // Example: with only app01 registered, the list app01, APP01, x gives app01, APP01.
            List<string> existsAppIDList = new List<string>();
            try {
                if (i_appIDList != null && i_appIDList.Count > 0) {
                    foreach (string appID in i_appIDList) {
                        if (!string.IsNullOrEmpty(appID)) {
                            Application appInfo = new DataAccess.BLL.ApplicationLicense().GetApplication(appID);
                            if (appInfo != null && string.Compare(appInfo.ApplicationID,appID,true) == 0) {
                                existsAppIDList.Add(appID);
                            }
                        }
                    }
                }
            } catch  {
                throw;
            }
            return existsAppIDList;
        }

        /// <summary>
        /// checkPrefEntry
        /// </summary>
        private bool checkPrefEntry(string i_filePath, byte[] i_data ) {
            // Writes the data as a preference request file in the target folder, renames it to
            // i_filePath and checks that it holds entries. On failure or exception both files are
            // removed, so CreateSubCommand's File.Exists test on i_filePath only finds data that
            // passed.
            bool tmpRet = false;
            string tmpPath = string.Empty;
            try {
                EagleRequestCreater eagle_Req_Create = new EagleRequestCreater();
                tmpPath = eagle_Req_Create.CreatePreference_ImportDataARequest_Pre(i_data, Path.GetDirectoryName(i_filePath));
                if (File.Exists(tmpPath)) {
                	// The rename gives the file the name that CreateSubCommand tests and passes to
                	// ImportPreference.
                	File.Move(tmpPath, i_filePath);
                    tmpRet = new Preference().CheckEntryExistence(i_filePath);
                }
            } catch  {
                throw;
                
            } finally {
                if (!tmpRet) {
                    if (File.Exists(i_filePath)) {
                        File.Delete(i_filePath);
                    }
                    if (File.Exists(tmpPath)) {
                        File.Delete(tmpPath);
                    }
                }
            }
            return tmpRet;
        }

        /// <summary>
        /// checkConfigEntry
        /// </summary>
        private bool checkConfigEntry(string i_dirPath, byte[] i_data) {
            // Unzips the data to an XML file in i_dirPath only to check for entries. The XML file
            // is deleted whether or not the check passes, and the caller writes the zip itself.
            bool tmpRet = false;
            string tmpPath = string.Empty;
            try {

                Configuration config = new Configuration();
                tmpPath = config.ConvertZipByteArrToXmlFile(i_data, i_dirPath);
                if (File.Exists(tmpPath)) {
                    tmpRet = config.CheckEntryExistence(tmpPath);
                }
            } catch  {
                throw;
                
            } finally {
                if (File.Exists(tmpPath)) {
                    File.Delete(tmpPath);
                }
            }
            return tmpRet;
        }
        #endregion
    }
}
