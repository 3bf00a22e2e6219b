/*
 * Carries a user name, password and domain for Basic2 authentication; both constructors fix the
 * type to Basic2 and Info to "Basic2", and the three values can be given up front or set later
 * through the properties.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    /// <summary>
    ///  ベーシック認証（コーポレートコード対応）情報保持クラス
    /// </summary>
    public class WLSCredentialBasic2 : WLSCredential
    {
        /// <summary>
        /// Empty-string defaults mean a parameterless instance returns "" rather than null from
        /// UserName, Password and Domain.
        /// </summary>
        private string m_userName = string.Empty;
        private string m_password = string.Empty;
        private string m_domain = string.Empty;

        /// <summary>
        /// コンストラクタ(パラメータなし)
        /// </summary>
        public WLSCredentialBasic2()
        {
            m_authType = AuthenticationType.Basic2;
            m_info = INFO_BASIC2;
        }

        /// <summary>
        /// コンストラクタ(パラメータ付き)
        /// </summary>
        /// <param name="i_userName">ユーザ</param>
        /// <param name="i_password">パスワード</param>
        /// <param name="i_domain">ドメイン</param>
        public WLSCredentialBasic2(string i_userName, string i_password, string i_domain)
        {
            m_authType = AuthenticationType.Basic2;
            m_info = INFO_BASIC2;
            // Arguments are stored as passed, so a null argument replaces the empty default.
            m_userName = i_userName;
            m_password = i_password;
            m_domain = i_domain;
        }

        /// <summary>
        /// 認証情報
        /// </summary>
        public override string Info
        {
            // Reads and writes the same base field as WLSCredential.Info, so the override changes
            // no behavior.
            get { return m_info; }
            set { m_info = value; }
        }

        /// <summary>
        /// ユーザ
        /// </summary>
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        /// <summary>
        ///  パスワード
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        /// <summary>
        /// ドメイン
        /// </summary>
        public string Domain
        {
            get { return m_domain; }
            set { m_domain = value; }
        }
    }
}
