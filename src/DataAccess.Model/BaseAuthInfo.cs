using System;
using Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Class that is the infrastructure for the class that handles authentication information
    /// </summary>
    [Serializable]
    public abstract class BaseAuthInfo : ISerializableAuthenticationInformation
    {
        /// <summary>
        /// UserID
        /// </summary>
        private long m_userId = 0;

        /// <summary>
        /// TargetID
        /// </summary>
        private long m_targetId = 0;

        /// <summary>
        /// Name of the table to perform backup/restoration
        /// </summary>
        public abstract String AuthInfoTableName
        {
            get;
        }

        /// <summary>
        /// Name of the assembly for model class
        /// </summary>
        public abstract string ModelAssembly
        {
            get;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseAuthInfo()
        {
            // Nothing to do.
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_userId">User ID</param>
        /// <param name="i_targetId">Target ID</param>
        protected BaseAuthInfo(long i_userId, long i_targetId)
        {
            // Both IDs stay 0 when the protected parameterless constructor is used instead.
            m_userId = i_userId;
            m_targetId = i_targetId;
        }

        /// <summary>
        /// Conversion process when obtaining UserID
        /// </summary>
        /// <param name="i_originalUserId">Original user ID</param>
        /// <returns>Converted user ID</returns>
        public long ImpersonateUserForGet(long i_originalUserId)
        {
            // This returns its input unchanged, so reading through it never alters the stored ID.
            return i_originalUserId;
        }

        /// <summary>
        /// Conversion process in setting UserID
        /// </summary>
        /// <param name="i_originalUserId">Original user ID</param>
        /// <returns>Converted user ID</returns>
        public long ImpersonateUserForSet(long i_originalUserId)
        {
            // Like the get conversion, this returns its input unchanged.
            return i_originalUserId;
        }

        /// <summary>
        /// Property of UserID
        /// </summary>
        public long UserId
        {
            get
            {
                // The read goes through the set conversion; both conversions return their input,
                // so the stored ID comes back as is.
                return ImpersonateUserForSet(m_userId);
            }
            set
            {
                // The setter stores the value directly and skips ImpersonateUserForSet.
                m_userId = value;
            }
        }

        /// <summary>
        /// Property of TargetID
        /// </summary>
        public long TargetId
        {
            get
            {
                return m_targetId;
            }
            set
            {
                m_targetId = value;
            }
        }
    }
}
