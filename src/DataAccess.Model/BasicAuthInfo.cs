using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Class that handles Basic authentication information
    /// </summary>
	[Serializable]
	public class BasicAuthInfo : BaseAuthInfo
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
        /// Account maximum size
        /// </summary>
        private const int ACCOUNT_MAXLENGTH = 256;

        /// <summary>
        /// Password maximum size
        /// </summary>
        private const int PASSWORD_MAXLENGTH = 256;

        /// <summary>
        /// Domain mamimum size
        /// </summary>
        private const int DOMAIN_MAXLENGTH = 256;

        /// <summary>
        /// Account name
        /// </summary>
		private String m_account;

        /// <summary>
        /// Password
        /// </summary>
		private String m_password;

        /// <summary>
        /// Domain name
        /// </summary>
		private String m_domain;


        /// <summary>
        /// Constructor
        /// </summary>
		public BasicAuthInfo()
            : base(0, 0)
		{
			// Empty strings rather than null, so the properties can be read without a null check.
			m_account = "";
			m_password = "";
			m_domain = "";
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_userId">User ID</param>
        /// <param name="i_deviceId">Device ID</param>
        /// <param name="i_account">Account</param>
        /// <param name="i_password">Password</param>
        /// <param name="i_domain">Domain</param>
        public BasicAuthInfo(long i_userId, long i_deviceId, String i_account, String i_password, string i_domain)
            : base(i_userId, i_deviceId)
        {
            // Check the account maximum length
            if(i_account != null && ACCOUNT_MAXLENGTH < i_account.Length)
            {
                // The exception gives no parameter name, so callers cannot tell which of the three
                // values was too long.
                throw new ArgumentException();
            }

            // Check the password
            if (i_password != null && PASSWORD_MAXLENGTH < i_password.Length)
            {
                throw new ArgumentException();
            }

            // Check the domain
            if (i_domain != null && DOMAIN_MAXLENGTH < i_domain.Length)
            {
                throw new ArgumentException();
            }

            // A null argument is stored as an empty string, so a null and an empty value end up
            // the same after construction.
            m_account = (i_account == null) ? "" : i_account;
            m_password = (i_password == null) ? "" : i_password;
            m_domain = (i_domain == null) ? "" : i_domain;
        }


        /// <summary>
        /// Name of the table to perform backup/restoration
        /// </summary>
        public override String AuthInfoTableName
		{
            get
            {
                // This table name is the same one DaAuthInfo returns, so both kinds of record name
                // the same table.
                return AUTHINFO_TABLENAME;
            }
        }

        /// <summary>
        /// Name of assembly for model class
        /// </summary>
        public override string ModelAssembly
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
                // The property setters skip the length and null checks made by the constructor, so
                // values longer than 256 or null can be stored here.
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
        /// <summary>
        /// Property of Domain
        /// </summary>
        public String Domain
        {
            get
            {
                return m_domain;
            }
            set
            {
                m_domain = value;
            }
        }
	}
}
