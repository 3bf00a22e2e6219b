using System;
using System.Runtime.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Class to SrvcValidateException
    /// </summary>
    [Serializable]
    public class SrvcValidateException : SrvcException, ISerializable
    {
        #region [Private Menber]
        /// <summary>
        /// Holds the validation reasons handed to the five-argument constructor; the other
        /// constructors leave it unset, so it is null unless the setter is used.
        /// </summary>
        private Reasons m_reasons;
        #endregion

        #region [Public Properties]

        /// <summary>
        /// This property to set Reasons
        /// </summary>
        public Reasons Reasons
        {
            // Can return null when the exception was built without reasons, so callers should
            // check before reading it.
            get { return m_reasons; }
            // The setter replaces the reasons object as a whole; the exception keeps the reference
            // it is given rather than copying it.
            set { m_reasons = value; }
        }

        #endregion

        #region [Constructor]

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        public SrvcValidateException()
        {
            // Set the validation error detail code in the base SrvcException.
            base.DetailCode = 6u;
        }

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        /// <param name="i_message"></param>
        public SrvcValidateException(string i_message)
            : base(i_message)
        {
            // Set the validation error detail code in the base SrvcException.
            base.DetailCode = 6u;
        }

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcValidateException(string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // Set the validation error detail code in the base SrvcException.
            base.DetailCode = 6u;
        }

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        public SrvcValidateException(uint i_moduleID, uint i_extendedCode, string i_message)
            : base(i_message)
        {
            // OVWR the validation error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 6u;
        }

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcValidateException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // OVWR the validation error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 6u;
        }

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        /// <param name="i_reasons"></param>
        public SrvcValidateException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner, Reasons i_reasons)
            : base(i_message, i_inner)
        {
            // OVWR the validation error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 6u;

            // For Reasons
            m_reasons = i_reasons;
        }

        /// <summary>
        /// Constructor to SrvcValidateException
        /// </summary>
        /// <param name="i_info"></param>
        /// <param name="i_context"></param>
        protected SrvcValidateException(SerializationInfo i_info, StreamingContext i_context)
            : base(i_info, i_context)
        {
            // Reads the entry under the same key that GetObjectData writes, so renaming
            // RELATIONSTRING_REASON breaks deserialising exceptions that were serialised earlier.
            // The Reasons type must itself be serializable for this round trip to work.
            m_reasons = (Reasons)i_info.GetValue(RELATIONSTRING_REASON, typeof(Reasons));
        }

        #endregion

        #region [Property]

        /// <summary>
        /// Gets the error message code supplied to the constructor.
        /// </summary>
        public UInt32 DetailErrorCode
        {
            // Returns the value combined by the constructor. For example, module 0x100 and
            // extended code 0x20 give 0x100 | 0x20 | 6 = 0x126. Because OR only sets bits, an
            // argument that overlaps the low bits can change the 6 without any error.
            get { return base.DetailCode; }
        }
        #endregion

        #region [Public Function]

        /// <summary>
        /// This function to GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data has to be written first so that the message, inner exception and
            // detail code survive the round trip along with the reasons.
            base.GetObjectData(info, context);
            // Writes a null value when no reasons were set, and the deserialising constructor then
            // reads it back as null.
            info.AddValue(RELATIONSTRING_REASON, m_reasons);
        }

        #endregion

        #region [Constant Definition]

        /// <summary>Relation String (Reason)</summary>
        private static readonly string RELATIONSTRING_REASON = "Reason";

        #endregion
    }
}
