using System;
using System.Runtime.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
    /// <summary>
    /// Class to SrvcMigrateException
    /// </summary>
    [Serializable]
    public class SrvcMigrateException : SrvcException, ISerializable
    {
        #region [Private Menber]

        /// <summary>
        /// Set only by the five-argument constructor or the setter; otherwise it holds the default
        /// value of ExecuteMigrateVersion.
        /// </summary>
        private ExecuteMigrateVersion m_executeMigrateVersion;

        #endregion

        #region [Public Properties]

        /// <summary>
        /// This property to set ExecuteMigrateVersion
        /// </summary>
        public ExecuteMigrateVersion ExecuteMigrateVersion
        {
            // When the exception was not built with a version, the caller gets that default value
            // back.
            get { return m_executeMigrateVersion; }
            // Replaces the stored version without changing the detail code.
            set { m_executeMigrateVersion = value; }
        }

        #endregion

        #region [Constructor]

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        public SrvcMigrateException()
        {
            // Set the error detail code in the base SrvcException.
            base.DetailCode = 5u;
        }

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        /// <param name="i_message"></param>
        public SrvcMigrateException(string i_message)
            : base(i_message)
        {
            // Set the error detail code in the base SrvcException.
            base.DetailCode = 5u;
        }

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcMigrateException(string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // Set the error detail code in the base SrvcException.
            base.DetailCode = 5u;
        }

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        public SrvcMigrateException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message)
            : base(i_message)
        {
            // OVWR the error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 5u;
        }

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        public SrvcMigrateException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message, Exception i_inner)
            : base(i_message, i_inner)
        {
            // OVWR the error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 5u;
        }

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        /// <param name="i_moduleID"></param>
        /// <param name="i_extendedCode"></param>
        /// <param name="i_message"></param>
        /// <param name="i_inner"></param>
        /// <param name="i_executeMigrateVersion"></param>
        public SrvcMigrateException(UInt32 i_moduleID, UInt32 i_extendedCode, string i_message, Exception i_inner, ExecuteMigrateVersion i_executeMigrateVersion)
            : base(i_message, i_inner)
        {
            // OVWR the error with the given module id's and extended code.
            base.DetailCode = i_moduleID | i_extendedCode | 5u;

            // For ExecuteMigrateVersion
            m_executeMigrateVersion = i_executeMigrateVersion;
        }

        /// <summary>
        /// Constructor to SrvcMigrateException
        /// </summary>
        /// <param name="i_info"></param>
        /// <param name="i_context"></param>
        protected SrvcMigrateException(SerializationInfo i_info, StreamingContext i_context)
        :base(i_info, i_context)
        {
            // Reads the key written by GetObjectData; renaming RELATIONSTRING_MIGRATEVERSION
            // breaks reading data that was serialised earlier.
            m_executeMigrateVersion = (ExecuteMigrateVersion)i_info.GetValue(RELATIONSTRING_MIGRATEVERSION, typeof(ExecuteMigrateVersion));
        }

        #endregion

        #region [Property]

        /// <summary>
        /// Gets the error message code supplied to the constructor.
        /// </summary>
        public UInt32 DetailErrorCode
        {
            // Returns i_moduleID | i_extendedCode | 5. Module 0x100 with extended code 0x20 gives
            // 0x125.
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
            // The base fields are written before the migrate version so that the base constructor
            // can read back its own entries.
            base.GetObjectData(info, context);
            // The value is stored boxed and cast back to ExecuteMigrateVersion when the exception
            // is deserialised.
            info.AddValue(RELATIONSTRING_MIGRATEVERSION, m_executeMigrateVersion);
        }

        #endregion

        #region [Constant Definition]

        /// <summary>Relation String (ExecuteMigrateVersion)</summary>
        private static readonly string RELATIONSTRING_MIGRATEVERSION = "ExecuteMigrateVersion";

        #endregion
    }
}
