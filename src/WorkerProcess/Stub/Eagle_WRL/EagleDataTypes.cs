// Data types that the Eagle (e-comm) admin service returns through EagleWebService (request state,
// result data, public key); missing from the first commit, written from what the target layer reads.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// State of a request that the device holds: Message is OnHold, Processing, Success or Failure,
    /// Detail carries the fault text of a failed request.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="State", Namespace="http://www.selnevel.com/ns/active/meap/e-comm/")]
    [System.SerializableAttribute()]
    public partial class State {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Message { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Detail { get; set; }
    }
    
    /// <summary>
    /// Result data of a finished request (exported data, user list).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataInfo", Namespace="http://www.selnevel.com/ns/active/meap/e-comm/")]
    [System.SerializableAttribute()]
    public partial class DataInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] Data { get; set; }
    }
    
    /// <summary>
    /// RSA public key of the device; modulus and exponent as base64 text.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Pkcs1", Namespace="http://www.selnevel.com/ns/active/meap/e-comm/")]
    [System.SerializableAttribute()]
    public partial class Pkcs1 {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Modulus { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Exponent { get; set; }
    }
}
