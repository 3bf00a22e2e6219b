/*
 * Turns a password and salt into exactly i_length key bytes through the framework's
 * Rfc2898DeriveBytes, repeating the hash i_iterations times.
 */
using System.Security.Cryptography;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// PBKDF2 (RFC 2898, HMAC-SHA1) による鍵生成。AESCrawler が共通鍵を作るのに使う。
    /// </summary>
    public static class PBKDF2
    {
        /// <summary>
        /// パスワードとソルトから指定長の鍵を生成する
        /// </summary>
        public static byte[] GetBytes(string i_password, byte[] i_salt, int i_iterations, int i_length)
        {
            // Equal password, salt and iteration count give the same bytes, so a key can be
            // rebuilt later from the same inputs.
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(i_password, i_salt, i_iterations))
            {
                // A length of zero or less makes the library throw.
                return derive.GetBytes(i_length);
            }
        }
    }
}
