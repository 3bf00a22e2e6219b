// Service contract of the LEA (setting data export/import) service on the device; written like EagleSoap.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.selnevel.com/ns/active/meap/lea/", ConfigurationName="LeaServiceSoap")]
    public interface LeaSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/CheckPermission", ReplyAction="*")]
        CheckPermissionResponse CheckPermission(CheckPermissionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/ImportDataA", ReplyAction="*")]
        ImportDataAResponse ImportDataA(ImportDataARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/ExportDataA", ReplyAction="*")]
        ExportDataAResponse ExportDataA(ExportDataARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/EraseDataA", ReplyAction="*")]
        EraseDataAResponse EraseDataA(EraseDataARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/GetState", ReplyAction="*")]
        GetStateResponse GetState(GetStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/GetResult", ReplyAction="*")]
        GetResultResponse GetResult(GetResultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/DeleteResult", ReplyAction="*")]
        DeleteResultResponse DeleteResult(DeleteResultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.selnevel.com/ns/active/meap/lea/CancelRequest", ReplyAction="*")]
        CancelRequestResponse CancelRequest(CancelRequestRequest request);
    }
}
