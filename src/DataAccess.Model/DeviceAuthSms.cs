using System;
using System.Text;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// SMS認証情報
    /// </summary>
    [global::System.Serializable]
    public class DeviceAuthSms
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_userId">ユーザID</param>
        /// <param name="i_deviceId">種機ID</param>
        /// <param name="i_password">パスワード</param>
        public DeviceAuthSms(long i_userId, long i_deviceId, string i_password)
        {
            // A null password is rejected first, before its byte count is measured.
            if (i_password == null)
            {
                throw new System.ArgumentNullException();
            }

            // The limit is in UTF-16 bytes, two per char. For example, 512 chars give 1024 bytes
            // and pass, while 513 chars give 1026 and throw. A surrogate pair counts as four
            // bytes.
            if (PASSWORD_MAX_LENGTH < System.Text.Encoding.Unicode.GetByteCount(i_password))
            {
                throw new System.ArgumentException();
            }

            // Fields are set only after both checks pass, and there are no setters. So every
            // instance holds a non-null password of at most 1024 bytes.
            m_UserID = i_userId;
            m_DeviceID = i_deviceId;
            m_Password = i_password;
        }

        /// <summary>
        /// パスワードの最大長　※1024(byte) = 2(byte) * 512(word)
        /// </summary>
        public const int PASSWORD_MAX_LENGTH = 1024;

        /// <summary>
        /// パスワード
        /// </summary>
        private string m_Password;

        /// <summary>
        /// ユーザID
        /// </summary>
        private long m_UserID;

        /// <summary>
        /// 種機ID
        /// </summary>
        private long m_DeviceID;

        /// <summary>
        /// パスワードの取得
        /// </summary>
        public string Password
        {
            get { return m_Password; }
        }


        /// <summary>
        /// ユーザIDの取得
        /// </summary>
        public long UserID
        {
            get { return m_UserID; }
        }


        /// <summary>
        /// 種機IDの取得
        /// </summary>
        public long DeviceID
        {
            get { return m_DeviceID; }
        }
    }
}
