using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    /// <remarks/>
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "WLSPolicyServiceSoap12", Namespace = "http://www.printvendor.example/ns/active/meap/login")]
    public class WLSPolicyService : SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback GetPolicyOperationCompleted;
        protected override WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest myRequest = (HttpWebRequest)base.GetWebRequest(uri);
            myRequest.KeepAlive = Convert.ToBoolean(false);
            return myRequest;
        }

        public WLSPolicyService()
        {
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;

        }

        // 証明書検証コールバック
        private static System.Boolean RemoteCertificateValidationCallback(System.Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
            // 証明書の検証でエラーがない場合のみ true を返す
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <remarks/>
        public event GetPolicyCompletedEventHandler GetPolicyCompleted;

        /// <remarks/>
        [SoapDocumentMethod("http://www.printvendor.example/ns/active/meap/login/GetPolicy", RequestElementName = "GetPolicyRequest", RequestNamespace = "http://www.printvendor.example/ns/active/meap/login", ResponseNamespace = "http://www.printvendor.example/ns/active/meap/login", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElementAttribute("Policy")]
        public Policy GetPolicy(string WsEndPoint)
        {
            object[] results = Invoke("GetPolicy", new object[] {
                        WsEndPoint});
            return ((Policy)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPolicy(string WsEndPoint, System.AsyncCallback callback, object asyncState)
        {
            return BeginInvoke("GetPolicy", new object[] {
                        WsEndPoint}, callback, asyncState);
        }

        /// <remarks/>
        public Policy EndGetPolicy(System.IAsyncResult asyncResult)
        {
            object[] results = EndInvoke(asyncResult);
            return ((Policy)(results[0]));
        }

        /// <remarks/>
        public void GetPolicyAsync(string WsEndPoint)
        {
            GetPolicyAsync(WsEndPoint, null);
        }

        /// <remarks/>
        public void GetPolicyAsync(string WsEndPoint, object userState)
        {
            if ((this.GetPolicyOperationCompleted == null))
            {
                this.GetPolicyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPolicyOperationCompleted);
            }
            InvokeAsync("GetPolicy", new object[] {
                        WsEndPoint}, this.GetPolicyOperationCompleted, userState);
        }

        private void OnGetPolicyOperationCompleted(object arg)
        {
            if ((this.GetPolicyCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetPolicyCompleted(this, new GetPolicyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.printvendor.example/ns/active/meap/login")]
    public class Policy
    {
        private XmlElement wsSecurity11LoginAppPolicyField;
        private XmlElement loginAppCustomPolicyField;
        private XmlElement wsSecurity11WebServicePolicyField;

        /// <remarks/>
        public XmlElement WsSecurity11LoginAppPolicy
        {
            get
            {
                return this.wsSecurity11LoginAppPolicyField;
            }
            set
            {
                this.wsSecurity11LoginAppPolicyField = value;
            }
        }

        /// <remarks/>
        public XmlElement LoginAppCustomPolicy
        {
            get
            {
                return this.loginAppCustomPolicyField;
            }
            set
            {
                this.loginAppCustomPolicyField = value;
            }
        }

        /// <remarks/>
        public XmlElement WsSecurity11WebServicePolicy
        {
            get
            {
                return this.wsSecurity11WebServicePolicyField;
            }
            set
            {
                this.wsSecurity11WebServicePolicyField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void GetPolicyCompletedEventHandler(object sender, GetPolicyCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class GetPolicyCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPolicyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public Policy Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Policy)(this.results[0]));
            }
        }
    }
}
