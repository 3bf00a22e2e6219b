using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Category 5 is shared with several sibling types, so callers must distinguish by type.
    /// </summary>
    [Serializable]
    public class SrvcDBConcurrencyException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcDBConcurrencyException()
        {
            // The parameterless form carries only category 5, with no module bits.
            DetailCode = 5u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        public SrvcDBConcurrencyException(string i_message)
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
        public SrvcDBConcurrencyException(string i_message, Exception i_inner) :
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
        public SrvcDBConcurrencyException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // Bitwise OR of the parts. Example: module 0x00030000 | ext 0x00000400 | 5 =
            // 0x00030405. Overlapping low bits in the extended code blur with 5.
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
        public SrvcDBConcurrencyException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same code as the three-argument form. The inner exception does not affect it.
            DetailCode = i_moduleID | i_extendedCode | 5u;
        }


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcDBConcurrencyException(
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
            // Returns the stored DetailCode as set by the constructors.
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
            // The base data is the whole serialized state of this type.
            base.GetObjectData(info, context);
        }
    }
}
