using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Category 3 is shared with SrvcNoTargetAppException, so the code alone cannot separate the
    /// two.
    /// </summary>
    [Serializable]
    public class SrvcFileFormatException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcFileFormatException()
        {
            // The parameterless form carries only category 3.
            DetailCode = 3u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        public SrvcFileFormatException(string i_message)
            : base(i_message)
        {
            DetailCode = 3u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        /// <param name="i_inner">Inner exception related to current exception</param>
        public SrvcFileFormatException(string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            DetailCode = 3u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        public SrvcFileFormatException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // Bitwise OR. 3 sets bits 0 and 1. Example: 0x00010000 | 0x00000100 | 3 = 0x00010103.
            // Extended bits 0–1 would merge with the category.
            DetailCode = i_moduleID | i_extendedCode | 3u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        /// <param name="i_inner">Inner exception related to current exception</param>
        public SrvcFileFormatException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same composition. The inner exception is not reflected in the code.
            DetailCode = i_moduleID | i_extendedCode | 3u;
        }


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcFileFormatException(
            SerializationInfo i_info,
            StreamingContext i_context)
            : base(i_info, i_context)
        {
        }

        /// <summary>
        /// <para>
        /// Detail error code Access to getting
        /// </para>
        /// </summary>
        public uint DetailErrorCode
        {
            // Returns the stored DetailCode.
            get { return base.DetailCode; }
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
            // No own fields, so only the base data is serialized.
            base.GetObjectData(info, context);
        }
    }
}
