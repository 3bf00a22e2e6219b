namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.selnevel.com/ns/active/meap/e-comm/", ConfigurationName="ServiceSoap")]
    public interface EagleSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/ImportData", ReplyAction="*")]
        ImportDataResponse ImportData(ImportDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/ExportData", ReplyAction="*")]
        ExportDataResponse ExportData(ExportDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/ImportDataA", ReplyAction="*")]
        ImportDataAResponse ImportDataA(ImportDataARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/ExportDataA", ReplyAction="*")]
        ExportDataAResponse ExportDataA(ExportDataARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/EraseDataA", ReplyAction="*")]
        EraseDataAResponse EraseDataA(EraseDataARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/EraseData", ReplyAction="*")]
        EraseDataResponse EraseData(EraseDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/GetState", ReplyAction="*")]
        GetStateResponse GetState(GetStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/GetResult", ReplyAction="*")]
        GetResultResponse GetResult(GetResultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/DeleteResult", ReplyAction="*")]
        DeleteResultResponse DeleteResult(DeleteResultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/CancelRequest", ReplyAction="*")]
        CancelRequestResponse CancelRequest(CancelRequestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/GetPublicKey", ReplyAction="*")]
        GetPublicKeyResponse GetPublicKey(GetPublicKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/EnumUser", ReplyAction="*")]
        EnumUserResponse EnumUser(EnumUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/DeleteUser", ReplyAction="*")]
        DeleteUserResponse DeleteUser(DeleteUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/e-comm/CheckPermission", ReplyAction="*")]
        CheckPermissionResponse CheckPermission(CheckPermissionRequest request);
    }
}
