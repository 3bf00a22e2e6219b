/*
 * Wraps a SOAP web service as a client proxy for installing, removing, licensing, starting and
 * stopping applications, and for password challenges. Each operation has a synchronous method that
 * calls Invoke and casts the first result, plus a Begin/End pair that runs the same call
 * asynchronously. The constructor changes process-wide ServicePointManager settings, and
 * GetWebRequest turns off keep-alive on every outgoing request. InstallPackageResult and
 * InstallResult are the XML-serialized shapes of the package and license install replies.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these methods; the binding attribute names
    /// the SOAP binding whose operations this proxy calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DSLWebServiceSoap", Namespace="http://www.selnevel.com/esmwebservice/")]
    public class DSLWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        
        /// <summary>
        /// The constructor sets no Url, so a caller must assign one before calling any operation.
        /// </summary>
        public DSLWebService() {
            // Expect100Continue is static, so turning it off here affects every later HTTP request
            // in the process: request bodies are sent at once instead of waiting for a 100
            // Continue reply.
            System.Net.ServicePointManager.Expect100Continue = false;
            // The validation callback is also process-wide; each new DSLWebService reassigns it,
            // replacing any callback set elsewhere in the process.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
        }

        /// <summary>
        /// Accepts a server certificate only when the platform found no policy errors; a name
        /// mismatch, an untrusted chain or a missing certificate each makes the TLS handshake fail.
        /// </summary>
        static private bool RemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                        System.Security.Cryptography.X509Certificates.X509Chain chain,
                                        System.Net.Security.SslPolicyErrors sslPolicyErrors) {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Called by the base class for each Invoke or BeginInvoke; with keep-alive off, every call
        /// opens a fresh connection and closes it after the response.
        /// </summary>
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            // The cast assumes an http or https Url; any other scheme makes the base return a
            // different WebRequest type, and this cast throws.
            System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
            req.KeepAlive = false;
            return req;
        }

        /// <summary>
        /// Invoke looks up the proxy method named by its first argument and takes the SOAPAction,
        /// namespaces and literal wrapped encoding from this attribute, so the string must match
        /// the method name exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/InstallApplication", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool InstallApplication(string appURL, string licInfo, bool startOnInstall, string auth_credentials) {
            // The array order must follow the method's parameter order, because the serializer
            // pairs values with parameters by position.
            object[] results = this.Invoke("InstallApplication", new object[] {
                        appURL,
                        licInfo,
                        startOnInstall,
                        auth_credentials});
            // results[0] holds the deserialized return element, unboxed here to bool; a SOAP fault
            // is thrown as SoapException before this line is reached.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts the same InstallApplication call without blocking; callback runs when it
        /// finishes, and asyncState is handed back through the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginInstallApplication(string appURL, string licInfo, bool startOnInstall, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InstallApplication", new object[] {
                        appURL,
                        licInfo,
                        startOnInstall,
                        auth_credentials}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginInstallApplication; it blocks until that call
        /// completes and rethrows any fault it raised.
        /// </summary>
        public bool EndInstallApplication(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Returns the reply string as sent; this proxy does not interpret it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/UninstallApplication", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UninstallApplication(string appId, string auth_credentials) {
            // The order appId, then auth_credentials, must match the declaration, as in every
            // operation here.
            object[] results = this.Invoke("UninstallApplication", new object[] {
                        appId,
                        auth_credentials});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Like every Begin method here, this returns at once; the paired End method must be called
        /// with its IAsyncResult to get the reply string or the fault.
        /// </summary>
        public System.IAsyncResult BeginUninstallApplication(string appId, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UninstallApplication", new object[] {
                        appId,
                        auth_credentials}, callback, asyncState);
        }
        
        public string EndUninstallApplication(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Has no return value, so the service's answer is discarded and only a thrown fault tells
        /// the caller the update failed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/UpdateLicense", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateLicense(string appId, string licInfo, string auth_credentials) {
            this.Invoke("UpdateLicense", new object[] {
                        appId,
                        licInfo,
                        auth_credentials});
        }
        
        public System.IAsyncResult BeginUpdateLicense(string appId, string licInfo, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateLicense", new object[] {
                        appId,
                        licInfo,
                        auth_credentials}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginUpdateLicense; calling it is still needed to observe a fault, even though
        /// nothing is returned.
        /// </summary>
        public void EndUpdateLicense(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// The reply is deserialized into ApplicationStatusType from the data access layer, so that
        /// type's XML mapping must match the service's response element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/StartApp", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType StartApp(string appId, string auth_credentials) {
            object[] results = this.Invoke("StartApp", new object[] {
                        appId,
                        auth_credentials});
            return ((Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType)(results[0]));
        }
        
        /// <summary>
        /// Begin/End pair for StartApp; EndStartApp returns the same ApplicationStatusType that the
        /// synchronous call does.
        /// </summary>
        public System.IAsyncResult BeginStartApp(string appId, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StartApp", new object[] {
                        appId,
                        auth_credentials}, callback, asyncState);
        }
        
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType EndStartApp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType)(results[0]));
        }
        
        /// <summary>
        /// Mirrors StartApp, with the same request shape and the same status type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/StopApp", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType StopApp(string appId, string auth_credentials) {
            object[] results = this.Invoke("StopApp", new object[] {
                        appId,
                        auth_credentials});
            return ((Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType)(results[0]));
        }
        
        public System.IAsyncResult BeginStopApp(string appId, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StopApp", new object[] {
                        appId,
                        auth_credentials}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the StopApp call started by BeginStopApp finishes, then casts its status.
        /// </summary>
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType EndStopApp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType)(results[0]));
        }
        
        /// <summary>
        /// Sends only the credentials string and returns the service's bool verdict.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/VerifyPassword", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VerifyPassword(string auth_credentials) {
            object[] results = this.Invoke("VerifyPassword", new object[] {
                        auth_credentials});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginVerifyPassword(string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VerifyPassword", new object[] {
                        auth_credentials}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the verdict of the call started by BeginVerifyPassword, or throws its fault.
        /// </summary>
        public bool EndVerifyPassword(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Takes no arguments, so an empty parameter array is sent; the challenge string is
        /// returned unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/GetChallenge", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetChallenge() {
            object[] results = this.Invoke("GetChallenge", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetChallenge(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetChallenge", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Delivers the challenge string from the call started by BeginGetChallenge.
        /// </summary>
        public string EndGetChallenge(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The return attribute reads the reply from an element named appDetails in a namespace
        /// separate from the service's own, instead of the default element named after the method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/GetMEAPApplicationInfo", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("appDetails", Namespace="http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationType GetMEAPApplicationInfo(string appId, string verNum) {
            object[] results = this.Invoke("GetMEAPApplicationInfo", new object[] {
                        appId,
                        verNum});
            return ((Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationType)(results[0]));
        }
        
        /// <summary>
        /// Begin/End pair for GetMEAPApplicationInfo; the appDetails mapping on the synchronous
        /// method also governs this reply, since both use the same method name.
        /// </summary>
        public System.IAsyncResult BeginGetMEAPApplicationInfo(string appId, string verNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMEAPApplicationInfo", new object[] {
                        appId,
                        verNum}, callback, asyncState);
        }
        
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationType EndGetMEAPApplicationInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.ApplicationType)(results[0]));
        }
        
        /// <summary>
        /// This operation carries no return attribute, so the reply is read from the default
        /// element named after the method plus Result, which is also InstallPackageResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/InstallPackage", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public InstallPackageResult InstallPackage(string appURL, string licURL, bool startOnInstall, string auth_credentials) {
            object[] results = this.Invoke("InstallPackage", new object[] {
                        appURL,
                        licURL,
                        startOnInstall,
                        auth_credentials});
            // A fault reply throws; otherwise an InstallPackageResult is returned, whose list may
            // hold several InstallResult entries.
            return ((InstallPackageResult)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of InstallPackage; EndInstallPackage yields the same list-shaped
        /// result.
        /// </summary>
        public System.IAsyncResult BeginInstallPackage(string appURL, string licURL, bool startOnInstall, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InstallPackage", new object[] {
                        appURL,
                        licURL,
                        startOnInstall,
                        auth_credentials}, callback, asyncState);
        }
        
        public InstallPackageResult EndInstallPackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InstallPackageResult)(results[0]));
        }
        
        /// <summary>
        /// Same reply shape as InstallPackage but without a license URL; here the return element is
        /// named explicitly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/InstallApplicationPackage", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("InstallPackageResult")]
        public InstallPackageResult InstallApplicationPackage(string appURL, bool startOnInstall, string auth_credentials) {
            object[] results = this.Invoke("InstallApplicationPackage", new object[] {
                        appURL,
                        startOnInstall,
                        auth_credentials});
            return ((InstallPackageResult)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of InstallApplicationPackage, with the same three arguments in the
        /// same order.
        /// </summary>
        public System.IAsyncResult BeginInstallApplicationPackage(string appURL, bool startOnInstall, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InstallApplicationPackage", new object[] {
                        appURL,
                        startOnInstall,
                        auth_credentials}, callback, asyncState);
        }
        
        public InstallPackageResult EndInstallApplicationPackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InstallPackageResult)(results[0]));
        }
        
        /// <summary>
        /// Sends only a license URL and credentials; the reply uses the same InstallPackageResult
        /// element as the package installs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/InstallNativeOptionPackage", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("InstallPackageResult")]
        public InstallPackageResult InstallNativeOptionPackage(string licURL, string auth_credentials) {
            object[] results = this.Invoke("InstallNativeOptionPackage", new object[] {
                        licURL,
                        auth_credentials});
            return ((InstallPackageResult)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of InstallNativeOptionPackage.
        /// </summary>
        public System.IAsyncResult BeginInstallNativeOptionPackage(string licURL, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InstallNativeOptionPackage", new object[] {
                        licURL,
                        auth_credentials}, callback, asyncState);
        }
        
        public InstallPackageResult EndInstallNativeOptionPackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InstallPackageResult)(results[0]));
        }
        
        /// <summary>
        /// Unlike the package operations, the reply is a single InstallResult rather than a list
        /// wrapper.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnevel.com/esmwebservice/InstallNativeOptionLicense", RequestNamespace="http://www.selnevel.com/esmwebservice/", ResponseNamespace="http://www.selnevel.com/esmwebservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("InstallResult")]
        public InstallResult InstallNativeOptionLicense(string licInfo, string auth_credentials) {
            object[] results = this.Invoke("InstallNativeOptionLicense", new object[] {
                        licInfo,
                        auth_credentials});
            return ((InstallResult)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of InstallNativeOptionLicense; its End method returns a single
        /// InstallResult.
        /// </summary>
        public System.IAsyncResult BeginInstallNativeOptionLicense(string licInfo, string auth_credentials, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InstallNativeOptionLicense", new object[] {
                        licInfo,
                        auth_credentials}, callback, asyncState);
        }
        
        public InstallResult EndInstallNativeOptionLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InstallResult)(results[0]));
        }
    }
    
    /// <summary>
    /// XML shape of a package install reply, serialized in the service's namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/esmwebservice/")]
    public class InstallPackageResult {
        
        /// <summary>
        /// Each InstallResult child element is read straight into this list as an InstallResult
        /// object, with no wrapping collection element; because the ArrayList is untyped, callers
        /// must cast entries back.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("InstallResult", typeof(InstallResult))]
        public System.Collections.ArrayList InstallResult;
    }
    
    /// <summary>
    /// One install outcome; each field maps to a child element of the same name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnevel.com/esmwebservice/")]
    public class InstallResult {
        
        public string appId;
        
        /// <summary>
        /// installFormat and result are plain integer codes; nothing in this proxy maps them to
        /// meanings.
        /// </summary>
        public int installFormat;
        
        public int result;
        
        /// <summary>
        /// Free-text detail from the service, kept as received.
        /// </summary>
        public string detail;
    }
}
