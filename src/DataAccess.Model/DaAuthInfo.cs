using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Class that handles device authentication information
    /// </summary>
	[System.Serializable]
	public class DaAuthInfo : BaseAuthInfo
	{
        /// <summary>
        /// Name of the table to perform backup/restoration
        /// </summary>
		private const string AUTHINFO_TABLENAME = "AuthSetGenDev";

        /// <summary>
        /// Name of the assembly for model class
        /// </summary>
        private const string MODEL_ASSEMBLY = "Valrotro.Dam.DataAccess.Model";

        /// <summary>
        /// Password maximum length
        /// </summary>
        public const int PASSWORD_MAXLENGTH = 256;

        /// <summary>
        /// Account name
        /// </summary>
		private String m_account;

        /// <summary>
        /// Password
        /// </summary>
		private String m_password;


        /// <summary>
        /// Constructor
        /// </summary>
		public DaAuthInfo()
            : base(0, 0)
		{
			// Empty strings rather than null, matching what the checked constructor stores.
			m_account = "";
			m_password = "";
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_userId">User ID</param>
        /// <param name="i_deviceId">Device ID</param>
        /// <param name="i_account">Account</param>
        /// <param name="i_password">Password</param>
        public DaAuthInfo(long i_userId, long i_deviceId, String i_account, String i_password)
            : base(i_userId, i_deviceId)
        {
            // Throws if the account is null
            if (i_account == null)
            {
                throw new ArgumentNullException();
            }

            // Throws if the password maximum length is exceeded
            if (i_password != null && PASSWORD_MAXLENGTH < i_password.Length)
            {
                // A password that is too long raises ArgumentNullException, not ArgumentException,
                // so callers catching by type must handle it as the null case.
                throw new ArgumentNullException();
            }

            // i_account cannot be null at this point, so the fallback applies only to the
            // password.
            m_account = (i_account == null) ? "" : i_account;
            m_password = (i_password == null) ? "" : i_password;
        }


        /// <summary>
        /// Name of the table to perform backup/restoration
        /// </summary>
        public override String AuthInfoTableName
		{
            get
            {
                return AUTHINFO_TABLENAME;
            }
        }

        /// <summary>
        /// Name of the assembly for model class
        /// </summary>
        public override String ModelAssembly
        {
			get
            {
				return MODEL_ASSEMBLY;
            }
        }

        /// <summary>
        /// Property of Account
        /// </summary>
        public String Account
        {
			get
			{
				return m_account;
			}
			set
			{
				// The setters skip the constructor checks, so null or longer than
				// PASSWORD_MAXLENGTH values can be stored here.
				m_account = value;
			}
        }

        /// <summary>
        /// Property of Password
        /// </summary>
        public String Password
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
            }
        }
	}
}
