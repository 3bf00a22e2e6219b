using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Class to SrvcRegisterdArchiveException
    /// </summary>
    [Serializable]
    public class SrvcRegisterdArchiveException : SrvcException, ISerializable
    {
        #region [Private Menber]

        /// <summary>
        /// Starts as an empty list, so it is non-null unless a null is passed to the setter or the
        /// five-argument constructor.
        /// </summary>
        private List<string> m_registerdArchiveList = new List<string>();

        #endregion

        #region [Public Properties]

        /// <summary>
        /// This property use to get/setRegisterdArchiveList
        /// </summary>
        public List<string> RegisterdArchiveList
        {
            // Returns the stored list itself, so changes a caller makes to it show up in the
            // exception.
            get { return m_registerdArchiveList; }
            // Accepts null, which would break a caller that relies on the empty-list default.
            set { m_registerdArchiveList = value; }
        }

        #endregion

        #region [Constructor]

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        public SrvcRegisterdArchiveException()
        {
            // Set the validation error detail code in the base SrvcException.
            base.DetailCode = 6u;
        }

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        /// <param name="i_message"></param>
        public SrvcRegisterdArchiveException(string i_message)
            : base(i_message)
        {
            // Set the validation error detail code in the base SrvcException.
            base.DetailCode = 6u;
        }

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcRegisterdArchiveException(string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // Set the validation error detail code in the base SrvcException.
            base.DetailCode = 6u;
        }

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        public SrvcRegisterdArchiveException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message)
            : base(i_message)
        {
            // OVWR the validation error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 6u;
        }

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcRegisterdArchiveException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // OVWR the validation error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 6u;
        }

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        /// <param name="i_registerdArchiveName"></param>
        public SrvcRegisterdArchiveException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message, Exception i_inner, List<string> i_registerdArchiveName)
            : base(i_message, i_inner)
        {
            // OVWR the validation error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 6u;

            // For RegisterdArchiveName
            m_registerdArchiveList = i_registerdArchiveName;
        }

        /// <summary>
        /// Constructor to SrvcRegisterdArchiveException
        /// </summary>
        /// <param name="i_info"></param>
        /// <param name="i_context"></param>
        protected SrvcRegisterdArchiveException(SerializationInfo i_info, StreamingContext i_context)
        :base(i_info, i_context)
        {
        }

        #endregion

        #region [Property]

        /// <summary>
        /// Gets the error message code supplied to the constructor.
        /// </summary>
        public UInt32 DetailErrorCode
        {
            // Returns i_moduleID | i_extendedCode | 6, the same detail code value
            // SrvcValidateException uses, so the type has to be checked to tell the two apart.
            get { return base.DetailCode; }
        }
        #endregion

        #region [Public Function]

        /// <summary>
        /// This function - GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The archive list is not written here, so after deserialisation it goes back to its
            // empty initial value.
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
