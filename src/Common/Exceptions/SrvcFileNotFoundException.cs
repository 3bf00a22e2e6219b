using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Category 5 is shared with many sibling types, so the code alone does not identify a missing
    /// file.
    /// </summary>
    [Serializable]
    public class SrvcFileNotFoundException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcFileNotFoundException()
        {
            // The parameterless form carries only category 5.
            DetailCode = 5u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        public SrvcFileNotFoundException(string i_message)
            : base(i_message)
        {
            DetailCode = 5u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        /// <param name="i_inner">Inner exception related to current exception</param>
        public SrvcFileNotFoundException(string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            DetailCode = 5u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        public SrvcFileNotFoundException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // Bitwise OR. Example: 0x00030000 | 0x00000100 | 5 = 0x00030105. An extended code with
            // bit 0 or bit 2 set cannot be told from the category.
            DetailCode = i_moduleID | i_extendedCode | 5u;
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
        public SrvcFileNotFoundException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same composition. The inner exception does not change the code.
            DetailCode = i_moduleID | i_extendedCode | 5u;
        }


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcFileNotFoundException(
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
