/*
 * Carries an SDL account name and password for one user and device; the user and device IDs go to
 * BaseAuthInfo. The full constructor rejects over-long values and turns null into an empty string.
 * Two overrides report a fixed table name and model assembly name, taken from the private
 * constants.
 */
using System;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// SDL認証情報クラス
    /// </summary>
    [Serializable]
    public class SdlAuthInfo : BaseAuthInfo
    {
        /// <summary>
        /// 認証情報保持テーブル名
        /// </summary>
        private const string AUTHINFO_TABLENAME = "AuthSetGenDev";
        /// <summary>
        /// モデルクラスのアセンブリ名
        /// </summary>
        private const string MODEL_ASSEMBLY = "Valrotro.Dam.DataAccess.Model";
        /// <summary>
        /// 認証IDの最大長
        /// </summary>
        private const int ACCOUNT_MAXLENGTH = 256;
        /// <summary>
        /// パスワードの最大長
        /// </summary>
        private const int PASSWORD_MAXLENGTH = 256;

        /// <summary>
        /// 認証ID
        /// </summary>
        private string m_account;

        /// <summary>
        /// パスワード
        /// </summary>
        private string m_password;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SdlAuthInfo()
            : base(0, 0)
        {
            // The parameterless form passes user and device ID 0 to the base and starts with an
            // empty account and password.
            m_account = "";
            m_password = "";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_userId">ユーザID</param>
        /// <param name="i_deviceId">機器ID</param>
        /// <param name="i_account">認証ID</param>
        /// <param name="i_password">パスワード</param>
        public SdlAuthInfo(long i_userId, long i_deviceId,
            string i_account, string i_password)
            : base(i_userId, i_deviceId)
        {
            // The limit is inclusive: a 256-character account passes, and 257 characters throws an
            // ArgumentException with no message. A null account skips the check.
            if (i_account != null && ACCOUNT_MAXLENGTH < i_account.Length)
            {
                throw new ArgumentException();
            }

            if (i_password != null && PASSWORD_MAXLENGTH < i_password.Length)
            {
                throw new ArgumentException();
            }

            // Null is stored as "", so neither field is null right after this constructor.
            m_account = i_account == null ? "" : i_account;
            m_password = i_password == null ? "" : i_password;
        }

        /// <summary>
        /// 認証情報保持テーブル名
        /// </summary>
        public override string AuthInfoTableName
        {
            get { return AUTHINFO_TABLENAME; }
        }

        /// <summary>
        /// モデルクラスのアセンブリ名
        /// </summary>
        public override string ModelAssembly
        {
            get { return MODEL_ASSEMBLY; }
        }

        /// <summary>
        /// 認証ID
        /// </summary>
        public string Account
        {
            get { return m_account; }
            // The setters assign as given: the 256-character limit and the null-to-empty rule
            // apply only in the constructor.
            set { m_account = value; }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }
    }
}
