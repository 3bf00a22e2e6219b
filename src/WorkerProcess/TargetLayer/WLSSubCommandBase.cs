using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF;
using InfoXMLFilePath = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// abstract class for subcommand class.
    /// </summary>
    internal class WLSSubCommandBase : SubCommandBase
    {
        private SecurityToken m_token = null;
		private ApplicationResultType m_authResult;
        private string m_location = string.Empty;

        public WLSSubCommandBase(int i_order)
            : base(i_order)
        {
            SrvcTrace.TraceStart(typeof(WLSSubCommandBase), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
        }

        /// <summary>
        /// SecurityToken class object
        /// </summary>
        public SecurityToken Token
        {
            get
            {
                return m_token;

            }
            set
            {
                m_token = value;
            }
        }

        /// <summary>
        /// Redirect link information of the destination of WCF communication
        /// </summary>
        public string Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }

        /// <summary>
        /// Execution result of Auth10 command [saved]
        /// </summary>
		public ApplicationResultType AuthResult
        {
            get
            {
                return m_authResult;
            }
            set
            {
                m_authResult = value;
            }
        }

        /// <summary>
        /// Set the token information at the time of WCF calling.
        /// </summary>
        /// <param name="i_securityToken">SecurityToken class object</param>
        /// <param name="io_endpoint">ServiceEndpoint class object</param>
        protected void SetSecurityToken(SecurityToken i_securityToken, ServiceEndpoint io_endpoint)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            // Add proxy behavior
            STSClientBehavior sts = new STSClientBehavior(true);
            SamlSecurityToken samlToken = i_securityToken as SamlSecurityToken;
            if (null != samlToken)
            {
                sts.AssertionID = samlToken.Assertion.AssertionId;
            }

            // This adds to the endpoint's behavior collection. Calling it twice on the same
            // endpoint adds a second STSClientBehavior.
            io_endpoint.Behaviors.Add(sts);

        }

        /// <summary>
        /// Set the self-identification in OperationContext class object.
        /// </summary>
        /// <param name="io_oc">OperationContextScope class object</param>
        protected void SetUserAgent(OperationContextScope io_oc)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            // Set identifier
            HttpRequestMessageProperty httpProperty = new HttpRequestMessageProperty();
            // The user agent is built from the CommandBase format constants, with an empty final
            // argument.
            httpProperty.Headers.Add(System.Net.HttpRequestHeader.UserAgent, string.Format(CommandBase.BUILDUA_FORMAT, CommandBase.MATCHUA_FORMAT, CommandBase.BUILD_DATE, string.Empty));
            // This requires an active OperationContextScope on the current thread. Without one,
            // OperationContext.Current is null and this line throws. Adding a second property
            // under the same name in one scope also throws.
            OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, httpProperty);

        }

        /// <summary>
        /// Get the details of the execution result of VerifyPassword method 
        /// </summary>
        /// <param name="i_result">Previous execution result</param>
        /// <returns>Details of execution result</returns>
		protected ApplicationResultType GetVerifyPasswordDetail(ApplicationResultType i_result)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO,
                                SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

			// Any result not listed below collapses to Others, so callers only see the
			// specific authentication failures or a generic system error.
			ApplicationResultType returnResult = ApplicationResultType.Others;

            // Parse the execution result
            switch (i_result)
            {
				//Analyze the execution result to an error status for detailed code
                case ApplicationResultType.VerifyPassword_LocalCredential:
                case ApplicationResultType.VerifyPassword:
                case ApplicationResultType.VerifyPassword_Setting:
                case ApplicationResultType.VerifyPassword_AD:
                case ApplicationResultType.VerifyPassword_DeviceTime:
                case ApplicationResultType.VerifyPassword_LockOutError:
                case ApplicationResultType.VerifyPassword_DomainCredential:
                case ApplicationResultType.VerifyPassword_UnmatchedDomain:
                case ApplicationResultType.VerifyPassword_UnmatchedAuthType:
                    // Only these authentication failures pass through unchanged, so callers can
                    // report the exact sign-in problem.
                    returnResult = i_result;
                    break;
                default:
                    break;
            }

            return returnResult;
        }
    }

}
