// Client of the LEA (setting data export/import) service on the device; written like EagleWebService (WCF ClientBase),
// since its callers build it from a binding and an endpoint address and use Endpoint, InnerChannel and Close.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL {
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LeaWebService : System.ServiceModel.ClientBase<LeaSoap>, LeaSoap {
        
        public LeaWebService(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckPermissionResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.CheckPermission(CheckPermissionRequest request) {
            return base.Channel.CheckPermission(request);
        }
        
        public bool CheckPermission(string Service) {
            CheckPermissionRequest inValue = new CheckPermissionRequest();
            inValue.Body = new CheckPermissionRequestBody();
            inValue.Body.Service = Service;
            return ((LeaSoap)(this)).CheckPermission(inValue).Body.CheckPermissionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportDataAResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.ImportDataA(ImportDataARequest request) {
            return base.Channel.ImportDataA(request);
        }
        
        public string ImportDataA(string Type, DataBag[] DataBags, SmsCredential Credential) {
            ImportDataARequest inValue = new ImportDataARequest();
            inValue.Body = new ImportDataARequestBody();
            inValue.Body.Type = Type;
            inValue.Body.DataBags = DataBags;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).ImportDataA(inValue).Body.ImportDataAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportDataAResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.ExportDataA(ExportDataARequest request) {
            return base.Channel.ExportDataA(request);
        }
        
        public string ExportDataA(string Type, TargetApplication[] TargetApplications, SmsCredential Credential) {
            ExportDataARequest inValue = new ExportDataARequest();
            inValue.Body = new ExportDataARequestBody();
            inValue.Body.Type = Type;
            inValue.Body.TargetApplications = TargetApplications;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).ExportDataA(inValue).Body.ExportDataAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EraseDataAResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.EraseDataA(EraseDataARequest request) {
            return base.Channel.EraseDataA(request);
        }
        
        public string EraseDataA(string Type, string[] ApplicationIds, SmsCredential Credential) {
            EraseDataARequest inValue = new EraseDataARequest();
            inValue.Body = new EraseDataARequestBody();
            inValue.Body.Type = Type;
            inValue.Body.ApplicationIds = ApplicationIds;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).EraseDataA(inValue).Body.EraseDataAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStateResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.GetState(GetStateRequest request) {
            return base.Channel.GetState(request);
        }
        
        public State GetState(string RequestId, SmsCredential Credential) {
            GetStateRequest inValue = new GetStateRequest();
            inValue.Body = new GetStateRequestBody();
            inValue.Body.RequestId = RequestId;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).GetState(inValue).Body.GetStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResultResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.GetResult(GetResultRequest request) {
            return base.Channel.GetResult(request);
        }
        
        public DataInfo GetResult(string RequestId, SmsCredential Credential) {
            GetResultRequest inValue = new GetResultRequest();
            inValue.Body = new GetResultRequestBody();
            inValue.Body.RequestId = RequestId;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).GetResult(inValue).Body.GetResultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteResultResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.DeleteResult(DeleteResultRequest request) {
            return base.Channel.DeleteResult(request);
        }
        
        public bool DeleteResult(string RequestId, SmsCredential Credential) {
            DeleteResultRequest inValue = new DeleteResultRequest();
            inValue.Body = new DeleteResultRequestBody();
            inValue.Body.RequestId = RequestId;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).DeleteResult(inValue).Body.DeleteResultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelRequestResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaSoap.CancelRequest(CancelRequestRequest request) {
            return base.Channel.CancelRequest(request);
        }
        
        public bool CancelRequest(string RequestId, SmsCredential Credential) {
            CancelRequestRequest inValue = new CancelRequestRequest();
            inValue.Body = new CancelRequestRequestBody();
            inValue.Body.RequestId = RequestId;
            inValue.Body.Credential = Credential;
            return ((LeaSoap)(this)).CancelRequest(inValue).Body.CancelRequestResult;
        }
    }
}
