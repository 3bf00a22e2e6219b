using System;
using System.Runtime.Serialization;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// <para class="title">
    /// Common service threadpool exception class<br/>
    /// </para>
    /// </summary>
    [Serializable]
    public class SrvcThreadPoolException : Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException , ISerializable
    {
        private object m_tempobject;

        /// <summary>
        /// The ICommand Temp
        /// </summary>
        public object Tempobject
        {
            // The value is whatever was passed to the command constructor, and null for every
            // other constructor.
            get { return m_tempobject; }
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        public SrvcThreadPoolException()
        {
            // Category 2 is shared with SrvcNoSuchKeyException, so distinguish the two by type.
            DetailCode = 2u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        public SrvcThreadPoolException(string i_message)
            : base(i_message)
        {
            DetailCode = 2u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_message">Error message</param>
        /// <param name="i_inner">Inner exception related to current exception</param>
        public SrvcThreadPoolException(string i_message, Exception i_inner):
            base(i_message, i_inner)
        {
            DetailCode = 2u;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        public SrvcThreadPoolException(uint i_moduleID, uint i_extendedCode, string i_message) :
            base(i_message)
        {
            // Bitwise OR. Example: 0x00010000 | 0x00000100 | 2 = 0x00010102.
            DetailCode = i_moduleID | i_extendedCode | 2u;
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
        public SrvcThreadPoolException(uint i_moduleID, uint i_extendedCode, string i_message, Exception i_inner) :
            base(i_message, i_inner)
        {
            // Same composition. Tempobject stays null with this overload.
            DetailCode = i_moduleID | i_extendedCode | 2u;
        }

        /// <summary>
        /// <para>
        /// Class constructor with ICommand
        /// </para>
        /// </summary>
        /// <param name="i_moduleID">Module ID</param>
        /// <param name="i_extendedCode">Extended error code</param>
        /// <param name="i_message">Error message</param>
        /// <param name="i_icommand">Icommand Object</param>
        public SrvcThreadPoolException(uint i_moduleID, uint i_extendedCode, string i_message, object i_icommand) :
            base(i_message)
        {
            // When an Exception is passed as the fourth argument, C# overload resolution picks the
            // inner-exception constructor instead, so the object lands here only for non-Exception
            // arguments.
            DetailCode = i_moduleID | i_extendedCode | 2u;
            // The object is held as given. Tempobject exposes the same reference.
            m_tempobject = i_icommand;
        }

        /// <summary>
        /// <para>
        /// Class constructor
        /// </para>
        /// </summary>
        /// <param name="i_info">Serialization information</param>
        /// <param name="i_context">Serialization context</param>
        protected SrvcThreadPoolException(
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
            // Only the base data is written. Tempobject is left out.
            base.GetObjectData(info, context);
        }
    }
}
