using System;
using System.Runtime.Serialization;
using System.Text;
using System.Web.Services.Protocols;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// <para class="title">
    /// Common service soap exception class<br/>
    /// </para>
    /// </summary>
    [Serializable]
    public class SrvcSoapException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// soap code
        /// </summary> 
        public String SoapCode
        {
            // The value is always one of the SOAP_CODE_* strings when set through the status
            // constructor, and GENERAL otherwise.
            get { return m_SoapCode; }
            // The setter accepts any string, so values outside the SOAP_CODE_* set are possible
            // through it.
            set { m_SoapCode = value; }
        }
        /// <summary>
        /// Defaults to GENERAL, so constructors that take no status still report a defined code.
        /// </summary>
        private String m_SoapCode = SOAP_CODE_GENERAL;

        /// <summary>
        /// SOAP Version Mismatch(code:781)
        /// </summary>
        public static readonly String SOAP_CODE_SOAP_VERSION_INVALID = "Your SOAP Version is Invalid";

        /// <summary>
        /// SOAP Version not understand(code:782)
        /// </summary>
        public static readonly String SOAP_CODE_UNDERSTAND_SOAP_HEADER = "Cannot Understand Soap Header Data";

        /// <summary>
        /// XML Grammar Error(code:783)
        /// </summary>
        public static readonly String SOAP_CODE_XML_GRAMMAR_ERROR = "XML Grammar Error";

        /// <summary>
        /// Service Not Found(code:784)
        /// </summary>
        public static readonly String SOAP_CODE_SERVICE_NOT_FOUND = "Service Not Found";

        /// <summary>
        /// soap grammar error(code:785)
        /// </summary>
        public static readonly String SOAP_CODE_SOAP_GRAMMAR_ERROR = "SOAP Grammar Error";

       /// <summary>
        /// client error(code:754)
        /// </summary>
        public static readonly String SOAP_CODE_CLIENT_ERROR_754 = "Client Error 754";

        /// <summary>
        /// client error(code:854)
        /// </summary>
        public static readonly String SOAP_CODE_CLIENT_ERROR_854 = "Client Error 854";

        /// <summary>
        /// server error(code:849)
        /// </summary>
        public static readonly String SOAP_CODE_SERVER_ERROR_849 = "Server Error 849";
        
        /// <summary>
        /// server error(code:850)
        /// </summary>
        public static readonly String SOAP_CODE_SERVER_ERROR_850 = "Server Error 850";

        /// <summary>
        /// server error(code:855)
        /// </summary>
        public static readonly String SOAP_CODE_SERVER_ERROR_855 = "Server Error 855";

        /// <summary>
        /// server error(code:754)
        /// </summary>
        public static readonly String SOAP_CODE_SERVER_ERROR_754 = "Server Error 754";

        /// <summary>
        /// general(code:ff)
        /// </summary>
        public static readonly String SOAP_CODE_GENERAL = "GENERAL";

        /// <summary>
        /// soap
        /// </summary>
        public static readonly uint errSoap = 0x00000000;

        /// <summary>
        /// Client Error
        /// </summary>
        private static readonly String FAULTSTRING_CLIENT_ERROR = "Client Error";

        /// <summary>
        /// Server Error
        /// </summary>
        private static readonly String FAULTSTRING_SERVER_ERROR = "Server Error";


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcSoapException()
        {
            // errSoap is 0, so the detail code here is 0 and carries no category bits.
            DetailCode = errSoap;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="message">Error message</param>
        public SrvcSoapException(string message)
            : base(message)
        {
            DetailCode = errSoap;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="inner">Inner exception related to current exception</param>
        public SrvcSoapException(string message, Exception inner) :
            base(message, inner)
        {
            DetailCode = errSoap;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="moduleID">Module ID</param>
        /// <param name="extendedCode">Extended error code</param>
        /// <param name="message">Error message</param>
        public SrvcSoapException(uint moduleID, uint extendedCode, string message) :
            base(message)
        {
            DetailCode = (moduleID | extendedCode | errSoap);
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="moduleID">Module ID</param>
        /// <param name="extendedCode">Extended error code</param>
        /// <param name="message">Error message</param>
        /// <param name="inner">Inner exception related to current exception</param>
        public SrvcSoapException(uint moduleID, uint extendedCode, string message, Exception inner) :
            base(message, inner)
        {
            DetailCode = (moduleID | extendedCode | errSoap);
        }


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Serialization context</param>
        protected SrvcSoapException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // The key must match the "SoapCode" name written in GetObjectData, or deserialization
            // fails.
            m_SoapCode = info.GetString("SoapCode");
        }

        /// <summary>
        /// <para>
        /// Detail error code Access to getting
        /// </para>
        /// </summary>
        public uint DetailErrorCode
        {
            // Returns the stored DetailCode, which equals moduleID | extendedCode because errSoap
            // adds no bits.
            get { return base.DetailCode; }
        }

        /// <summary>
        /// <para>
        /// Create common service soap exception from a SOAP exception
        /// </para>
        /// </summary>
        /// <param name="moduleID">Module ID</param>
        /// <param name="extendedCode">Extended error code</param>
        /// <param name="message">Error message</param>
        /// <param name="inner">SOAP exception</param>
        public static SrvcSoapException CreateSrvcSoapException(uint moduleID, uint extendedCode, string message, SoapException inner)
        {
            // inner must be non-null, since its Message is read at once.
            StringBuilder MessageResult = new StringBuilder("[");
            MessageResult.Append(inner.Message);

            // Only an exact, case-sensitive "Client Error" or "Server Error" fault string gets the
            // detail text appended. For these, inner.Detail must be non-null.
            if (inner.Message.Equals(FAULTSTRING_CLIENT_ERROR) || inner.Message.Equals(FAULTSTRING_SERVER_ERROR))
            {
                MessageResult.Append(" ");
                MessageResult.Append(inner.Detail.InnerText);
                MessageResult.Append("]");
                // Resulting message: "[Client Error 754]" followed by the caller's message, when
                // the detail text is "754".
                MessageResult.Append(message);

                // This status string, e.g. "Client Error 754", is matched against the SOAP_CODE_*
                // constants. Unlisted detail values fall to GENERAL.
                StringBuilder innerRefIDMessage = new StringBuilder(inner.Message);
                innerRefIDMessage.Append(" ");
                innerRefIDMessage.Append(inner.Detail.InnerText);

                // The SoapException itself is not kept as the inner exception. Only its text
                // survives.
                return new SrvcSoapException(moduleID, extendedCode, MessageResult.ToString(), innerRefIDMessage.ToString());
            }
            else
            {
                MessageResult.Append("]");
                MessageResult.Append(message);

                // Other fault strings are passed as the status unchanged, so they map to a code
                // only if they equal one of the SOAP_CODE_* texts exactly.
                return new SrvcSoapException(moduleID, extendedCode, MessageResult.ToString(), inner.Message);
            }

        }

        /// <summary>
        /// create server error
        /// </summary>
        public static SrvcSoapException CreateSrverSrvcSoapException(uint moduleID, uint extendedCode, string message)
        {
            // Always tagged with Server Error 754, both in the message prefix and in SoapCode.
            return new SrvcSoapException(moduleID, extendedCode, "[" + SOAP_CODE_SERVER_ERROR_754 + "]" + message, SOAP_CODE_SERVER_ERROR_754);
        }

        /// <summary>
        /// <para>
        /// Constructor with condition that also has Soap Status
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="moduleID">Module ID</param>
        /// <param name="extendedCode">Extended error code</param>
        /// <param name="message">Error message</param>
        /// <param name="Status">SOAP Status response</param>
        public SrvcSoapException(uint moduleID, uint extendedCode, string message, String Status) :
            base(message)
        {
            // errSoap is 0, so the code is moduleID | extendedCode. Example: 0x00010000 |
            // 0x00000100 = 0x00010100.
            DetailCode = (moduleID | extendedCode | errSoap);
            // Runs after DetailCode is set. It only fills SoapCode and leaves the detail code
            // alone.
            AddPropertyExcepStatus(Status);
        }

        /// <summary>
        /// Add operations to record the properties of the status detail is returned from Soap
        /// </summary>
        /// <param name="Status">Status is returned from Soap</param>
        private void AddPropertyExcepStatus(String Status)
        {
            // Comparison is exact and case-sensitive. A null Status matches nothing and ends as
            // GENERAL.
            if (SOAP_CODE_SOAP_VERSION_INVALID.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SOAP_VERSION_INVALID;
            }
            else if (SOAP_CODE_UNDERSTAND_SOAP_HEADER.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_UNDERSTAND_SOAP_HEADER;
            }
            else if (SOAP_CODE_XML_GRAMMAR_ERROR.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_XML_GRAMMAR_ERROR;
            }
            else if (SOAP_CODE_SERVICE_NOT_FOUND.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SERVICE_NOT_FOUND;
            }
            else if (SOAP_CODE_SOAP_GRAMMAR_ERROR.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SOAP_GRAMMAR_ERROR;
            }
            else if (SOAP_CODE_CLIENT_ERROR_754.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_CLIENT_ERROR_754;
            }
            else if (SOAP_CODE_CLIENT_ERROR_854.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_CLIENT_ERROR_854;
            }
            else if (SOAP_CODE_SERVER_ERROR_754.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SERVER_ERROR_754;
            }
            else if (SOAP_CODE_SERVER_ERROR_849.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SERVER_ERROR_849;
            }
            else if (SOAP_CODE_SERVER_ERROR_850.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SERVER_ERROR_850;
            }
            else if (SOAP_CODE_SERVER_ERROR_855.Equals(Status))
            {
                this.SoapCode = SOAP_CODE_SERVER_ERROR_855;
            }
            else
            {
                // Any unrecognized status, including an empty one, maps here.
                SoapCode = SOAP_CODE_GENERAL;
            }
        }

        /// <summary>
        /// <para>
        /// This method is a member of the ISerializable interface.
        /// </para>
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Serialization context</param>
        public override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Written after the base data under the key the deserialization constructor reads.
            // Renaming one side breaks round-tripping.
            info.AddValue("SoapCode", m_SoapCode);
        }
    }

}
