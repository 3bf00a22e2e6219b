/*
 * Turns network failures into this plugin's service exception type, with a text WebCode that names
 * the failure. CreateSrvcWebException takes a System.Net.WebException and picks a status text.
 * That text is the WebExceptionStatus name, except for a ProtocolError that carries a response,
 * where the HttpStatusCode name of that response is used instead. The text is prefixed in brackets
 * to the message and passed to the private constructor, which builds DetailCode and maps the text
 * onto WebCode through AddPropertyExcepStatus. WebCode starts as "GENERAL", and GetObjectData and
 * the protected constructor carry it through serialization under the key "WebCode".
 */
using System;
using System.Text;
using System.Net;
using System.Runtime.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Class to SrvcWebException
    /// </summary>
    [Serializable]
    public class SrvcWebException : SrvcException, ISerializable
    {
        #region [Public Menber]

        /// <summary>Web code CONNECT_FAILURE</summary>
        public static readonly string WEB_CODE_CONNECT_FAILURE = WebExceptionStatus.ConnectFailure.ToString();

        /// <summary>Web code CONNECTION_CLOSED</summary>
        public static readonly string WEB_CODE_CONNECTION_CLOSED = WebExceptionStatus.ConnectionClosed.ToString();

        /// <summary>Web code KEEPALIVE_FAILURE</summary>
        public static readonly string WEB_CODE_KEEPALIVE_FAILURE = WebExceptionStatus.KeepAliveFailure.ToString();

        /// <summary>Web code MESSAGE_LENGTLIMIT_EXCEEDED</summary>
        public static readonly string WEB_CODE_MESSAGE_LENGTLIMIT_EXCEEDED = WebExceptionStatus.MessageLengthLimitExceeded.ToString();

        /// <summary>Web code NAMERESOLUTION_FAILURE</summary>
        public static readonly string WEB_CODE_NAMERESOLUTION_FAILURE = WebExceptionStatus.NameResolutionFailure.ToString();

        /// <summary>Web code PENDING</summary>
        public static readonly string WEB_CODE_PENDING = WebExceptionStatus.Pending.ToString();

        /// <summary>Web code PIPELINE_FAILURE</summary>
        public static readonly string WEB_CODE_PIPELINE_FAILURE = WebExceptionStatus.PipelineFailure.ToString();

        /// <summary>Web code PROTOCOL_ERROR</summary>
        public static readonly string WEB_CODE_PROTOCOL_ERROR = WebExceptionStatus.ProtocolError.ToString();

        /// <summary>Web code PROXYNAMERESOLUTION_FAILURE</summary>
        public static readonly string WEB_CODE_PROXYNAMERESOLUTION_FAILURE = WebExceptionStatus.ProxyNameResolutionFailure.ToString();

        /// <summary>Web code RECEIVE_FAILURE</summary>
        public static readonly string WEB_CODE_RECEIVE_FAILURE = WebExceptionStatus.ReceiveFailure.ToString();

        /// <summary>Web code REQUEST_CANCELED</summary>
        public static readonly string WEB_CODE_REQUEST_CANCELED = WebExceptionStatus.RequestCanceled.ToString();

        /// <summary>Web code SECURECHANNEL_FAILURE</summary>
        public static readonly string WEB_CODE_SECURECHANNEL_FAILURE = WebExceptionStatus.SecureChannelFailure.ToString();

        /// <summary>Web code SEND_FAILURE</summary>
        public static readonly string WEB_CODE_SEND_FAILURE = WebExceptionStatus.SendFailure.ToString();

        /// <summary>Web code SERVERPROTOCOL_VIOLATION</summary>
        public static readonly string WEB_CODE_SERVERPROTOCOL_VIOLATION = WebExceptionStatus.ServerProtocolViolation.ToString();

        /// <summary>Web code TIMEOUT</summary>
        public static readonly string WEB_CODE_TIMEOUT = WebExceptionStatus.Timeout.ToString();

        /// <summary>Web code TRUST_FAILURE</summary>
        public static readonly string WEB_CODE_TRUST_FAILURE = WebExceptionStatus.TrustFailure.ToString();

        /// <summary>Web code UNKNOWN_ERROR</summary>
        public static readonly string WEB_CODE_UNKNOWN_ERROR = WebExceptionStatus.UnknownError.ToString();

        /// <summary>Web code HTTP_STATUS_502</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_502 = HttpStatusCode.BadGateway.ToString();

        /// <summary>Web code BAD_REQUEST</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_400 = HttpStatusCode.BadRequest.ToString();

        /// <summary>Web code CONFLICT</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_409 = HttpStatusCode.Conflict.ToString();

        /// <summary>Web code EXPECTATIONFAILED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_417 = HttpStatusCode.ExpectationFailed.ToString();

        /// <summary>Web code FORBIDDEN</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_403 = HttpStatusCode.Forbidden.ToString();

        /// <summary>Web code GATEWAYTIMEOUT</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_504 = HttpStatusCode.GatewayTimeout.ToString();

        /// <summary>Web code GONE</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_410 = HttpStatusCode.Gone.ToString();

        /// <summary>Web code HTTPVERSIONNOTSUPPORTED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_505 = HttpStatusCode.HttpVersionNotSupported.ToString();

        /// <summary>Web code INTERNALSERVER_ERROR</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_500 = HttpStatusCode.InternalServerError.ToString();

        /// <summary>Web code LENGTH_REQUIRED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_411 = HttpStatusCode.LengthRequired.ToString();

        /// <summary>Web code METHODNOTALLOWED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_405 = HttpStatusCode.MethodNotAllowed.ToString();

        /// <summary>Web code NOTACCEPTABLE</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_406 = HttpStatusCode.NotAcceptable.ToString();

        /// <summary>Web code NOTFOUND</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_404 = HttpStatusCode.NotFound.ToString();

        /// <summary>Web code NOTIMPLEMENTED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_501 = HttpStatusCode.NotImplemented.ToString();

        /// <summary>Web code PAYMENTREQUIRED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_402 = HttpStatusCode.PaymentRequired.ToString();

        /// <summary>Web code PRECONDITIONFAILED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_412 = HttpStatusCode.PreconditionFailed.ToString();

        /// <summary>Web code PROXYAUTHENTICATIONREQUIRED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_407 = HttpStatusCode.ProxyAuthenticationRequired.ToString();

        /// <summary>Web code REQUESTEDRANGENOTSATISFIABLE</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_416 = HttpStatusCode.RequestedRangeNotSatisfiable.ToString();

        /// <summary>Web code REQUESTENTITYTOOLARGE</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_413 = HttpStatusCode.RequestEntityTooLarge.ToString();

        /// <summary>Web code REQUESTTIMEOUT</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_408 = HttpStatusCode.RequestTimeout.ToString();

        /// <summary>Web code REQUESTURITOOLONG</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_414 = HttpStatusCode.RequestUriTooLong.ToString();

        /// <summary>Web code SERVICEUNAVAILABLE</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_503 = HttpStatusCode.ServiceUnavailable.ToString();

        /// <summary>Web code UNAUTHORIZED</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_401 = HttpStatusCode.Unauthorized.ToString();

        /// <summary>Web code UNSUPPORTEDMEDIATYPE</summary>
        public static readonly string WEB_CODE_HTTP_STATUS_415 = HttpStatusCode.UnsupportedMediaType.ToString();

        /// <summary>Web code GENERAL</summary>
        public static readonly string WEB_CODE_GENERAL = "GENERAL";

        /// <summary>Error of a web</summary>
        public static readonly uint errWeb = 0;

        /// <summary>
        /// Acquires or sets web code.
        /// </summary>
        public string WebCode
        {
            // Returns "GENERAL" for anything built with the public constructors, because only the
            // factory path and deserialization assign another value.
            get { return m_WebCode; }
            // Any string is accepted here, with no check against the WEB_CODE_ constants.
            // AddPropertyExcepStatus only ever passes one of those constants.
            set { m_WebCode = value; }
        }

        #endregion

        #region [Private Menber]

        /// <summary>
        /// The initializer runs before every constructor body. Exceptions created without a status
        /// therefore report GENERAL, and the deserialization constructor overwrites this default
        /// afterwards.
        /// </summary>
        private string m_WebCode = WEB_CODE_GENERAL;

        #endregion

        #region [Constructor]

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        public SrvcWebException()
        {
            // Set the error detail code base ERR_WEB in the base SrvcException.
            base.DetailCode = errWeb;
        }

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        /// <param name="message"></param>
        public SrvcWebException(string message)
            : base(message)
        {
            // Set the error detail code base ERR_WEB in the base SrvcException.
            base.DetailCode = errWeb;
        }

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public SrvcWebException(string message, Exception inner)
            : base(message, inner)
        {
            // Set the error detail code base ERR_WEB in the base SrvcException.
            base.DetailCode = errWeb;
        }

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="extendedCode"></param>
        /// <param name="message"></param>
        public SrvcWebException(UInt32 moduleID, UInt32 extendedCode, string message)
            : base(message)
        {
            // OVWR the ERR_WEB error with the given module id's and extended code.
            base.DetailCode = moduleID | extendedCode | errWeb;
        }

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="extendedCode"></param>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public SrvcWebException(UInt32 moduleID, UInt32 extendedCode, string message, Exception inner)
            : base(message, inner)
        {
            // OVWR the ERR_WEB error with the given module id's and extended code.
            base.DetailCode = moduleID | extendedCode | errWeb;
        }

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SrvcWebException(SerializationInfo info, StreamingContext context)
        :base(info, context)
        {
            // The key must match the one written in GetObjectData. SerializationInfo.GetString
            // throws a SerializationException if the data has no "WebCode" entry, so data written
            // without that key cannot be read back through this constructor.
            m_WebCode = info.GetString("WebCode");
        }


        #endregion


        #region [Property]

        /// <summary>
        /// Gets the error message code supplied to the constructor.
        /// </summary>
        /// <value></value>
        /// <returns>UInt32</returns>
        public UInt32 DetailErrorCode
        {
            // Reads the code already combined in the constructors. For the constructors without
            // module or extended codes this is errWeb, which is 0.
            get
            {
                // With the code constructors, for example moduleID 0x100 and extendedCode 0x2,
                // this returns 0x100 | 0x2 | 0 = 0x102, since OR with errWeb (0) adds no bits.
                return base.DetailCode;
            }
        }
        #endregion

        #region [Public Function]

        /// <summary>
        /// This function for get SrvcWebException information and create SrvcWebException
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="extendedCode"></param>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <returns>SrvcWebException</returns>
        public static SrvcWebException CreateSrvcWebException(uint moduleID, uint extendedCode, string message, System.Net.WebException inner)
        {
            //It branches in accordance with WebExceptionStatus.
            if (inner.Status != System.Net.WebExceptionStatus.ProtocolError)
            {
                // Covers every status except ProtocolError. For example, a Timeout gives the
                // message "[Timeout]" + message and the status text "Timeout", which becomes
                // WebCode WEB_CODE_TIMEOUT. The caller must pass a non-null inner, because
                // inner.Status is read before any null check.
                return new SrvcWebException(moduleID, extendedCode, "[" + inner.Status + "]" + message, inner, inner.Status.ToString());
            }
            else
            {
                // A ProtocolError usually arrives with the server's response. When it does not,
                // there is no HTTP status to read, so the general status is used below.
                if (inner.Response != null)
                {
                    // The response is cast to HttpWebResponse, so a response of another type
                    // throws InvalidCastException here. For example, a 404 reply gives
                    // "[NotFound]" + message and the status text "NotFound", which maps to
                    // WEB_CODE_HTTP_STATUS_404. An HTTP status not listed in
                    // AddPropertyExcepStatus ends up as GENERAL.
                    return new SrvcWebException(moduleID, extendedCode, "[" + ((HttpWebResponse)inner.Response).StatusCode + "]" + message, inner, ((HttpWebResponse)inner.Response).StatusCode.ToString());
                }
                else
                {
                    // With no response the status text is "ProtocolError", so the message becomes
                    // "[ProtocolError]" + message and WebCode becomes WEB_CODE_PROTOCOL_ERROR.
                    return new SrvcWebException(moduleID, extendedCode, "[" + inner.Status + "]" + message, inner, inner.Status.ToString());
                }
            }
        }

        /// <summary>
        /// Constructor to SrvcWebException
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="extendedCode"></param>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="Status"></param>
        private SrvcWebException(UInt32 moduleID, UInt32 extendedCode, string message, WebException inner, string Status)
            : base(message, inner)
        {
            // OVWR the ERR_WEB error with the given module id's and extended code.
            base.DetailCode = moduleID | extendedCode | errWeb;

            // For Error
            AddPropertyExcepStatus(Status);
        }

        // For Error
        /// <summary>
        /// This function for add web exception status
        /// </summary>
        /// <param name="Status"></param>
        private void AddPropertyExcepStatus(string Status)
        {
            //WebExceptionStatus
            if (WEB_CODE_CONNECT_FAILURE == Status)
            {
                // Each branch compares Status with one constant using case-sensitive ordinal
                // string equality. On a match it stores that same constant, so in effect WebCode =
                // Status whenever Status is one of the listed names.
                this.WebCode = WEB_CODE_CONNECT_FAILURE;
                // Returning at once keeps the GENERAL fallback at the end from overwriting a
                // matched value. No two constants share a name, so the first match is also the
                // only one.
                return;
            }
            if (WEB_CODE_CONNECTION_CLOSED == Status)
            {
                this.WebCode = WEB_CODE_CONNECTION_CLOSED;
                return;
            }
            if (WEB_CODE_KEEPALIVE_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_KEEPALIVE_FAILURE;
                return;
            }
            if (WEB_CODE_MESSAGE_LENGTLIMIT_EXCEEDED == Status)
            {
                this.WebCode = WEB_CODE_MESSAGE_LENGTLIMIT_EXCEEDED;
                return;
            }
            if (WEB_CODE_NAMERESOLUTION_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_NAMERESOLUTION_FAILURE;
                return;
            }
            if (WEB_CODE_PENDING == Status)
            {
                this.WebCode = WEB_CODE_PENDING;
                return;
            }
            if (WEB_CODE_PIPELINE_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_PIPELINE_FAILURE;
                return;
            }
            if (WEB_CODE_PROTOCOL_ERROR == Status)
            {
                // Reached only when a ProtocolError had no response object. With a response, the
                // factory passes the HTTP status name instead.
                this.WebCode = WEB_CODE_PROTOCOL_ERROR;
                return;
            }
            if (WEB_CODE_PROXYNAMERESOLUTION_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_PROXYNAMERESOLUTION_FAILURE;
                return;
            }
            if (WEB_CODE_RECEIVE_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_RECEIVE_FAILURE;
                return;
            }
            if (WEB_CODE_REQUEST_CANCELED == Status)
            {
                this.WebCode = WEB_CODE_REQUEST_CANCELED;
                return;
            }
            if (WEB_CODE_SECURECHANNEL_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_SECURECHANNEL_FAILURE;
                return;
            }
            if (WEB_CODE_SEND_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_SEND_FAILURE;
                return;
            }
            if (WEB_CODE_SERVERPROTOCOL_VIOLATION == Status)
            {
                this.WebCode = WEB_CODE_SERVERPROTOCOL_VIOLATION;
                return;
            }
            if (WEB_CODE_TIMEOUT == Status)
            {
                // This is the WebExceptionStatus name "Timeout". The HTTP names "RequestTimeout"
                // (408) and "GatewayTimeout" (504) differ from it, so each maps to its own
                // constant.
                this.WebCode = WEB_CODE_TIMEOUT;
                return;
            }
            if (WEB_CODE_TRUST_FAILURE == Status)
            {
                this.WebCode = WEB_CODE_TRUST_FAILURE;
                return;
            }
            if (WEB_CODE_UNKNOWN_ERROR == Status)
            {
                // WebExceptionStatus values with no branch of their own, such as Success or the
                // cache and proxy prohibition statuses, skip every test and end as GENERAL.
                this.WebCode = WEB_CODE_UNKNOWN_ERROR;
                return;
            }

            //HttpStatusCode
            if (WEB_CODE_HTTP_STATUS_400 == Status)
            {
                // From here on, Status comes from HttpStatusCode.ToString() of the response, so it
                // is an enum name like "BadRequest" and not a number like "400".
                this.WebCode = WEB_CODE_HTTP_STATUS_400;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_401 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_401;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_402 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_402;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_403 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_403;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_404 == Status)
            {
                // "NotFound" is the text produced for a 404 reply, so this branch gives WebCode
                // the same string as WEB_CODE_HTTP_STATUS_404.
                this.WebCode = WEB_CODE_HTTP_STATUS_404;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_405 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_405;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_406 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_406;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_407 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_407;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_408 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_408;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_409 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_409;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_410 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_410;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_411 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_411;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_412 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_412;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_413 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_413;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_414 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_414;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_415 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_415;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_416 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_416;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_417 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_417;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_500 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_500;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_501 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_501;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_502 == Status)
            {
                // The constants are tested in ascending numeric order, not in their declaration
                // order. Order has no effect on the result, because every name is distinct.
                this.WebCode = WEB_CODE_HTTP_STATUS_502;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_503 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_503;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_504 == Status)
            {
                this.WebCode = WEB_CODE_HTTP_STATUS_504;
                return;
            }
            if (WEB_CODE_HTTP_STATUS_505 == Status)
            {
                // This is the last HTTP name checked. Informational, success and redirect codes,
                // and any 4xx or 5xx code outside 400-417 and 500-505, fall through to the line
                // below.
                this.WebCode = WEB_CODE_HTTP_STATUS_505;
                return;
            }
           
            // Fallback for any text that no branch matched, including unlisted HTTP statuses. This
            // is the same value the field held before the call.
            this.WebCode = WEB_CODE_GENERAL;
        }

        /// <summary>
        /// This function to GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own entries first, then WebCode is added. The protected
            // constructor reads them back in the same way: the base part first, then "WebCode".
            base.GetObjectData(info, context);
            // This key must stay in step with the GetString call in the deserialization
            // constructor. Renaming one without the other makes deserialization throw.
            info.AddValue("WebCode", m_WebCode);
        }


        #endregion
    }
}
