namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL {
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EagleWebService : System.ServiceModel.ClientBase<EagleSoap>, EagleSoap {
        
        public EagleWebService() {
        }
        
        public EagleWebService(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EagleWebService(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EagleWebService(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EagleWebService(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportDataResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.ImportData(ImportDataRequest request) {
            return base.Channel.ImportData(request);
        }
        
        public void ImportData(string Service, string Type, byte[] Data) {
            ImportDataRequest inValue = new ImportDataRequest();
            inValue.Body = new ImportDataRequestBody();
            inValue.Body.Service = Service;
            inValue.Body.Type = Type;
            inValue.Body.Data = Data;
            ((EagleSoap)(this)).ImportData(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportDataResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.ExportData(ExportDataRequest request) {
            return base.Channel.ExportData(request);
        }
        
        public DataInfo ExportData(string Service, string Type, byte[] Data) {
            ExportDataRequest inValue = new ExportDataRequest();
            inValue.Body = new ExportDataRequestBody();
            inValue.Body.Service = Service;
            inValue.Body.Type = Type;
            inValue.Body.Data = Data;
            return ((EagleSoap)(this)).ExportData(inValue).Body.ExportDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportDataAResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.ImportDataA(ImportDataARequest request) {
            return base.Channel.ImportDataA(request);
        }
        
        public string ImportDataA(string Service, string Type, byte[] Data) {
            ImportDataARequest inValue = new ImportDataARequest();
            inValue.Body = new ImportDataARequestBody();
            inValue.Body.Service = Service;
            inValue.Body.Type = Type;
            inValue.Body.Data = Data;
            return ((EagleSoap)(this)).ImportDataA(inValue).Body.ImportDataAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportDataAResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.ExportDataA(ExportDataARequest request) {
            return base.Channel.ExportDataA(request);
        }
        
        public string ExportDataA(string Service, string Type, byte[] Data) {
            ExportDataARequest inValue = new ExportDataARequest();
            inValue.Body = new ExportDataARequestBody();
            inValue.Body.Service = Service;
            inValue.Body.Type = Type;
            inValue.Body.Data = Data;
            return ((EagleSoap)(this)).ExportDataA(inValue).Body.ExportDataAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EraseDataAResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.EraseDataA(EraseDataARequest request) {
            return base.Channel.EraseDataA(request);
        }
        
        public string EraseDataA(string Service, byte[] Data) {
            EraseDataARequest inValue = new EraseDataARequest();
            inValue.Body = new EraseDataARequestBody();
            inValue.Body.Service = Service;
            inValue.Body.Data = Data;
            return ((EagleSoap)(this)).EraseDataA(inValue).Body.EraseDataAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EraseDataResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.EraseData(EraseDataRequest request) {
            return base.Channel.EraseData(request);
        }
        
        public void EraseData(string Service, byte[] Data) {
            EraseDataRequest inValue = new EraseDataRequest();
            inValue.Body = new EraseDataRequestBody();
            inValue.Body.Service = Service;
            inValue.Body.Data = Data;
            ((EagleSoap)(this)).EraseData(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStateResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.GetState(GetStateRequest request) {
            return base.Channel.GetState(request);
        }
        
        public State GetState(string RequestId) {
            GetStateRequest inValue = new GetStateRequest();
            inValue.Body = new GetStateRequestBody();
            inValue.Body.RequestId = RequestId;
            return ((EagleSoap)(this)).GetState(inValue).Body.GetStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResultResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.GetResult(GetResultRequest request) {
            return base.Channel.GetResult(request);
        }
        
        public DataInfo GetResult(string RequestId) {
            GetResultRequest inValue = new GetResultRequest();
            inValue.Body = new GetResultRequestBody();
            inValue.Body.RequestId = RequestId;
            return ((EagleSoap)(this)).GetResult(inValue).Body.GetResultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteResultResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.DeleteResult(DeleteResultRequest request) {
            return base.Channel.DeleteResult(request);
        }
        
        public bool DeleteResult(string RequestId) {
            DeleteResultRequest inValue = new DeleteResultRequest();
            inValue.Body = new DeleteResultRequestBody();
            inValue.Body.RequestId = RequestId;
            return ((EagleSoap)(this)).DeleteResult(inValue).Body.DeleteResultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelRequestResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.CancelRequest(CancelRequestRequest request) {
            return base.Channel.CancelRequest(request);
        }
        
        public bool CancelRequest(string RequestId) {
            CancelRequestRequest inValue = new CancelRequestRequest();
            inValue.Body = new CancelRequestRequestBody();
            inValue.Body.RequestId = RequestId;
            return ((EagleSoap)(this)).CancelRequest(inValue).Body.CancelRequestResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPublicKeyResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.GetPublicKey(GetPublicKeyRequest request) {
            return base.Channel.GetPublicKey(request);
        }
        
        public Pkcs1 GetPublicKey() {
            GetPublicKeyRequest inValue = new GetPublicKeyRequest();
            inValue.Body = new GetPublicKeyRequestBody();
            return ((EagleSoap)(this)).GetPublicKey(inValue).Body.PublicKey;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnumUserResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.EnumUser(EnumUserRequest request) {
            return base.Channel.EnumUser(request);
        }
        
        public DataInfo EnumUser() {
            EnumUserRequest inValue = new EnumUserRequest();
            inValue.Body = new EnumUserRequestBody();
            return ((EagleSoap)(this)).EnumUser(inValue).Body.EnumUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteUserResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.DeleteUser(DeleteUserRequest request) {
            return base.Channel.DeleteUser(request);
        }
        
        public void DeleteUser(byte[] Data) {
            DeleteUserRequest inValue = new DeleteUserRequest();
            inValue.Body = new DeleteUserRequestBody();
            inValue.Body.Data = Data;
            ((EagleSoap)(this)).DeleteUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckPermissionResponse Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL.EagleSoap.CheckPermission(CheckPermissionRequest request) {
            return base.Channel.CheckPermission(request);
        }
        
        public bool CheckPermission(string Service) {
            CheckPermissionRequest inValue = new CheckPermissionRequest();
            inValue.Body = new CheckPermissionRequestBody();
            inValue.Body.Service = Service;
            return ((EagleSoap)(this)).CheckPermission(inValue).Body.CheckPermissionResult;
        }
    }
}
