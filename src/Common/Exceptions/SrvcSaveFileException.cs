using System;
using System.Runtime.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Class to SrvcSaveFileException
    /// </summary>
    [Serializable]
    public class SrvcSaveFileException : SrvcException, ISerializable
    {
        #region [Constructor]

        /// <summary>
        /// Constructor to SrvcSaveFileException
        /// </summary>
        public SrvcSaveFileException()
        {
            // Set the error detail code in the base SrvcException.
            base.DetailCode = 5u;
        }

        /// <summary>
        /// Constructor to SrvcSaveFileException
        /// </summary>
        /// <param name="i_message"></param>
        public SrvcSaveFileException(string i_message)
            : base(i_message)
        {
            // Set the error detail code in the base SrvcException.
            base.DetailCode = 5u;
        }

        /// <summary>
        /// Constructor to SrvcSaveFileException
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcSaveFileException(string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // Set the error detail code in the base SrvcException.
            base.DetailCode = 5u;
        }

        /// <summary>
        /// Constructor to SrvcSaveFileException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        public SrvcSaveFileException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message)
            : base(i_message)
        {
            // OVWR the error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 5u;
        }

        /// <summary>
        /// Constructor to SrvcSaveFileException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcSaveFileException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // OVWR the error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 5u;
        }

        /// <summary>
        /// Constructor to SrvcSaveFileException
        /// </summary>
        /// <param name="i_info"></param>
        /// <param name="i_context"></param>
        protected SrvcSaveFileException(SerializationInfo i_info, StreamingContext i_context)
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
            // Returns i_moduleID | i_extendedCode | 5, the same detail code value the serialize
            // and migrate exceptions use, so this code alone does not tell them apart.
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
            // There are no extra fields, so the base data is all that is serialised.
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
