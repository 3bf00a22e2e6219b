// Client of the LEA information service on the device (authentication type, challenge for LEA
// standalone sign-in); written like DSLWebService (SoapHttpClientProtocol), since its callers set
// Url, Timeout, SoapVersion, Proxy and UserAgent on it.
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <summary>
    /// SOAP client for the LEA information service. The callers choose SOAP 1.2 for it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LeaInfoServiceSoap", Namespace="http://www.selnevel.com/ns/active/meap/lea/info/")]
    public class LeaInfoWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Returns how the device's LEA signs users in; "WLS" when it is joined to WLS.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/ns/active/meap/lea/info/GetAuthType", RequestNamespace="http://www.selnevel.com/ns/active/meap/lea/info/", ResponseNamespace="http://www.selnevel.com/ns/active/meap/lea/info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAuthType() {
            object[] results = this.Invoke("GetAuthType", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Opens a challenge session. The challenge and its SessionId belong together: the credential
        /// built from the challenge is accepted only with that session.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/ns/active/meap/lea/info/GetChallenge", RequestNamespace="http://www.selnevel.com/ns/active/meap/lea/info/", ResponseNamespace="http://www.selnevel.com/ns/active/meap/lea/info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SmsChallenge GetChallenge() {
            object[] results = this.Invoke("GetChallenge", new object[0]);
            return ((SmsChallenge)(results[0]));
        }
    }
    
    /// <summary>
    /// Challenge string and the session it belongs to.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/ns/active/meap/lea/info/")]
    public class SmsChallenge {
        
        public string Challenge;
        
        public string SessionId;
    }
}
