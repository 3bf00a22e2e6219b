using System;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF {
    /// <summary>
    /// Custom MessageInspector for WS dispathing Trust request.
    /// </summary>
    public class STSDispatchInspector : IDispatchMessageInspector {

        /// <summary>
        /// Add tracing messages when receiving request.
        /// </summary>
        /// <param name="request">WS Request message</param>
        /// <param name="channel">Communication channel, if WCF defines</param>
        /// <param name="instanceContext">Service instance context</param>
        /// <returns>Null. There is no returning value required.</returns>
        public Object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext) {

            // The inspector is shared by every request on the endpoint, so a null message is
            // rejected before tracing.
            if (request == null) {
                throw new ArgumentNullException("request");
            }

            Console.WriteLine("++++++++++ STSDispatchInspector.AfterReceiveRequest ++++++++++");
            Console.WriteLine("{0}", request.ToString());
            Console.WriteLine("---------- STSDispatchInspector.AfterReceiveRequest ----------");

            // The value returned here comes back to BeforeSendReply as its correlationState; null
            // means no state is carried between the two calls.
            return null;
        }

        /// <summary>
        /// Add tracing messages when sending the response.
        /// </summary>
        /// <param name="reply">WS Request message</param>
        /// <param name="correlationState">Service correlation</param>
        public void BeforeSendReply(ref System.ServiceModel.Channels.Message reply, object correlationState) {

            // Tracing needs a reply to print, so a null reply (one-way operation) is skipped.
            if (reply == null) {
                return;
            }

            Console.WriteLine("++++++++++ STSDispatchInspector.BeforeSendReply ++++++++++");
            Console.WriteLine("{0}", reply.ToString());
            Console.WriteLine("---------- STSDispatchInspector.BeforeSendReply ----------");
        }
    }

    /// <summary>
    /// Custom Behavior for WS clients.
    /// </summary>
    public class STSClientBehavior : IEndpointBehavior {
        private bool m_securityHeader;
        /// <summary>
        /// Null until a caller sets AssertionID; it is copied into the inspector only when
        /// ApplyClientBehavior runs.
        /// </summary>
        private string assertionID = null;

        /// <summary>
        /// Hidden so that callers must choose whether the security header is used.
        /// </summary>
        protected STSClientBehavior() {
        }

        public STSClientBehavior(bool i_securityHeader) {
            m_securityHeader = i_securityHeader;
        }

        public string AssertionID
        {
            get { return assertionID; }
            set { assertionID = value; }
        }

        /// <summary>
        /// Just add tracing messages.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="bindingParameters"></param>
        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) {

            // Tracing only; no binding parameters are added.
            Console.WriteLine("++++++++++ STSClientBehavior.AddBindingParameters ++++++++++");
            Console.WriteLine("{0}", endpoint);
            Console.WriteLine("---------- STSClientBehavior.AddBindingParameters ----------");
        }

        /// <summary>
        /// Based on the interface in WCF, register Message Inspector for clients.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="clientRuntime"></param>
        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) {
            if (clientRuntime == null) {
                throw new ArgumentNullException("clientRuntime");
            }

            // AssertionID and SecurityHeader are read once, at this point. Changing them on this
            // behavior after the channel is built does not reach an inspector that already exists.
            STSClientInspector stsClientInspector = new STSClientInspector();
            stsClientInspector.AssertionID = assertionID;
            stsClientInspector.SecurityHeader = m_securityHeader;
            clientRuntime.MessageInspectors.Add(stsClientInspector);
            // Every operation on the client gets its own parameter inspector. Null entries in the
            // collection are skipped.
            foreach (ClientOperation clientOperation in clientRuntime.Operations) {
                if (clientOperation != null) {
                    clientOperation.ParameterInspectors.Add(new tempInspector());
                }
            }
        }

        /// <summary>
        /// Based on the interface in WCF, register Message Inspector for dispatching.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="endpointDispatcher"></param>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) {
            // The dispatch side gets a new STSDispatchInspector and a parameter inspector for each
            // operation, the same way the client side does.
            if (endpointDispatcher == null) {
                throw new ArgumentNullException("endpointDispatcher");
            }

            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new STSDispatchInspector());
            foreach (DispatchOperation dispatchOperation in endpointDispatcher.DispatchRuntime.Operations) {
                if (dispatchOperation != null) {
                    dispatchOperation.ParameterInspectors.Add(new tempInspector());
                }
            }
        }

        /// <summary>
        /// Just add data check tracing messages.
        /// </summary>
        /// <param name="endpoint"></param>
        public void Validate(ServiceEndpoint endpoint) {

            // Only traces the endpoint. Nothing is checked, so this never throws.
            Console.WriteLine("++++++++++ STSClientBehavior.Validate ++++++++++");
            Console.WriteLine("{0}", endpoint);
            Console.WriteLine("---------- STSClientBehavior.Validate ----------");
        }
    }
}
