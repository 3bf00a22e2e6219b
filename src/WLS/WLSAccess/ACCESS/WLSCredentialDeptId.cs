/*
 * Carries a user ID, password and optional job owner for Department ID authentication; every
 * constructor sets the type to DeptID, but Info depends on which constructor ran: "DepartmentID"
 * for the parameterless and two-argument forms, and "DepartmentIdSFP" for the form taking a job
 * owner.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    /// <summary>
    ///  部門ID認証情報保持クラス
    /// </summary>
    public class WLSCredentialDeptId : WLSCredential
    {
        /// <summary>
        /// Has no initializer, so it stays null unless the three-argument constructor or the setter
        /// assigns it, unlike the empty-string user ID and password.
        /// </summary>
        private string m_cpaJobOwner;
        private string m_cpcaUserId = string.Empty;
        private string m_cpcaPassword = string.Empty;

        /// <summary>
        /// コンストラクタ(パラメータなし)
        /// </summary>
        public WLSCredentialDeptId()
        {
            m_authType = AuthenticationType.DeptID;
            m_info = INFO_DEPTID;
        }

        /// <summary>
        /// コンストラクタ(パラメータ付き)
        /// </summary>
        /// <param name="i_cpcaUserId">ユーザ</param>
        /// <param name="i_cpcaPassword">パスワード</param>
        public WLSCredentialDeptId(string i_cpcaUserId, string i_cpcaPassword)
        {
            m_authType = AuthenticationType.DeptID;
            m_info = INFO_DEPTID;
            m_cpcaUserId = i_cpcaUserId;
            m_cpcaPassword = i_cpcaPassword;
            // Same as the field's default; kept null so the two-argument form carries no job
            // owner.
            m_cpaJobOwner = null;
        }

        /// <summary>
        /// コンストラクタ(パラメータ付き）
        /// </summary>
        /// <param name="i_cpcaUserId">ユーザ</param>
        /// <param name="i_cpcaPassword">パスワード</param>
        /// <param name="i_cpaJobOwner">ジョブオーナー</param>
        public WLSCredentialDeptId(string i_cpcaUserId, string i_cpcaPassword, string i_cpaJobOwner)
        {
            m_authType = AuthenticationType.DeptID;
            // Only this constructor picks the SFP info string, e.g. new WLSCredentialDeptId("u",
            // "p", "owner").Info is "DepartmentIdSFP".
            m_info = INFO_DEPTID_SFP;
            m_cpcaUserId = i_cpcaUserId;
            m_cpcaPassword = i_cpcaPassword;
            m_cpaJobOwner = i_cpaJobOwner;
        }

        /// <summary>
        /// 認証情報
        /// </summary>
        public override string Info
        {
            get { return m_info; }
            set { m_info = value; }
        }

        /// <summary>
        /// ユーザ
        /// </summary>
        public string CPCAUserId
        {
            get { return m_cpcaUserId; }
            set { m_cpcaUserId = value; }
        }

        /// <summary>
        ///  パスワード
        /// </summary>
        public string CPCAPassword
        {
            get { return m_cpcaPassword; }
            set { m_cpcaPassword = value; }
        }

        /// <summary>
        /// cpc-ja対応ジョブオーナー
        /// </summary>
        public string CPCAJobOwner
        {
            // Setting a job owner here does not update Info, so an instance built with two
            // arguments keeps "DepartmentID" even after this setter is used.
            get { return m_cpaJobOwner; }
            set { m_cpaJobOwner = value; }
        }
    }
}
