using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY {
    /// <summary>
    /// WS-Trust (February 2005) contract that WSTrustClient calls. Every operation sends a raw
    /// message under the action STSClientWrapper builds it with and returns the raw reply.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2005/02/trust")]
    public interface IWSTrust {
        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Issue", ReplyAction = "*")]
        Message IssueSecurityToken(Message request);

        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2005/02/trust/RSTR/Issue", ReplyAction = "*")]
        Message IssueSecurityTokenResponse(Message request);

        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Cancel", ReplyAction = "*")]
        Message CancelSecurityToken(Message request);

        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Renew", ReplyAction = "*")]
        Message RenewSecurityToken(Message request);
    }
}
