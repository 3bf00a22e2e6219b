// Stand-in for Selnevel.ManagementConsole.Plugin.AuthenticationSettings.AuthInfoCryptography of the console
// (host): encrypts and decrypts the passwords of stored authentication information with one AES-256 key
// (KeyRingManagement.Model.SymmetricKey). Here the key is 32 random bytes kept in the file named by the
// appSettings key "AuthInfoKeyFile" (relative to the application base; AuthInfoKey.bin when not set),
// made on first use.
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;

namespace Selnevel.ManagementConsole.Plugin.AuthenticationSettings
{
    public partial class AuthInfoCryptography
    {
        private static readonly AuthInfoCryptography s_instance = new AuthInfoCryptography();
        private static readonly object s_lock = new object();
        private SymmetricKey m_key;

        public static AuthInfoCryptography Instance
        {
            get { return s_instance; }
        }

        /// <summary>Encrypts the text (UTF-8) with a fresh initial vector.</summary>
        public SymmetricEncryptedData Encrypt(string i_plain)
        {
            return Key().Encrypt(Encoding.UTF8.GetBytes(i_plain ?? string.Empty));
        }

        /// <summary>The text that Encrypt made the data from.</summary>
        public string Decrypt(SymmetricEncryptedData i_data)
        {
            return Encoding.UTF8.GetString(Key().Decrypt(i_data));
        }

        private SymmetricKey Key()
        {
            lock (s_lock)
            {
                if (m_key == null)
                {
                    string file = ConfigurationManager.AppSettings["AuthInfoKeyFile"];
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(file) ? "AuthInfoKey.bin" : file);
                    if (!File.Exists(path))
                    {
                        byte[] bytes = new byte[32];
                        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                        {
                            rng.GetBytes(bytes);
                        }
                        File.WriteAllBytes(path, bytes);
                    }
                    m_key = new SymmetricKey("Rijndael256-cbc", File.ReadAllBytes(path));
                }
                return m_key;
            }
        }
    }
}
