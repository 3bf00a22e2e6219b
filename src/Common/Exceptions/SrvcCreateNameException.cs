using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Category 5 is shared by many types in this namespace, including create-name, DB concurrency,
    /// empty data and encryption.
    /// </summary>
    [Serializable]
    public class SrvcCreateNameException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcCreateNameException()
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
        public SrvcCreateNameException(string i_message)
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
        public SrvcCreateNameException(string i_message, Exception i_inner) :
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
        public SrvcCreateNameException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // The parts are combined with bitwise OR. 5 sets bits 0 and 2, so an extended code
            // using those bits cannot be read back apart from the category. Example: 0x00020000 |
            // 0x00000300 | 5 = 0x00020305.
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
        public SrvcCreateNameException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same composition as the three-argument form, whatever inner exception is passed.
            DetailCode = i_moduleID | i_extendedCode | 5u;
        }


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcCreateNameException(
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
            // No extra state beyond the base data is written.
            base.GetObjectData(info, context);
        }
    }
}
