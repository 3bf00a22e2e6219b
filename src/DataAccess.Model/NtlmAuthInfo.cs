/*
 * Holds NTLM credentials for a user on a device: account, password and NetBIOS name, on top of
 * BaseAuthInfo, which receives the user and device IDs. It overrides AuthInfoTableName and
 * ModelAssembly with constant strings. The parameterized constructor rejects any of the three
 * strings longer than 256 characters with an ArgumentException, then replaces null with an empty
 * string. The parameterless one passes 0 for both IDs and sets all three to empty. The property
 * setters skip both the length check and the null replacement.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// NTLM認証情報
	/// </summary>
	[Serializable]
	public class NtlmAuthInfo : BaseAuthInfo
	{
        #region 定数定義
        /// <summary>
        /// 認証情報テーブル名
        /// </summary>
        private const string AUTHINFO_TABLENAME = "AuthSetGenDev";

        /// <summary>
        /// アセンブリ名
        /// </summary>
        private const string MODEL_ASSEMBLY = "Valrotro.Dam.DataAccess.Model";

        /// <summary>
        /// Account最大長
        /// </summary>
        private const int ACCOUNT_MAXLENGTH = 256;

        /// <summary>
        /// Password最大長
        /// </summary>
        private const int PASSWORD_MAXLENGTH = 256;

        /// <summary>
        /// NetBios最大長
        /// </summary>
        private const int NETBIOS_MAXLENGTH = 256;
        #endregion

        #region 変数宣言
        /// <summary>
        /// アカウント
        /// </summary>
        private string m_account;

        /// <summary>
        /// パスワード
        /// </summary>
        private string m_password;

        /// <summary>
        /// NetBios
        /// </summary>
        private string m_netBios;

        #endregion

        #region プロパティ
        /// <summary>
        /// 認証情報テーブル名を取得します。
        /// </summary>
        /// <value>認証情報テーブル名</value>
        public override string AuthInfoTableName
        {
            // Returns a constant, so every instance reports the same table name.
            get { return AUTHINFO_TABLENAME; }
        }

        /// <summary>
        /// モデルのアセンブリ名を取得します
        /// </summary>
        /// <value>モデルのアセンブリ名</value>
        public override string ModelAssembly
        {
            get { return MODEL_ASSEMBLY; }
        }

        /// <summary>
        /// アカウントの取得を行います。
        /// </summary>
        /// <value>アカウントの取得を行います。</value>
		public string Account
		{
			set
			{
                // The setter stores the value as given: unlike the constructor, it skips the 256
                // length check and keeps null.
                m_account = value;
			}
			get
			{
                return m_account;
			}
		}

        /// <summary>
        /// パスワードの取得を行います。
        /// </summary>
        /// <value>パスワードの取得を行います。</value>
        public string Password
        {
            set
            {
                m_password = value;
            }
            get
            {
                return m_password;
            }
        }

        /// <summary>
        /// NetBiosの取得を行います。
        /// </summary>
        /// <value>NetBiosの取得を行います。</value>
        public string NetBios
        {
            set
            {
                m_netBios = value;
            }
            get
            {
                return m_netBios;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// パラメータを指定せずにインスタンスを初期化します
        /// </summary>
        public NtlmAuthInfo()
            :
            base(0, 0)
        {
            // Empty strings, not null, so a default instance matches what the other constructor
            // stores for null arguments.
            m_account = "";
            m_password = "";
            m_netBios = "";
        }

        /// <summary>
        /// <para>指定したパラメータを初期値としてインスタンスを初期化します。</para>
        /// </summary>
        /// <param name="i_userId">利用者ID</param>
        /// <param name="i_deviceId">機器ID</param>
        /// <param name="i_account">アカウント</param>
        /// <param name="i_password">パスワード</param>
        /// <param name="i_netBios">NetBios</param>
        public NtlmAuthInfo(long i_userId, long i_deviceId, string i_account, string i_password, string i_netBios)
            :
            base(i_userId, i_deviceId)
        {
            //文字長チェック
            if (i_account != null && ACCOUNT_MAXLENGTH < i_account.Length)
            {
                // The limit is inclusive: a 256-character account passes and 257 throws. A null
                // account skips the check.
                throw new ArgumentException();
            }

            //文字長チェック
            if (i_password != null && PASSWORD_MAXLENGTH < i_password.Length)
            {
                // Thrown without a message or parameter name, so the exception alone does not say
                // which of the three arguments failed.
                throw new ArgumentException();
            }

            //文字長チェック
            if (i_netBios != null && NETBIOS_MAXLENGTH < i_netBios.Length)
            {
                throw new ArgumentException();
            }

            // Null arguments become empty strings only after all three checks pass; if one throws,
            // no field of this class is assigned.
            m_account = (i_account == null) ? "" : i_account;
            m_password = (i_password == null) ? "" : i_password;

            m_netBios = (i_netBios == null) ? "" : i_netBios;

        }
        #endregion
    }
}
