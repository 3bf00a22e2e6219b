using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Category 22 appears only on this type among the files here.
    /// </summary>
    [Serializable]
    public class SrvcInvalidCredentialsException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException, ISerializable
    {
        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcInvalidCredentialsException()
        {
            // The parameterless form carries only category 22.
            DetailCode = 22u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        public SrvcInvalidCredentialsException(string i_message)
            : base(i_message)
        {
            DetailCode = 22u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        /// <param name="i_inner">Inner exception related to current exception</param>
        public SrvcInvalidCredentialsException(string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            DetailCode = 22u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        public SrvcInvalidCredentialsException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // Bitwise OR. 22 is 0x16, setting bits 1, 2 and 4. Example: 0x00010000 | 0x00000100 |
            // 22 = 0x00010116. Extended codes must leave bits 0–4 clear to stay separable.
            DetailCode = i_moduleID | i_extendedCode | 22u;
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
        public SrvcInvalidCredentialsException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same composition whatever inner exception is passed.
            DetailCode = i_moduleID | i_extendedCode | 22u;
        }


        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcInvalidCredentialsException(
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
            // The base data is the whole serialized state of this type.
            base.GetObjectData(info, context);
        }
    }
}
