/*
 * Sends LEA export data to a web service as an import request, then polls that request until it
 * ends, recording the outcome in ExecTarget.Result and Status. The constructor serializes the
 * given LEAInfo list into a per-target temp file, or reuses an existing one, and remembers its
 * path. The first Execute call reads the file back, picks an execute type from the distribution
 * type and version-check flag, and calls ImportDataA. A non-empty request ID sets m_polling and
 * Suspend, so later Execute calls poll GetState instead of sending. On success, GetResult is
 * folded into one result. Faults are mapped to result codes, the proxy is closed and Status
 * becomes Finished.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using SrvcTrace = Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace;
using SrvcException = Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException;
using SrvcGeneralException = Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException;
using CommonDefinition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using DataModel = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Proxy = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using Temp = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool;
using System.ServiceModel;
using System.Web.Services.Protocols;
using System.IO;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.LEA.SubCommand
{
  /// <summary>
  /// Work is spread over repeated Execute calls, and the state between calls is kept in m_polling
  /// and m_requestID. Status is set to Suspend or Wait where the code leaves work pending, and to
  /// Finished once a final result is stored in ExecTarget.Result.
  /// </summary>
  internal class ImportLEA : LEASubCommandBase
  {
    /// <summary>
    /// These strings are the first argument of ImportDataA. executeRequest picks CLEAN_IMPORT for
    /// ImportAfterDelete and OVERWRITE for OverWrite, or the FORCE_ variant of either when the
    /// version check is off.
    /// </summary>
    private static readonly string LEA_IMPORT_EXECUTETYPE_CLEANIMPORT       = "CLEAN_IMPORT";
    private static readonly string LEA_IMPORT_EXECUTETYPE_CLEANIMPORT_FORCE = "FORCE_CLEAN_IMPORT";
    private static readonly string LEA_IMPORT_EXECUTETYPE_OVERWRITE         = "OVERWRITE";
    private static readonly string LEA_IMPORT_EXECUTETYPE_OVERWRITE_FORCE   = "FORCE_OVERWRITE";

    /// <summary>
    /// This flag stays false until ImportDataA returns a non-empty request ID. When it is true,
    /// Execute goes to executePolling instead of sending again.
    /// </summary>
    private bool                    m_polling     = false;
    /// <summary>
    /// Holds the ID returned by ImportDataA. It is passed to GetState, GetResult and
    /// ExecuteTermination for the rest of this command's life.
    /// </summary>
    private string                  m_requestID   = null;
    private CommonDefinition.DistributeType m_distType;
    /// <summary>
    /// When this is false, the FORCE_ execute types are chosen.
    /// </summary>
    private bool                    m_checkVersion;
    /// <summary>
    /// The target ID is formatted in, and the constructor joins the result under the temp path and
    /// the unique key. For example, unique key K and target 42 give &lt;temp&gt;\K\42_lea.dbg.
    /// </summary>
    private string                  FileNameTemplate = "{0}_lea.dbg";
    /// <summary>
    /// Only initResult sets this, and only when LEA data is present. With no data it stays empty,
    /// but the result is then NoEntryData, so executeRequest never checks the file.
    /// </summary>
    private string                  m_RequestPath = string.Empty;

    /// <summary>
    /// The order, SMS auth info and both proxies go to the base class. The distribution type,
    /// version flag and WLS flag are kept for the send step. The unique key and target ID only
    /// serve to build the temp file path.
    /// </summary>
    public ImportLEA( int                                    i_order ,
                      long                                   i_targetID ,
                      CommonDefinition.DistributeType        i_distType ,
                      string                                 i_uniqueKey,
                      List< DataModel.LEAInfo >              i_leaData ,
                      bool                                   i_checkVersion,
                      bool                                   i_isWls,
                      DataModel.SmsAuthInfo                  i_smsAuth ,
                      Proxy.LeaWebService                    i_proxy,
                      Proxy.LeaInfoWebService                i_infoProxy ) : base( i_order ,
                                                                                   i_smsAuth,
                                                                                   i_proxy,
                                                                                   i_infoProxy)
    {
      try
      {
        SrvcTrace.TraceStart( typeof( ImportLEA ), CommonDefinition.InfoXMLFilePath.GetInfoXmlFilePath( CommonDefinition.InfoXMLFilePath.InfoXmlFileType.Wp ) );
        
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceInString() + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );

        // This state decides the first Execute call: m_polling false means the import is sent, and
        // IsWLS chooses token or SMS credentials.
        m_polling      = false;
        m_distType     = i_distType;
        m_checkVersion = i_checkVersion;
        IsWLS          = i_isWls;

        // LEA temporary file path
        string made_import_file = Path.Combine( Path.Combine( Temp.GetTempFilePath() , i_uniqueKey ) , string.Format( FileNameTemplate , i_targetID.ToString() ) ) ;

        // initResult builds the temp file when it is absent, and it sets Result to NoEntryData
        // when there is no data, so executeRequest can skip the send.
        ExecTarget               = initResult( i_leaData , made_import_file  );

      }
      catch( SrvcException )
      {
        // A SrvcException from initResult passes through unchanged. Only other exceptions are
        // wrapped below with the constructor's API code.
        throw;
      }
      catch( Exception i_e )
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR , SrvcTrace.ErrorString( i_e ) + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
        // The original exception is kept as the inner exception and its message is copied into the
        // wrapper.
        throw new SrvcGeneralException( CommonDefinition.ModuleErrId.DeviceTarget , ApiCode.ImportLEA.Constract , i_e.Message , i_e );
      }
      finally
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceOutString() + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
      }

    }

    /// <summary>
    /// The send and polling paths and both fault handlers return true. Only the general catch lets
    /// stepError decide the return value. Each fault handler also closes and clears the proxy and
    /// sets Finished, so a fault always ends the command.
    /// </summary>
    public bool Execute( )
    {
      SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
      bool retval = false;
      try
      {
        // Under WLS the token is applied to the proxy endpoint before every call, in both the
        // sending and the polling phase.
        if (IsWLS)
          SetSecurityToken(Token, LeaProxy.Endpoint);

				if (!m_polling)
        {
          if( IsWLS )
          {
            retval = executeRequest_WLS();
          }
          else
          {
            retval = executeRequest_Sms();
          }

					// After the send step returns normally, the proxy is closed and cleared
					// whatever result it stored.
					if (LeaProxy != null)
          {
            LeaProxy.Close();
            LeaProxy = null;
          }
				}
        else
        {
          retval = executePolling();
        }
      }
      catch( SoapException i_e )
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( i_e ) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
        string SubcodePrefix = string.Empty;
        string Subcode       = string.Empty;
        // The fault's subcode name is split into a prefix and a code, which soapFaultError turns
        // into a result.
        DividesSubcode( i_e.SubCode.Code.Name, ref SubcodePrefix, ref Subcode );
        TraceSoapFaultMessage( GetType().Name, SubcodePrefix, Subcode, i_e.Message );

        ExecTarget.Result = soapFaultError( SubcodePrefix, Subcode );
        // The fault is handled here and turned into a result, so the call still reports true.
        retval = true;

        if (LeaProxy != null)
        {
          LeaProxy.Close();
          LeaProxy = null;
        }

				Status = (uint)ItemBase.StatusKind.Finished;
      }
      catch( System.ServiceModel.FaultException i_e )
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR , SrvcTrace.ErrorString( i_e ) + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
        string SubcodePrefix = string.Empty;
        string Subcode       = string.Empty;
        // A FaultException can lack a subcode. In that case the prefix and subcode stay empty
        // before they reach the trace and soapFaultError.
        if( i_e.Code.SubCode != null )
        {
          DividesSubcode( i_e.Code.SubCode.Name , ref SubcodePrefix , ref Subcode );
        }
        TraceSoapFaultMessage( GetType().Name , SubcodePrefix , Subcode , i_e.Message );

        ExecTarget.Result = soapFaultError( SubcodePrefix, Subcode );
        retval = true;

        if (LeaProxy != null)
        {
          LeaProxy.Close();
          LeaProxy = null;
        }

        Status = (uint)ItemBase.StatusKind.Finished;
      }
      catch( Exception i_e )
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR , SrvcTrace.ErrorString( i_e ) + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );

        // Any other exception, including those rethrown by the send, poll and result steps, ends
        // up here.
        retval = stepError( i_e );

        if (LeaProxy != null)
        {
          LeaProxy.Close();
          LeaProxy = null;
        }

				Status = (uint)ItemBase.StatusKind.Finished;
      }
      finally
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceOutString() + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
      }

      return retval;
    }

    /// <summary>
    /// This property wraps m_RequestPath, but initResult and executeRequest use the field directly.
    /// </summary>
    protected string RequestPath
    {
      get
      {
        return m_RequestPath;
      }
      set
      {
        m_RequestPath = value;
      }
    }

    /// <summary>
    /// Returns a result that starts as Executing. Null or empty data gives NoEntryData,
    /// and in that case no file is written and RequestPath stays empty.
    /// </summary>
    private DataModel.TaskLogTarget initResult( List< DataModel.LEAInfo > i_leaData , 
                                                string i_filePath)
    {
      SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceInString() + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
      // The result is built as TaskLogSettingData and returned through the method's TaskLogTarget
      // return type.
      DataModel.TaskLogSettingData result = null;

      try
      {
        result                     = new DataModel.TaskLogSettingData();
        result.Result              = CommonDefinition.ApplicationResultType.Executing;

        // A null list and an empty list are treated alike: no file is written and the result
        // becomes NoEntryData.
        if( ( i_leaData != null ) &&
            ( i_leaData.Count != 0 )
          )
        {
          // This flag is never set to false here. So whenever data is present the path is
          // recorded, whether the file was just written or already existed.
          bool made_lea_file = true;

          // LEAのファイルを作成
          if( !File.Exists( i_filePath ) )
          {
            // This block only runs when no file exists at the path. A file left by an earlier run
            // with the same unique key and target ID is kept as is, and its contents are what gets
            // sent.
            int count = 0;
            // There is one DataBag per LEAInfo, in list order. The exported data, the RDL data,
            // their sizes and the source application ID are copied field for field.
            Proxy.DataBag[] data_bags = new Proxy.DataBag[ i_leaData.Count ];
            foreach( DataModel.LEAInfo leaInfo in i_leaData )
            {
              Proxy.DataBag dataBag     = new Proxy.DataBag();
              dataBag.ExportedData      = leaInfo.ExportData;
              dataBag.ExportedDataSize  = leaInfo.ExportDataSize;
              dataBag.RDL               = leaInfo.RDLData;
              dataBag.RDLSize           = leaInfo.RDLDataSize;
              dataBag.SourceApplicationId = leaInfo.SourceApplicationId;

              data_bags[count]          = dataBag;
              count++;
            }


            //Serialization
            new FileAccess.LEA().SaveUseTaskFile(data_bags, i_filePath);
          }

          // Recording the path here is what lets executeRequest find and read the file later.
          if( made_lea_file )
          {
            m_RequestPath = i_filePath;
          }
        }
        else
        {
          SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SYSTEM , "LEA has already been deleted.[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
          result.Result = CommonDefinition.ApplicationResultType.NoEntryData;
        }
      }
      catch( SrvcException )
      {
        // A SrvcException passes through unchanged, while other exceptions are wrapped with
        // initResult's API code.
        throw;
      }
      catch( Exception i_e )
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( i_e ) );
        throw new SrvcGeneralException( CommonDefinition.ModuleErrId.DeviceTarget , ApiCode.ImportLEA.initResult , i_e.Message , i_e );
      }
      finally
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceOutString() );
      }

      return result;
    }

    /// <summary>
    /// WLS send path. A missing token means authentication did not succeed, so no request is sent.
    /// </summary>
    private bool executeRequest_WLS()
    {
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ARGUMENTS, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
      bool retval = false;

      try
      {
        if( Token == null )
        {
          // The result comes from the stored AuthResult, and the command finishes at once.
          ExecTarget.Result = GetVerifyPasswordDetail( AuthResult );
          Status            = ( uint )ItemBase.StatusKind.Finished;
          retval            = true;
        }
        else
        {
          // Under WLS no SMS credential is sent, because authentication relies on the token that
          // Execute placed on the endpoint.
          retval          = executeRequest( null );
        }
      }
      catch( Exception )
      {
        throw;
      }
      return retval;
    }

    /// <summary>
    /// The SMS path fetches a credential from the base class for each send.
    /// </summary>
    private bool executeRequest_Sms()
    {
      SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceInString() + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
      bool retval = false;
      try
      {
        Proxy.SmsCredential smsCredential = GetCredential();

        retval = executeRequest( smsCredential );
      }
      catch( Exception )
      {
        throw;
      }
      return retval;
    }

    /// <summary>
    /// The checks run in a fixed order: existing NoEntryData, a missing temp file, a Terminate
    /// status, and only then the send. Every completed path returns true. A WebException or
    /// ProtocolException with no redirect location, and any other exception, is rethrown to
    /// Execute.
    /// </summary>
    private bool executeRequest( Proxy.SmsCredential i_smsCredential )
    {
      SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceInString() + "[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
      bool retval = false;
      try
      {

        if( ExecTarget.Result != CommonDefinition.ApplicationResultType.NoEntryData )
        {
          // The temp file can be missing by the time of sending, and that case is reported as
          // NoEntryData.
          if( File.Exists( m_RequestPath ) )
          {
            // A Terminate status set before sending stops the import without contacting the
            // service.
            if (Status != (uint)ItemBase.StatusKind.Terminate)
            {
              bool sendFlag = false;

              // The temp file is read back into the DataBag array that goes into the request.
              Proxy.DataBag[] dataBags = new FileAccess.LEA().ConvertLEAFileToDataBagArr<Proxy.DataBag[]>(m_RequestPath);

              {
                // Any distribution type other than the two below keeps OVERWRITE. For example,
                // ImportAfterDelete with m_checkVersion false gives FORCE_CLEAN_IMPORT.
                string execType = LEA_IMPORT_EXECUTETYPE_OVERWRITE;
                if(m_distType == CommonDefinition.DistributeType.ImportAfterDelete ) //フロー配信
                {
                  if (m_checkVersion)
                  {
                    execType = LEA_IMPORT_EXECUTETYPE_CLEANIMPORT;
                  }
                  else
                  {
                    execType = LEA_IMPORT_EXECUTETYPE_CLEANIMPORT_FORCE;
                  }
                }
                else if (m_distType == CommonDefinition.DistributeType.OverWrite)//自動配信
                {
                  if (m_checkVersion)
                  {
                    execType = LEA_IMPORT_EXECUTETYPE_OVERWRITE;
                  }
                  else
                  {
                    execType = LEA_IMPORT_EXECUTETYPE_OVERWRITE_FORCE;
                  }
                }

                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SYSTEM , "##### URL is {0}. [{1}] #####" , LeaProxy.Endpoint.Address , Thread.CurrentThread.ManagedThreadId.ToString() );
                if( i_smsCredential != null)
                {
                  SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SYSTEM , "##### smsCredential is set. [{0}] #####" , Thread.CurrentThread.ManagedThreadId.ToString() );
                }
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SYSTEM , "##### ImportDataA Start. [{0}] #####" , Thread.CurrentThread.ManagedThreadId.ToString() );
                // The scope makes an operation context current for the proxy's channel while
                // SetUserAgent runs and the import call is made. It is disposed right after the
                // call.
                using ( OperationContextScope scope = new OperationContextScope( LeaProxy.InnerChannel ) )
                {
                  SetUserAgent( scope );
                  m_requestID = LeaProxy.ImportDataA( execType , dataBags , i_smsCredential );
                  SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SYSTEM , "##### ImportDataA End. [{0}] #####" , Thread.CurrentThread.ManagedThreadId.ToString() );
                }


                // A null or empty request ID leaves sendFlag false, which ends the command with
                // InstallApplication instead of polling.
                if ( ( m_requestID != null) && ( m_requestID != string.Empty ) )
                {
                  sendFlag = true;
                }
              }
              if( sendFlag )
              {
                // Suspend together with m_polling means the next Execute call asks GetState about
                // this request ID.
                m_polling         = true;
                ExecTarget.Result = CommonDefinition.ApplicationResultType.Executing;
                Status              = ( uint )ItemBase.StatusKind.Suspend;
              }
              else
              {
                ExecTarget.Result = CommonDefinition.ApplicationResultType.InstallApplication;
                Status = ( uint )ItemBase.StatusKind.Finished;
              }
              retval = true;
            }
            else
            {
              ExecTarget.Result = CommonDefinition.ApplicationResultType.Terminate;
              Status = ( uint )ItemBase.StatusKind.Finished;
              retval = true;
            }
          }
          else
          {
            // The file was written at construction but is gone now, so the command ends as
            // NoEntryData.
            ExecTarget.Result = CommonDefinition.ApplicationResultType.NoEntryData;
            Status = ( uint )ItemBase.StatusKind.Finished;
            retval = true;
          }
        }
        else
        {
          // The result is already NoEntryData from initResult, so only the status changes.
          SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SYSTEM , "LEA has already been deleted.[{0}]" , Thread.CurrentThread.ManagedThreadId.ToString() );
          Status = ( uint )ItemBase.StatusKind.Finished;
          retval = true;
        }

      }
      catch( WebException i_e )
      {
        // CheckSSLRedirect gives a new service location, or an empty one. Empty means the
        // exception is rethrown to Execute. Otherwise Status becomes Wait with m_polling still
        // false, so a later call sends the import again.
        ServiceLocation_Lea = CheckSSLRedirect( i_e );
        if( string.IsNullOrEmpty( ServiceLocation_Lea ) )
        {
          throw;
        }
        else
        {
          Status = ( uint )ItemBase.StatusKind.Wait;
          retval = true;
        }
      }
      catch( ProtocolException i_e )
      {

        // A ProtocolException is handled the same way as a WebException.
        ServiceLocation_Lea = CheckSSLRedirect(i_e);

        if (string.IsNullOrEmpty(ServiceLocation_Lea))
        {
          throw;
        }
        else
        {
          Status = ( uint )ItemBase.StatusKind.Wait;
          retval = true;
        }

      }
      catch( Exception )
      {
        throw;
      }
      finally
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceOutString() );
      }


      return retval;
    }

    /// <summary>
    /// Each call asks for the request's state once. An on-hold or processing state returns Suspend,
    /// and any other state ends the command. A Terminate status skips GetState and calls
    /// ExecuteTermination with true instead of false.
    /// </summary>
    private bool executePolling()
    {
      SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
      bool retval = false;
      try
      {
        if (Status != (uint)ItemBase.StatusKind.Terminate)
        {
          {
            // The credential is only fetched outside WLS. Under WLS it stays null, as in the send
            // step.
            Proxy.SmsCredential smsCredential = null;

            if (!IsWLS)
            {
              smsCredential = GetCredential();
            }

            Proxy.State getState;
            using (OperationContextScope scope = new OperationContextScope(LeaProxy.InnerChannel))
            {
              SetUserAgent(scope);
              getState = LeaProxy.GetState(m_requestID, smsCredential);
            }

            // 処理中か、処理予約中の場合
            if ((string.Compare(getState.Message, STATE_ONHOLD, true) == 0) ||
                (string.Compare(getState.Message, STATE_PROCESSING, true) == 0))
            {
              // All state comparisons ignore case. While the request is on hold or processing, the
              // command stays suspended and is polled again.
              Status = (uint)ItemBase.StatusKind.Suspend;
              retval = true;
            }
            
            // 成功した場合
            else if (string.Compare(getState.Message, STATE_SUCCESS, true) == 0)
            {
              {
                // The per-application results are fetched before ExecuteTermination runs, because
                // both use the same request ID.
                ExecTarget.Result = getImportResult(m_requestID);

                ExecuteTermination(false, m_requestID);
              }
              Status = (uint)ItemBase.StatusKind.Finished;
              retval = true;
            }
            // 失敗した場合
            else if (string.Compare(getState.Message, STATE_FAILURE, true) == 0)
            {
              {
                // On failure the request is terminated first. The fault prefix and subcode are
                // then taken from the state's Detail and mapped like a SOAP fault.
                ExecuteTermination(false, m_requestID);

                string SubcodePrefix = string.Empty;
                string Subcode = string.Empty;
                string Value = string.Empty;
                GetSoapErrorInformation(getState.Detail, ref SubcodePrefix, ref Subcode, ref Value);
                TraceSoapFaultMessage(GetType().Name, SubcodePrefix, Subcode, Value);

                ExecTarget.Result = soapFaultError(SubcodePrefix, Subcode);
              }

              Status = (uint)ItemBase.StatusKind.Finished;
              retval = true;
            }
            
            // ありえない場合
            else
            {
              {
                // For an unknown state message, the message text itself is parsed for fault
                // information.
                ExecuteTermination(false, m_requestID);
                string SubcodePrefix = string.Empty;
                string Subcode = string.Empty;
                string Value = string.Empty;
                GetSoapErrorInformation(getState.Message, ref SubcodePrefix, ref Subcode, ref Value);
                TraceSoapFaultMessage(GetType().Name, SubcodePrefix, Subcode, Value);

                ExecTarget.Result = soapFaultError(SubcodePrefix, Subcode);
              }

              Status = (uint)ItemBase.StatusKind.Finished;
              retval = true;
            }
          }
        }
        else
        {
          // On a Terminate status the request is ended with the flag set to true and the result
          // becomes Terminate.
          ExecuteTermination(true, m_requestID);
          ExecTarget.Result = CommonDefinition.ApplicationResultType.Terminate;
          Status = (uint)ItemBase.StatusKind.Finished;
          retval = true;

        }

      }
      catch( Exception )
      {
        throw;
      }
      finally
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS , SrvcTrace.TraceOutString() );
      }
      return retval;
    }

    /// <summary>
    /// Folds the per-application results. Any error other than app-not-exist makes the result
    /// InstallApplication, as does app-not-exist with none imported. Otherwise the result stays
    /// Success, including when the result list is null or empty.
    /// </summary>
    private CommonDefinition.ApplicationResultType getImportResult( string i_reqID )
    {
      SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
      // The result starts as Success and can only be lowered to InstallApplication by the checks
      // below.
      CommonDefinition.ApplicationResultType result = CommonDefinition.ApplicationResultType.Success;
      try
      {
        Proxy.SmsCredential smsCredential = null;
        if( !IsWLS )
        {
          smsCredential = GetCredential();
        }

        Proxy.DataInfo xmlData;
        using (OperationContextScope scope = new OperationContextScope(LeaProxy.InnerChannel))
        {
          SetUserAgent(scope);
          // The result set is read under the same channel and user-agent setup as GetState.
          xmlData = LeaProxy.GetResult(i_reqID, smsCredential);
        }

        if( ( xmlData.ApplicationResults != null ) &&
            ( xmlData.ApplicationResults.Length != 0 )
          )
        {
          bool flg_imported   = false;
          bool flg_not_exist  = false;
          bool flg_other_than = false;

          foreach( Proxy.ApplicationResult applicationResult in xmlData.ApplicationResults )
          {
            // CompareTo is case-sensitive here, unlike the case-insensitive state and subcode
            // checks. Any result other than the OK constant counts as a failure and has its state
            // parsed for a prefix and subcode.
            if (APPLICATION_RESULT_OK.CompareTo(applicationResult.Result) != 0)
            {
              string SubcodePrefix = string.Empty;
              string Subcode = string.Empty;
              string ValueResult = string.Empty;
              GetSoapErrorInformation(applicationResult.State, ref SubcodePrefix, ref Subcode, ref ValueResult);
              TraceSoapFaultMessage(GetType().Name, SubcodePrefix, Subcode, ValueResult);

              // A failure is counted as app-not-exist only if both its prefix and its subcode
              // match. Every other failure sets flg_other_than.
              if ( String.Compare( SUBCODEPREFIX_STATE , SubcodePrefix , true ) == 0 &&
                   String.Compare( SUBCODE_APPNOTEXIST , Subcode       , true ) == 0
                 )
              {
                flg_not_exist = true;
              }
              else
              {
                flg_other_than = true;
              }
            }
            else
            {
              flg_imported = true;
            }
          }

          // For example, results [OK, APPNOTEXIST] give Success, while [APPNOTEXIST] alone gives
          // InstallApplication.
          if ( flg_other_than || ( !flg_imported && flg_not_exist ) )
          {
            result = CommonDefinition.ApplicationResultType.InstallApplication;
          }
        }
      }
      catch( Exception )
      {
        // If fetching or folding the results fails, the request is terminated before the exception
        // goes back to Execute.
        ExecuteTermination(false, i_reqID);
        throw;
      }

      return result;
    }

    /// <summary>
    /// Maps a fault prefix and subcode to a result. A size fault gives Terminate. An access
    /// fault gives HttpsRequiredError for HTTPS-required, or VerifyPassword outside WLS. Anything else
    /// gives InstallApplication.
    /// </summary>
    private CommonDefinition.ApplicationResultType soapFaultError( string i_sp , string i_s )
    {
      // InstallApplication is the default for every prefix that is neither the size prefix nor the
      // access prefix.
      CommonDefinition.ApplicationResultType result = CommonDefinition.ApplicationResultType.InstallApplication;
      try
      {

        // All comparisons ignore case. A size prefix wins over everything else and gives
        // Terminate.
        if( String.Compare( i_sp , SUBCODEPREFIX_SIZE , true ) == 0 )
        {
          result = CommonDefinition.ApplicationResultType.Terminate;
        }
        else
        {
          if( String.Compare( i_sp , SUBCODEPREFIX_ACCESS , true ) == 0 )
          {
            // HTTPS要求の場合
            if (String.Compare(i_s, SUBCODE_HTTPSREQUIRED, true) == 0)
            {
              // 接続先をHTTPSにリトライ
              result = CommonDefinition.ApplicationResultType.HttpsRequiredError;
            }
            else
            {
              // Under WLS an access fault stays InstallApplication, because credentials come from the
              // token.
              if (!IsWLS)
              {
                result = CommonDefinition.ApplicationResultType.VerifyPassword;
              }
            }
          }
        }
      }
      catch
      {
        // 通信エラーであるが、SoapFaultメッセージの他項目の解析に失敗した場合は致命的な処理で無いため続行する。（例外を無視）
      }

      // If anything in the comparisons throws, the empty catch returns whatever result had been
      // set up to that point.
      return result;
    }

    /// <summary>
    /// Both arguments are ignored and InstallApplication is returned after a trace-out line is
    /// written.
    /// </summary>
    private CommonDefinition.ApplicationResultType soapAppResultFaultError( string i_sp, string i_s )
    {
      CommonDefinition.ApplicationResultType result = CommonDefinition.ApplicationResultType.InstallApplication;
      try
      {
      }
      finally
      {
        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.TRACE_ARGUMENTS, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString() );
      }

      return result;
    }
  }
}
