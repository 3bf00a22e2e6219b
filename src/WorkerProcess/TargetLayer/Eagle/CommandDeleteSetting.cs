using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.LEA.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using TaskLog = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle
{
    /// <summary>
    /// Command Class of Delete Setting
    /// </summary>
    class CommandDeleteSetting : CommandBase
    {

        #region Private Member

        /// <summary>Location URL</summary>
        private string m_location = string.Empty;

        /// <summary>Location URL of LEAService.</summary>
        private string m_leaServiceLocation = string.Empty;

        /// <summary>Security token</summary>
        private SecurityToken m_token;

        /// <summary>Last Update Token</summary>
        private DateTime m_lastUpdateToken;

        /// <summary>Result(result of authentication)</summary>
        private ApplicationResultType m_authResult = ApplicationResultType.NoExecuted;

        /// <summary>Backup Type(backup target)</summary>
        private BackupType m_targetBackupType;

        /// <summary>List of target application</summary>
        private List<Application> m_targetAppList = new List<Application>();

        /// <summary>LEA</summary>
        private bool m_LEAExist;

        /// <summary>AppALL Flag</summary>
        private bool m_isAppAll;

        /// <summary>Result(results of middling process)</summary>
        private ApplicationResultType m_tempCommandResult = ApplicationResultType.NoExecuted;

        #endregion


        /// <summary>
        /// Initialize a new instance of the CommandDeleteSetting class
        /// </summary>
        /// <param name="i_deviceTarget">Device Target Data</param>
        /// <param name="i_callback">Async callback</param>
        /// <param name="i_reserve">Asynchronous state</param>
        public CommandDeleteSetting(
            DeviceTargetData i_deviceTarget,
            AsyncCallback i_callback,
            object i_reserve
            )
            : this(i_deviceTarget, CommandBase.ProxyKind.EAGLE, i_callback, i_reserve)
        {
        }

        /// <summary>
        /// Initialize a new instance of the CommandDeleteSetting class
        /// </summary>
        /// <param name="i_deviceTarget">Device Target Data</param>
        /// <param name="i_proxyKind">Proxy Type</param>
        /// <param name="i_callback">Async callback</param>
        /// <param name="i_reserve">Asynchronous state</param>

        public CommandDeleteSetting(
            DeviceTargetData i_deviceTarget,
            ProxyKind i_proxyKind,
            AsyncCallback i_callback,
            object i_reserve
            )
            : base(i_deviceTarget, i_proxyKind, false, i_callback, i_reserve)
        {
            // Validation and sub command creation run here, so a bad command list fails when the
            // command is built rather than when it runs.
            try
            {
                SrvcTrace.TraceStart(typeof(CommandDeleteSetting), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                #region checkCommand

                //checkParameter
                if (i_deviceTarget.DeviceAuth == null)        //Device Auth
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "DeviceAuth is null.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // Without DeviceAuth, neither WLSAuthenticate nor EraseLEA can be built, so
                    // this is checked before anything else.
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.Constract, "DeviceAuth is null.");
                }

                //check executable target
                checkExecutableTarget(i_deviceTarget.CommandList);

                #endregion //checkCommand

                //Create sub command
                CreateSubCommand(i_deviceTarget.CommandList);


                return;
            }
            catch (SrvcException)
            {
                // Errors already in the Srvc family pass through unchanged; anything else is
                // wrapped below with the constructor's API code.
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString(exp) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());//Normal error of complement system
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.Constract, exp.Message, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }
        }

        /// <summary>
        /// Collect the result of sub command
        /// </summary>
        protected override void CollectSubCommandResult()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                // NoExecuted means no verdict yet; each step below only fills tmpResult while it
                // still holds NoExecuted, so the first verdict found wins.
                ApplicationResultType tmpResult = ApplicationResultType.NoExecuted;
                // An authentication result, set only when WLSAuthenticate asked for sign-in,
                // overrides every erase result.
                if (m_authResult != ApplicationResultType.NoExecuted)
                {
                    tmpResult = m_authResult;           //Set Authentication result
                }

                // All-application mode writes a single task log row with no application;
                // per-application mode writes one row per entry in m_targetAppList.
                if (m_isAppAll)             //All Application and Settings
                {

                    // breakFlag records that at least one erase command produced a countable
                    // result; without one, a NoExecuted outcome becomes Others further down.
                    bool breakFlag = false;                     //Exclude the processing result of the "no processing" result and the result which LEA temper that
                    TaskLogSettingData executeTarget = new TaskLogSettingData();
                    executeTarget.Type = TaskType.DeleteSetting;
                    // The erase results are only read when sign-in gave no verdict.
                    if (tmpResult == ApplicationResultType.NoExecuted)                //Is there a result of authentication
                    {
                        //Processing
                        foreach (SubCommandBase tmpSubCommand in SubCommandList)
                        {

                            if (tmpSubCommand == null)                      //Is null if I took out the sub command
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "tmpSubCommand is null.");
                                throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.CollectSubCommandResult, "tmpSubCommand is null.");
                            }

                            // Erase commands that were not created for this run or report NoTarget
                            // are skipped, so they do not turn a uniform result into Others.
                            if (tmpSubCommand is ErasePreference || tmpSubCommand is EraseConfiguration)//preferences
                            {
                                //if the command isn't created when all of APP of preferences are the target, the command isn't collected.
                                if (tmpSubCommand.ExecTarget == null || tmpSubCommand.ExecTarget.Result == ApplicationResultType.NoTarget)
                                {
                                    continue;
                                }
                                breakFlag = true;
                                if (tmpResult == ApplicationResultType.NoExecuted)//save the result to the first time that carry out normally
                                {
                                    tmpResult = tmpSubCommand.ExecTarget.Result;
                                }
                                else if (tmpResult == tmpSubCommand.ExecTarget.Result)
                                {
                                    continue;
                                }
                                else//making the result INCORRECT, if all didn't become the same result.
                                {
                                    tmpResult = ApplicationResultType.Others;
                                    break;
                                }
                            }
                            else if (tmpSubCommand is EraseLEA)//LEA
                            {
                                //Of LEA, the command is not created when all of applications are the target, LEA isn't installed, and LEA is the target, LEA is not installed, the command is not collected.
                                if (tmpSubCommand.ExecTarget == null || tmpSubCommand.ExecTarget.Result == ApplicationResultType.NoTarget ||
                                    (m_LEAExist == false && tmpSubCommand.ExecTarget.Result == ApplicationResultType.ApplicationNotInstalled))
                                {
                                    continue;
                                }
                                breakFlag = true;
                                if (tmpResult == ApplicationResultType.NoExecuted)//save the result to the first time that carry out normally
                                {
                                    tmpResult = tmpSubCommand.ExecTarget.Result;
                                }
                                else if (tmpResult == tmpSubCommand.ExecTarget.Result)
                                {
                                    continue;
                                }
                                else//making the result INCORRECT, if all didn't become the same result.
                                {
                                    tmpResult = ApplicationResultType.Others;
                                    break;
                                }
                            }
                            else// others than the above.
                            {
                                // A cancelled non-erase step sets Terminate, but a later erase result
                                // can still change it while the loop runs.
                                if (tmpSubCommand.ExecTarget != null && tmpSubCommand.ExecTarget.Result == ApplicationResultType.Terminate)
                                {
                                    tmpResult = ApplicationResultType.Terminate;//Terminate
                                }
                            }




                        }

                        //Due to the lack of condition, to process the end of the error
                        if (tmpResult == ApplicationResultType.NoExecuted)
                        {
                            // When no erase ran, an earlier verdict from construction, such as
                            // NoTarget or OptionNone, becomes the result.
                            if (m_tempCommandResult != ApplicationResultType.NoExecuted)     //if the process is already finished and the result is saved on the temper than it, follows the result of the temper
                            {
                                tmpResult = m_tempCommandResult;
                            }
                            else if (m_targetBackupType == BackupType.Configuration && !EagleSupportServices.HasFlag(EagleServiceType.Configuration) && !m_LEAExist)   // In the case of all becoming the processing target, LEA can be when the used environment cannot have LEA, such LEA none does not occur.
                            {
                                tmpResult = ApplicationResultType.Success;//check in the complement system from here which passes the OK processing
                            }
                        }

                        //Error if you want to judge the whole thing, don't result you want to treat it execTarget because it didn't run the process
                        if (tmpResult == ApplicationResultType.NoExecuted && !breakFlag)
                        {
                            tmpResult = ApplicationResultType.Others;
                        }
                    }
                    //Complement error when result isn't set
                    if (tmpResult == ApplicationResultType.NoExecuted)
                    {
                        tmpResult = ApplicationResultType.Others;
                    }
                    //Set the result
                    executeTarget.Result = tmpResult;
                    ExecTargetList.Add(executeTarget);
                }
                else  //Specify the setting for each app
                {
                    // Holds one merged result per ApplicationID; a key with differing results from
                    // several erase commands becomes Others.
                    Dictionary<string, ApplicationResultType> tmpSettingResult = new Dictionary<string, ApplicationResultType>();
                    //Processing
                    foreach (SubCommandBase tmpSubCommand in SubCommandList)
                    {

                        if (tmpSubCommand == null)                      //Is null if I took out the sub command
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "tmpSubCommand is null.");
                            throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.CollectSubCommandResult, "tmpSubCommand is null.");
                        }

                        if (tmpSubCommand is ErasePreference || tmpSubCommand is EraseConfiguration)    //preferences
                        {
                            TaskLogSettingData tmpTargetLog = tmpSubCommand.ExecTarget as TaskLogSettingData;
                            if (tmpTargetLog != null && tmpTargetLog.Result != ApplicationResultType.NoTarget)
                            {
                                // A sign-in or cancel verdict found so far replaces the command's
                                // own result for this application.
                                if (tmpResult != ApplicationResultType.NoExecuted)
                                {
                                    tmpTargetLog.Result = tmpResult;
                                } //Set result

                                if (!tmpSettingResult.ContainsKey(tmpTargetLog.ApplicationID))
                                {
                                    tmpSettingResult[tmpTargetLog.ApplicationID] = tmpTargetLog.Result;
                                }
                                else if (tmpSettingResult[tmpTargetLog.ApplicationID] == ApplicationResultType.NoExecuted)
                                {
                                    tmpSettingResult[tmpTargetLog.ApplicationID] = tmpTargetLog.Result;
                                }
                                else if (tmpSettingResult[tmpTargetLog.ApplicationID] != tmpTargetLog.Result)
                                {
                                    tmpSettingResult[tmpTargetLog.ApplicationID] = ApplicationResultType.Others;
                                }
                            }
                        }
                        else if (tmpSubCommand is EraseLEA)                //Processing of LEA
                        {
                            EraseLEA tmpLeaErase = (EraseLEA)tmpSubCommand;
                            //NONE, LEA It is a target only, there is not an application which is the target by it are not collected.
                            if (tmpLeaErase.ExecuteTargetList.Count != 0 && (m_LEAExist || tmpLeaErase.ExecTarget.Result != ApplicationResultType.ApplicationNotInstalled))
                            {
                                // ApplicationNotInstalled overrides tmpResult here, and from this point it is also
                                // applied to every later LEA row.
                                if (tmpLeaErase.ExecTarget.Result == ApplicationResultType.ApplicationNotInstalled)
                                {
                                    tmpResult = ApplicationResultType.ApplicationNotInstalled;
                                } //ApplicationNotInstalled are not inherited.

                                if (tmpResult != ApplicationResultType.NoExecuted)
                                {
                                    foreach (TaskLogTarget tmpExecTarget in tmpLeaErase.ExecuteTargetList)
                                    {
                                        tmpExecTarget.Result = tmpResult;
                                    }
                                } //Set result

                                // Each LEA row is merged into the same dictionary as the
                                // preference rows, so a LEA result that differs from a preference
                                // result for one application becomes Others.
                                foreach (TaskLogSettingData tmpTargetLog in tmpLeaErase.ExecuteTargetList)
                                {
                                    if (!tmpSettingResult.ContainsKey(tmpTargetLog.ApplicationID))
                                    {
                                        tmpSettingResult[tmpTargetLog.ApplicationID] = tmpTargetLog.Result;
                                    }
                                    else if (tmpSettingResult[tmpTargetLog.ApplicationID] == ApplicationResultType.NoExecuted)
                                    {
                                        tmpSettingResult[tmpTargetLog.ApplicationID] = tmpTargetLog.Result;
                                    }
                                    else if (tmpSettingResult[tmpTargetLog.ApplicationID] != tmpTargetLog.Result)
                                    {
                                        tmpSettingResult[tmpTargetLog.ApplicationID] = ApplicationResultType.Others;
                                    }
                                }
                            }
                        }
                        else// others than the above.
                        {
                            if (tmpSubCommand.ExecTarget != null && tmpSubCommand.ExecTarget.Result == ApplicationResultType.Terminate)
                            {
                                tmpResult = ApplicationResultType.Terminate;//Terminate
                            }
                        }
                    }

                    //Due to the lack of condition, to process the end of the error
                    if (tmpResult == ApplicationResultType.NoExecuted)
                    {
                        if (m_tempCommandResult != ApplicationResultType.NoExecuted)     //if the process is already finished and the result is saved on the temper than it, follows the result of the temper
                        {
                            tmpResult = m_tempCommandResult;
                        }
                        else if (m_targetBackupType == BackupType.Configuration && !EagleSupportServices.HasFlag(EagleServiceType.Configuration) && !m_LEAExist)    //In the case of all becoming the processing target, LEA can be when the used environment cannot have LEA, such LEA none does not occur.
                        {
                            tmpResult = ApplicationResultType.Success;//check in the complement system from here which passes the OK processing
                        }
                    }

                    //with the average of the tmpSettingResult, we will package the processing result of application for an omnibus the result of setting for each app.
                    ApplicationResultType finalResult = ApplicationResultType.Others;
                    if (tmpResult != ApplicationResultType.NoExecuted)
                    {
                        finalResult = tmpResult;
                    }

                    foreach (Application tmpApp in m_targetAppList)
                    {
                        TaskLogSettingData tasklog = new TaskLogSettingData();
                        tasklog.ApplicationID = tmpApp.ApplicationID;
                        tasklog.ApplicationName = tmpApp.AppName;
                        tasklog.AppUniqueID = tmpApp.AppUniqueID;
                        tasklog.ApplicationType = tmpApp.AppType;
                        tasklog.Type = TaskType.DeleteSetting;
                        if (tmpSettingResult.ContainsKey(tmpApp.ApplicationID))
                        {
                            ApplicationResultType tmpAppResult = tmpSettingResult[tmpApp.ApplicationID];
                            // A merged NoExecuted is shown as Others only for Unknown and
                            // OptionProduct applications; other types keep NoExecuted in the log.
                            if (tmpAppResult == ApplicationResultType.NoExecuted)
                            {
                                if (tasklog.ApplicationType == MEAPApplicationCategoryType.Unknown || tasklog.ApplicationType == MEAPApplicationCategoryType.OptionProduct)
                                {
                                    tmpAppResult = ApplicationResultType.Others;
                                }
                            }
                            tasklog.Result = tmpAppResult;
                        }
                        else
                        {
                            tasklog.Result = finalResult;
                        }

                        //Setting the Result
                        ExecTargetList.Add(tasklog);
                    }
                }

                return;
            }

            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString(exp));//Normal error of complement system
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.CollectSubCommandResult, exp.Message, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());

            }
        }

        /// <summary>
        /// Update security token to keep authentication
        /// </summary>
        public override void UpdateSecurityToken()
        {
            try
            {
                // Token refresh errors are swallowed so a failed refresh does not stop the run;
                // m_lastUpdateToken then keeps its old value.
                m_lastUpdateToken = ExecuteUpdateSecurityToken(m_token, m_location, m_lastUpdateToken);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Whether lapse of expiration date of security token
        /// </summary>
        /// <param name="i_interval">Limit of updating interval(second)</param>
        /// <returns>True:not lapsed,False:lapseed</returns>
        public override bool CheckUpdateSecurityToken(int i_interval)
        {
            // The check uses the time of the last sign-in or refresh; WLSAuthenticate also resets
            // that time in Execute.
            return CheckTokenUpdate(i_interval, m_lastUpdateToken);
        }

        /// <summary>
        /// Change device state to "Executing"
        /// </summary>
        public override void ChangeStateExecute()
        {
            //Recording result of execute
            TaskLog log = new TaskLog();
            // The shared device log row is set to Executing and written at once, before any sub
            // command runs.
            TaskLogDevice.Result = DeviceResultType.Executing;
            log.SetResult(TaskLogId, TaskLogDevice, TaskType.DeleteSetting);
        }

        /// <summary>
        /// Execute sub command
        /// </summary>
        /// <param name="i_subCommand">Sub command</param>
        /// <returns>Processing success or failure</returns>
        protected override bool Execute(SubCommandBase i_subCommand)
        {
            bool result = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                if (i_subCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "SubCommand Data is null[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.Execute, "SubCommand Data is null");
                }

                if (i_subCommand is EraseConfiguration)
                {
                    EraseConfiguration tmpCommand = (EraseConfiguration)i_subCommand;
                    // Each erase gets the current token and sign-in verdict, so WLSAuthenticate
                    // must run first to fill them in.
                    tmpCommand.Token = m_token;
                    tmpCommand.AuthResult = m_authResult;
                    // A new EAGLE proxy is made at the signed-in location for each call and
                    // disposed when the call ends.
                    using (EagleWebService proxy = (EagleWebService)getWebServiceProxy(ProxyKind.EAGLE, m_location))
                    {
                        tmpCommand.Proxy = proxy;
                        result = tmpCommand.Execute();
                    }
                }
                else if (i_subCommand is ErasePreference)
                {
                    ErasePreference tmpCommand = (ErasePreference)i_subCommand;
                    tmpCommand.Token = m_token;
                    tmpCommand.AuthResult = m_authResult;
                    using (EagleWebService proxy = (EagleWebService)getWebServiceProxy(ProxyKind.EAGLE, m_location))
                    {
                        tmpCommand.Proxy = proxy;
                        result = tmpCommand.Execute();
                    }
                }
                else if (i_subCommand is EraseLEA)
                {
                    // Without LEA on the device, the erase is marked ended and reported as success
                    // without any call.
                    if (m_LEAExist)
                    {
                        EraseLEA tmpCommand = (EraseLEA)i_subCommand;
                        tmpCommand.Token = m_token;
                        tmpCommand.AuthResult = m_authResult;
                        using (LeaWebService proxy = (LeaWebService)getWebServiceProxy(ProxyKind.LEA, m_leaServiceLocation))
                        {
                            tmpCommand.LeaProxy = proxy;
                            result = tmpCommand.Execute();
                            // The LEA service location and SSL state found by this call are kept
                            // for later LEA calls.
                            m_leaServiceLocation = tmpCommand.ServiceLocation_Lea;
                            this.LeaSsl = tmpCommand.Ssl;
                        }
                    }
                    else
                    {
                        result = true;
                        i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                    }

                }
                else if (i_subCommand is WLSAuthenticate)
                {
                    WLSAuthenticate tmpCommand = (WLSAuthenticate)i_subCommand;
                    tmpCommand.Token = m_token;
                    tmpCommand.Location = m_location;
                    result = tmpCommand.Execute();
                    // The location may change during sign-in; the new location and token are used
                    // by every later command, and SSL is derived from it.
                    tmpCommand.GetSecurityInfo(ref m_location, out m_token);

                    this.Ssl = checkSslConnect(m_location);

                    // The sign-in verdict is only taken when sign-in was actually required, so
                    // m_authResult stays NoExecuted otherwise.
                    if (tmpCommand.AuthReq)
                    {
                        m_authResult = tmpCommand.AuthResult;
                    }
                    m_lastUpdateToken = DateTime.Now;
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else if (i_subCommand is GetApplicationInfo)
                {
                    GetApplicationInfo tmpCommand = (GetApplicationInfo)i_subCommand;
                    result = tmpCommand.Execute();
                    // Installed apps, Eagle state and LEA presence are only updated on a good
                    // read.
                    if (result)
                    {
                        if (tmpCommand.Ssl)
                        {
                            this.Proxy = tmpCommand.Proxy;
                        }
                        setInstAppInfo(tmpCommand.DslmlXML);
                        setEagleState(tmpCommand.DslmlXML);
                        m_LEAExist = setLeaState(tmpCommand.DslmlXML);
                    }
                    else
                    {
                        // A failed read is still reported as success so the run goes on, with
                        // m_LEAExist left unchanged.
                        result = true;
                    }
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else if (i_subCommand is CheckAuthState)
                {
                    CheckAuthState tmpCommand = (CheckAuthState)i_subCommand;
                    tmpCommand.Location = m_location;
                    result = tmpCommand.Execute();
                    // The final check passes its validity to setWlsState even when Execute
                    // returned false.
                    setWlsState(tmpCommand.IsValid);
                    i_subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "Get SubCommand Error[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // Any sub command type not handled above is an error, so a new type has to be
                    // added here as well.
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.Execute, "Get SubCommand Error");
                }
            }
            catch (SrvcException)//Error complement system
            {
                throw;
            }
            catch (Exception exp)
            {   //It catches with Exception without being possible to definition and dealing with it to dealing with excepting above error in all 
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString(exp) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());//Normal error of complement system
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.Execute, exp.Message, exp);//Normalize and send it
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }

            return result;


        }


        #region Create Sub Command

        /// <summary>
        /// Create sub command
        /// </summary>
        /// <param name="i_listCommandData">List of command data</param>
        private void CreateSubCommand(List<DeviceCommandDataBase> i_listCommandData)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // The four service bases are built once here and shared by every sub command
                // created below; the EAGLE and LEA proxies used at run time are fetched again per
                // call in Execute.
                WebServiceBase dslmlxmlBase = getDslmlxmlBase();

                LeaWebService leaBase = (LeaWebService)getWebServiceProxy(ProxyKind.LEA);
                LeaInfoWebService leaInfo = (LeaInfoWebService)getWebServiceProxy(ProxyKind.LEAINFO);
                EagleWebService eagle = (EagleWebService)getWebServiceProxy(ProxyKind.EAGLE);

                // Sub command ids rise by one in creation order, so the sequence below is also the
                // order the base class is expected to run them in.
                int id = 0;
                bool getInfoFlg = false;

                //WLS is availability
                if (IsWLS)
                {
                    //WLSAuthenticate(Come to the front as ID=1 are not used)
                    WLSAuthenticate wlsAuth = new WLSAuthenticate(id++, DeviceAuth, true, getUrlIPAddressString(DeviceIP), IsEagle);
                    AddSubCommand(wlsAuth);
                }

                //Take a for of the command data
                foreach (DeviceCommandDataBase tmpData in i_listCommandData)
                {
                    //Contorat
                    if (tmpData is DeleteDeviceCommandData == false)
                    {
                        //Error if you can't do from the data
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "commandData is null or invalidType.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.CreateSubCommand, "commandData is null or invalidType.");
                    }

                    DeleteDeviceCommandData commandData = (DeleteDeviceCommandData)tmpData;
                    // With several command data entries, the last one wins for m_isAppAll, so the
                    // collection step sees only the final entry's choice.
                    m_isAppAll = commandData.AllApp;

                    //applicatioList If you set having done All, or don't go in to application the original condition
                    List<string> appUniqueIDList = null;

                    List<Application> appList = null;

                    // For chosen applications the ids are looked up in the licence store; an empty
                    // or missing result marks the whole command NoTarget and creates no erase
                    // commands for this entry.
                    if (m_isAppAll == false)
                    {
                        //Take out application list app list the object as it is is cool with the front application instance application list for this time
                        ApplicationLicense appLic = new ApplicationLicense();
                        ApplicationFilter filter = new ApplicationFilter();
                        filter.AppUniqIDs = commandData.AppList;
                        appList = appLic.EnumApplication(filter);
                        if (appList == null || appList.Count == 0)
                        {
                            m_tempCommandResult = ApplicationResultType.NoTarget;
                            continue;
                        }
                        else
                        {
                            // Only the last non-empty lookup is kept, and it is the list
                            // CollectSubCommandResult writes one task log row for.
                            m_targetAppList = appList;
                            appUniqueIDList = new List<string>();
                            foreach (Application tmpApplication in appList)
                            {
                                // The list is filled with ApplicationID, not AppUniqueID, and
                                // those ids are what each erase command is given.
                                appUniqueIDList.Add(tmpApplication.ApplicationID);
                            }
                        }
                    }//if(m_isAppAll){ false }

                    //In a middling process,application doesn't carry out creation of the command when there is no installation object.
                    if (m_tempCommandResult != ApplicationResultType.NoExecuted)
                    {
                        continue;
                    }


                    //Create an order of preferences(Erase Setting of Eagle)
                    //Only when Eagle suffices on the environment
                    if (commandData.TargetType.HasFlag(BackupType.Preference) && IsEagle && EagleSupportServices.HasFlag(EagleServiceType.UserPreferences))
                    {
                        //All application is the target, I go around in a loop by a specific application
                        if (commandData.AllApp)
                        {
                            // With all applications targeted, one command with an empty id covers
                            // every application instead of one command per id.
                            ErasePreference tmpMethod = new ErasePreference(id++, commandData.AllApp, String.Empty, eagle);
                            AddSubCommand(tmpMethod);
                        }
                        else
                        {
                            foreach (string tmpUniqueID in appUniqueIDList)
                            {
                                ErasePreference tmpMethod = new ErasePreference(id++, commandData.AllApp, tmpUniqueID, eagle);
                                AddSubCommand(tmpMethod);
                            }
                        }
                    }//if:IsEagle

                    //It goes around in a loop delete setting and license when you set or specified both.
                    if (commandData.TargetType.HasFlag(BackupType.Configuration))
                    {
                        //Create an order which takes out eagle(Place CUF of device and API)
                        //Only when Eagle suffices on the environment
                        if (IsEagle && EagleSupportServices.HasFlag(EagleServiceType.Configuration))
                        {
                            //All application is the target, I go around in a loop by a specific application
                            if (commandData.AllApp)
                            {
                                EraseConfiguration tmpMethod = new EraseConfiguration(id++, commandData.AllApp, String.Empty, eagle);
                                AddSubCommand(tmpMethod);
                            }
                            else
                            {
                                foreach (string tmpUniqueID in appUniqueIDList)
                                {
                                    EraseConfiguration tmpMethod = new EraseConfiguration(id++, commandData.AllApp, tmpUniqueID, eagle);
                                    AddSubCommand(tmpMethod);
                                }
                            }
                        }//if:IsEagle

                        //Create GetApplicationInfo
                        {
                            // Application info is read before the LEA erase, since its Execute
                            // sets m_LEAExist, which decides whether EraseLEA contacts the device
                            // at all.
                            GetApplicationInfo tmpMethod = new GetApplicationInfo(id++, getUrlIPAddressString(DeviceIP), dslmlxmlBase);
                            AddSubCommand(tmpMethod);
                            getInfoFlg = true;
                        }

                        //Create a target LEA threshold arbitrary applicatino erase order
                        {
                            // appList is null when all applications are targeted; EraseLEA then
                            // gets the AllApp flag to cover every application.
                            EraseLEA tmpMethod = new EraseLEA(id++, commandData.AllApp, appList, IsWLS, DeviceAuth.AuthSms, leaBase, leaInfo);
                            AddSubCommand(tmpMethod);
                        }

                    }

                }//foreach

                //WLSAuthenticate
                if (IsWLS)
                {
                    WLSAuthenticate wls = new WLSAuthenticate(id++, DeviceAuth, false, getUrlIPAddressString(DeviceIP), IsEagle);
                    AddSubCommand(wls);
                }

                //GetApplicationInfo Create a thing if it doesn't exist
                if (!getInfoFlg)
                {
                    GetApplicationInfo tmpMethod = new GetApplicationInfo(id++, getUrlIPAddressString(DeviceIP), dslmlxmlBase);
                    AddSubCommand(tmpMethod);
                }

                //I'll end here because it is last check,CheckAuth
                CheckAuthState check = new CheckAuthState(id++, getUrlIPAddressString(DeviceIP), DeviceID, leaInfo);
                AddSubCommand(check);

                return;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString(exp) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());//Normal error of complement system
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.CreateSubCommand, exp.Message, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }

        }

        //Check a target validity
        private void checkExecutableTarget(List<DeviceCommandDataBase> i_listCommandData)
        {
            // Trace is written outside the try, so the entry line is logged even if the checks
            // below fail.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            try
            {
                foreach (DeviceCommandDataBase tmpData in i_listCommandData)
                {
                    //Contorat
                    if (tmpData is DeleteDeviceCommandData == false)
                    {
                        //Error if you can't do from the data
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "commandData is null or invalidType.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandDeleteSetting.checkExecutableTarget, "commandData is null or invalidType.");
                    }

                    DeleteDeviceCommandData commandData = (DeleteDeviceCommandData)tmpData;
                    // With several entries, the last TargetType is the one kept for the
                    // Success rule in CollectSubCommandResult.
                    m_targetBackupType = commandData.TargetType;
                    //Get a setting in the case of specified and DVA is in the case of no-others and no-substitution file end
                    if (m_targetBackupType == BackupType.Preference && !EagleSupportServices.HasFlag(EagleServiceType.UserPreferences))
                    {
                        m_tempCommandResult = ApplicationResultType.OptionNone;
                    }
                }
                return;
            }
            catch (SrvcException)
            {
                // Failures here are not thrown; they are turned into an Others verdict, which makes
                // CreateSubCommand skip all erase commands.
                m_tempCommandResult = ApplicationResultType.Others;
                return;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, SrvcTrace.ErrorString(exp));//Normal error of complement system
                m_tempCommandResult = ApplicationResultType.Others;
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            }
        }
        #endregion
    }
}
