using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// DetailCode category 12 is shared with SrvcTerminatedException, so the code alone cannot tell
    /// these two types apart. Check the type, not only the code.
    /// </summary>
    [Serializable]
    public class SrvcAlreadyExecutingException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcAlreadyExecutingException()
        {
            // The parameterless form carries only category 12, with no module or extended bits.
            DetailCode = 12u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        public SrvcAlreadyExecutingException(string i_message)
            : base(i_message)
        {
            DetailCode = 12u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        /// <param name="i_inner">Inner exception related to current exception</param>
        public SrvcAlreadyExecutingException(string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            DetailCode = 12u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        public SrvcAlreadyExecutingException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // The parts are combined with bitwise OR, not added. The low bits of i_extendedCode
            // should stay clear, or they merge with the 12. Example: 0x00010000 | 0x00000100 | 12
            // = 0x0001010C.
            DetailCode = i_moduleID | i_extendedCode | 12u;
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
        public SrvcAlreadyExecutingException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same composition as the three-argument form. Setting the inner exception does not
            // change the code.
            DetailCode = i_moduleID | i_extendedCode | 12u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcAlreadyExecutingException(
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
            // This reads the same stored DetailCode that every constructor above sets.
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
            // No fields of its own are added, so the base data is the whole serialized state.
            base.GetObjectData(info, context);
        }
    }
}
