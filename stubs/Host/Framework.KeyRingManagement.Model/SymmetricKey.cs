// Stand-in for Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricKey of the
// console (host): a symmetric key that encrypts and decrypts with AES (CBC, PKCS7 padding) from
// System.Security.Cryptography. "Rijndael256-cbc" (the only algorithm the plug-in names) is AES
// with a 256-bit key. Keys are kept by SymmetricKeyRing; SetupMasterKey makes sure the ring's
// master key exists.
using System;
using System.Security.Cryptography;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;

namespace Selnevel.ManagementConsole.Framework.KeyRingManagement.Model
{
    [Serializable]
    public partial class SymmetricKey
    {
        private readonly byte[] m_key;

        /// <summary>Makes a new random key for the algorithm.</summary>
        public SymmetricKey(string algorithm, bool exportable)
        {
            if (!string.Equals(algorithm, "Rijndael256-cbc", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Unsupported algorithm: " + algorithm);
            }
            Algorithm = algorithm;
            m_key = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(m_key);
            }
        }

        internal SymmetricKey(string algorithm, byte[] key)
        {
            Algorithm = algorithm;
            m_key = key;
        }

        public string Algorithm { get; private set; }

        internal byte[] KeyBytes
        {
            get { return m_key; }
        }

        /// <summary>Creates the key ring's master key when there is none yet.</summary>
        public static void SetupMasterKey()
        {
            SymmetricKeyRing.EnsureMasterKey();
        }

        /// <summary>Encrypts with a fresh random initial vector.</summary>
        public SymmetricEncryptedData Encrypt(byte[] plain)
        {
            using (Aes aes = NewAes())
            {
                aes.GenerateIV();
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    return new SymmetricEncryptedData(enc.TransformFinalBlock(plain, 0, plain.Length), aes.IV);
                }
            }
        }

        /// <summary>Decrypts data made by Encrypt with this key.</summary>
        public byte[] Decrypt(SymmetricEncryptedData data)
        {
            using (Aes aes = NewAes())
            {
                aes.IV = data.InitialVector;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    return dec.TransformFinalBlock(data.Data, 0, data.Data.Length);
                }
            }
        }

        private Aes NewAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = m_key;
            return aes;
        }
    }
}
