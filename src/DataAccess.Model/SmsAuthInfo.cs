/*
 * Holds a single device password for one user and device, with the user and device IDs kept by
 * BaseAuthInfo. The full constructor enforces an inclusive 256-character limit and turns null into
 * an empty string; the overrides return the fixed table and assembly name constants.
 */
using System;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// SMS認証情報クラス
    /// </summary>
    [Serializable]
    public class SmsAuthInfo : BaseAuthInfo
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
        /// パスワードの最大長
        /// </summary>
        public const int DEVICEPASSWORD_MAXLENGTH = 256;

        /// <summary>
        /// パスワード
        /// </summary>
        private string m_password;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SmsAuthInfo()
            : base(0, 0)
        {
            m_password = "";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_userId">ユーザID</param>
        /// <param name="i_deviceId">機器ID</param>
        /// <param name="i_password">パスワード</param>
        public SmsAuthInfo(long i_userId, long i_deviceId, string i_password)
            : base(i_userId, i_deviceId)
        {
            // DEVICEPASSWORD_MAXLENGTH is public, so other code can test against the same limit;
            // here a 257-character password throws ArgumentException, 256 passes, and null skips
            // the check.
            if (i_password != null && DEVICEPASSWORD_MAXLENGTH < i_password.Length)
            {
                throw new ArgumentException();
            }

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
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return m_password; }
            // No length or null check is made here, unlike in the constructor.
            set { m_password = value; }
        }
    }
}
