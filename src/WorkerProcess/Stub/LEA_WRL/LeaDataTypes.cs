// Data types of the LEA (setting data export/import) service that LeaWebService sends and returns;
// the LEA_WRL proxy was missing from the first commit and is written from what the target layer uses.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Challenge answer for LEA standalone (no WLS): MD5 of the hashed password and the challenge,
    /// paired with the session that GetChallenge opened.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SmsCredential", Namespace="http://www.selnevel.com/ns/active/meap/lea/")]
    [System.SerializableAttribute()]
    public partial class SmsCredential {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Credential { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string SessionId { get; set; }
    }
    
    /// <summary>
    /// State of a request that the device holds: Message is OnHold, Processing, Success or Failure,
    /// Detail carries the fault text of a failed request.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="State", Namespace="http://www.selnevel.com/ns/active/meap/lea/")]
    [System.SerializableAttribute()]
    public partial class State {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Message { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Detail { get; set; }
    }
    
    /// <summary>
    /// Result of a finished request: one ApplicationResult per application and, for an export, the
    /// exported setting data.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataInfo", Namespace="http://www.selnevel.com/ns/active/meap/lea/")]
    [System.SerializableAttribute()]
    public partial class DataInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ApplicationResult[] ApplicationResults { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public DataBag[] DataBags { get; set; }
    }
    
    /// <summary>
    /// Outcome for one application: Result is OK or NG; State holds the fault text of an NG.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationResult", Namespace="http://www.selnevel.com/ns/active/meap/lea/")]
    [System.SerializableAttribute()]
    public partial class ApplicationResult {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ApplicationId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Result { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string State { get; set; }
    }
    
    /// <summary>
    /// Setting data of one application as exported from a device and imported into another. The
    /// worker keeps arrays of it in its task files (binary serialization), so it is Serializable.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataBag", Namespace="http://www.selnevel.com/ns/active/meap/lea/")]
    [System.SerializableAttribute()]
    public partial class DataBag {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SourceApplicationId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public byte[] ExportedData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long ExportedDataSize { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] RDL { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long RDLSize { get; set; }
    }
    
    /// <summary>
    /// Application whose setting data an export asks for, with its data layout (RDL, RDLSize bytes) and the
    /// passphrase of the signature.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TargetApplication", Namespace="http://www.selnevel.com/ns/active/meap/lea/")]
    [System.SerializableAttribute()]
    public partial class TargetApplication {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ApplicationId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public byte[] RDL { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long RDLSize { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string SignaturePassphrase { get; set; }
    }
}
