/*
 * Encrypts and decrypts strings and byte arrays with 128-bit Rijndael/AES, using either a
 * caller-supplied key or one derived from a password through PBKDF2. Each password overload
 * derives the key with GetKey and delegates to the matching key overload. That overload builds a
 * RijndaelManaged instance from the GetIV, GetKeyLength, GetPaddingMode and GetBlockSize helpers
 * and streams the data through a CryptoStream into memory. The string methods turn UTF-8 text into
 * Base64 ciphertext, and the byte methods return raw ciphertext. Cryptographic failures surface as
 * SrvcEncryptionException and other failures as SrvcGeneralException, each logged through
 * SrvcTrace before it is thrown.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// AES暗号複号クラス
    /// </summary>
    public static class AESCrawler
    {
        /// <summary>
        /// Salt for PBKDF2, converted to bytes with UTF-8 in GetKey; because it is fixed, the same
        /// password derives the same key on every call, which lets data encrypted in one call be
        /// decrypted in another.
        /// </summary>
        private static readonly string PBKDF2_SALT = "PBKDF2_SALT_PLACEHOLDER";
        /// <summary>
        /// Iteration count passed to PBKDF2.GetBytes; changing it, the salt or the key length
        /// changes every derived key, so data already encrypted with a password could no longer be
        /// decrypted with that password.
        /// </summary>
        private static readonly int PBKDF2_ITERATIONS = 10;
        /// <summary>
        /// Derived key length in bytes: 16 × 8 = 128 bits, the same size GetKeyLength sets as
        /// KeySize.
        /// </summary>
        private static readonly int PBKDF2_KEYLENGTH = 16;

        /// <summary>
        ///  i_pwd、i_srcを元に暗号化の実施　共通鍵はPBKDF2により生成
        /// </summary>
        /// <param name="i_pwd"> 共通鍵生成に使用するパスワード </param> 
        /// <param name="i_src"> 暗号化前文字列 </param> 
        /// <returns> 暗号化後文字列</returns>
        /// <exception> 文字列の暗号化に失敗した場合（内部エラー) </exception>
        public static string Encrypt(string i_pwd,string i_src)
        {
            // Entry trace; the finally block writes the matching exit trace whether the method
            // returns or throws, and the key overload it calls writes its own nested pair.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                byte[] key;
                // Derives the key and then delegates; the salt, iteration count and length are
                // fixed, so equal passwords give equal keys and Decrypt(string, string) can
                // rebuild the same key.
                GetKey(i_pwd, out  key);
                return Encrypt(i_src, key);
            }
            catch (SrvcEncryptionException)
            {
                // Already logged and wrapped by the key overload, so it is rethrown unchanged
                // instead of being wrapped a second time by the general catch below.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, including one raised while deriving the key, is logged and
                // wrapped in a SrvcGeneralException tagged with Encrypt's API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.Encrypt,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///  i_key、i_srcを元に暗号化の実施
        /// </summary>
        /// <param name="i_src"> 暗号化前文字列 </param>
        /// <returns> 暗号化後文字列</returns>
        /// <exception> 文字列の暗号化に失敗した場合（内部エラー) </exception>
        public static string Encrypt(string i_src, byte[] i_key )
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                byte[] iv;
                
                // The IV comes from GetIV rather than being generated and stored, so Decrypt gets
                // the identical value from the same helper and the ciphertext carries no IV.
                GetIV(out iv);

                // A 128-bit block size makes Rijndael behave as AES; the mode stays at
                // RijndaelManaged's default, CBC, and PKCS7 padding lets input of any length,
                // including empty, be encrypted.
                RijndaelManaged myAes = new RijndaelManaged()
                {
                    KeySize = GetKeyLength(),
                    Padding = GetPaddingMode(),
                    BlockSize = GetBlockSize()
                };

                // The key is used as given; an unsupported key size raises CryptographicException,
                // which the catch below maps to SrvcEncryptionException.
                ICryptoTransform encryptor = myAes.CreateEncryptor(i_key, iv);

                string strEncryptedValue = string.Empty;

                // The MemoryStream is read only after the inner using has flushed and closed the
                // CryptoStream, and ToArray still works after the stream is closed. Base64 turns
                // 16 bytes into 24 characters and 32 bytes into 44.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // UTF-8 bytes of the text; a null i_src throws here and is reported as a
                        // SrvcGeneralException.
                        byte[] bytSource = System.Text.Encoding.UTF8.GetBytes(i_src);
                        csEncrypt.Write(bytSource, 0, bytSource.Length);
                        // Writes the final PKCS7-padded block, without which the last partial
                        // block would be lost. Example: 5 bytes of text pad to 16 bytes of
                        // ciphertext, while exactly 16 bytes grow to 32 because a full padding
                        // block is added.
                        csEncrypt.FlushFinalBlock();
                        csEncrypt.Close();
                    }
                    //暗号化生配をBase64表現にエンコード(暗号化情報には利用できない文字コードがあるため)
                    strEncryptedValue = Convert.ToBase64String(msEncrypt.ToArray());
                }

                return strEncryptedValue;
            }
            catch (CryptographicException e)
            {
                // The cipher's CryptographicException is logged and wrapped as
                // SrvcEncryptionException, which the password overload passes through untouched.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw  new SrvcEncryptionException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.Encrypt,
                    e.Message, e);

            }
            catch (Exception e)
            {
                // Everything else, such as a null argument, becomes SrvcGeneralException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.Encrypt,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///  i_pwd、i_srcを元に複号の実施.共通鍵はPBKDF2により生成
        /// </summary>
        /// <param name="i_pwd"> 複号化生成に使用するパスワード </param>
        /// <param name="i_src">暗号化文字列 </param>
        /// <returns> 複号化後文字列</returns>
        /// <exception> 文字列の複号に失敗した場合（パラメータ不正・内部エラー)</exception>
        public static string Decrypt(string i_pwd, string i_src)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                byte[] key;
                // Uses the same derivation as Encrypt(string, string), so only text encrypted
                // there with this password decrypts correctly.
                GetKey(i_pwd, out  key);
                return Decrypt(  i_src, key);
            }
            catch (SrvcEncryptionException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Failures other than SrvcEncryptionException, including key derivation errors,
                // are logged and wrapped with Decrypt's API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common, 
                    ApiCode.AESCrawler.Decrypt,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///  i_src、i_keyを元に複号の実施.
        /// </summary>
        /// <param name="i_src">暗号化文字列 </param>
        /// <returns> 複号化後文字列</returns>
        /// <exception> 文字列の複号に失敗した場合（パラメータ不正・内部エラー)</exception>
        public static string Decrypt(string i_src, byte[] i_key)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                byte[] iv;

                // Must match the IV used at encryption time, which GetIV supplies identically on
                // each call.
                GetIV(out iv);

                RijndaelManaged myAes = new RijndaelManaged()
                {
                    KeySize = GetKeyLength(),
                    Padding = GetPaddingMode(),
                    BlockSize = GetBlockSize()
                };

                ICryptoTransform decryptor = myAes.CreateDecryptor(i_key, iv);

                string strDecryptedValue = string.Empty;

                using (MemoryStream msDecrypt = new MemoryStream())
                {
                    // For decryption the ciphertext is written into the CryptoStream, so the
                    // plaintext collects in msDecrypt.
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                    {
                        //Base64表現の暗号化文字列をデコード
                        byte[] decoded = Convert.FromBase64String(i_src);
                        // Invalid Base64 in i_src throws FormatException from the decode above;
                        // that exception is not cryptographic, so it ends up as
                        // SrvcGeneralException.
                        csDecrypt.Write(decoded, 0, decoded.Length);
                        // Close flushes the final block and strips the PKCS7 padding; a wrong key
                        // or corrupted data normally fails this padding check with
                        // CryptographicException.
                        csDecrypt.Close();
                    }
                    byte[] src = msDecrypt.ToArray();
                    // Decoded as UTF-8, mirroring the encoding used in Encrypt.
                    strDecryptedValue = System.Text.Encoding.UTF8.GetString(src);
                }

                return strDecryptedValue;
            }
            catch (CryptographicException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcEncryptionException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.Decrypt,
                    e.Message, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.Decrypt,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///  i_pwd、i_srcを元にbyte配列の暗号化の実施.共通鍵はPBKDF2により生成
        /// </summary>
        /// <param name="i_pwd">暗号化文字に用いるパスワード</param>
        /// <param name="i_src"> 暗号化生要素</param>
        /// <returns> 暗号化後配列</returns>
        public static byte[] FileEncrypt(string i_pwd, byte[] i_src)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                byte[] key;
                GetKey(i_pwd, out  key);
                // Uses the same derivation as the string methods, so one password gives the same
                // key for both files and strings.
                return FileEncrypt_WithKey(i_src, key);
            }
            catch (SrvcEncryptionException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.FileEncrypt,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///  i_src、i_keyを元にbyte配列の暗号化の実施
        /// </summary>
        /// <param name="i_src"> 暗号化生要素</param>
        /// <returns> 暗号化後配列</returns>
        public static byte[] FileEncrypt_WithKey(byte[] i_src, byte[] i_key)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                byte[] iv;

                GetIV(out iv);

                RijndaelManaged myAes = new RijndaelManaged()
                {
                    KeySize = GetKeyLength(),
                    Padding = GetPaddingMode(),
                    BlockSize = GetBlockSize()
                };

                ICryptoTransform encryptor = myAes.CreateEncryptor(i_key, iv);

                byte[] dest;

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // The bytes go in unchanged and the result is raw ciphertext with no
                        // Base64 step; a null i_src throws NullReferenceException here, which is
                        // reported as SrvcGeneralException.
                        csEncrypt.Write(i_src, 0, i_src.Length);
                        // Example: a 1000-byte input pads to 1008 bytes, the next multiple of 16,
                        // and an input that is already a multiple of 16 gains a full 16-byte
                        // block.
                        csEncrypt.FlushFinalBlock();
                        csEncrypt.Close();
                    }
                    // Read after the CryptoStream is closed so that the final block is included.
                    dest = msEncrypt.ToArray();
                }

                return dest;
            }
            catch (CryptographicException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcEncryptionException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.FileEncrypt_WithKey,
                    e.Message, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.FileEncrypt_WithKey,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        ///  i_pwdを元にbyte配列の複号の実施.共通鍵はPBKDF2により生成
        /// </summary>
        /// <param name="i_pwd"> 複号化で用いるパスワード</param>
        /// <param name="i_src"> 複号化生配列</param>
        /// <returns> 複号化後配列</returns>
        public static byte[] FileDecrypt(string i_pwd, byte[] i_src)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                byte[] key;
                GetKey(i_pwd, out  key);
                // Delegates with the password-derived key; the output equals the bytes originally
                // passed to FileEncrypt with the same password.
                return FileDecrypt_WithKey(i_src, key);
            }
            catch (SrvcEncryptionException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.FileDecrypt,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///  i_src、i_keyを元にbyte配列の複号の実施
        /// </summary>
        /// <param name="i_src"> 複号化生配列</param>
        /// <returns> 複号化後配列</returns>
        public static byte[] FileDecrypt_WithKey(byte[] i_src, byte[] i_key)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                byte[] iv;

                GetIV(out iv);

                RijndaelManaged myAes = new RijndaelManaged()
                {
                    KeySize = GetKeyLength(),
                    Padding = GetPaddingMode(),
                    BlockSize = GetBlockSize()
                };

                ICryptoTransform decryptor = myAes.CreateDecryptor(i_key, iv);

                byte[] dest;

                using (MemoryStream msDecrypt = new MemoryStream())
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                    {
                        csDecrypt.Write(i_src, 0, i_src.Length);
                        // Close flushes and removes the PKCS7 padding; input whose length is not a
                        // multiple of 16, a wrong key or damaged data usually fails here with
                        // CryptographicException.
                        csDecrypt.Close();
                    }
                    dest = msDecrypt.ToArray();
                }

                return dest;
            }
            catch (CryptographicException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcEncryptionException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.FileDecrypt_WithKey,
                    e.Message, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.Common,
                    ApiCode.AESCrawler.FileDecrypt_WithKey,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 暗号化文字列よりkeyを生成する
        /// </summary>
        public static void GetKey(string i_keystring, out byte[] o_key)
        {
            // Public so a caller can derive a key once and pass it to the key overloads instead of
            // running PBKDF2 on each call; the result is PBKDF2_KEYLENGTH (16) bytes.
            o_key = PBKDF2.GetBytes(i_keystring,Encoding.UTF8.GetBytes(PBKDF2_SALT),PBKDF2_ITERATIONS,PBKDF2_KEYLENGTH);
        }

        /// <summary>
        /// AESで用いるIVを取得
        /// </summary>
        /// <param name="o_iv"> AESで用いるIV</param>
        private static void GetIV(out byte[] o_iv)
        {
            // A new 16-byte array, one AES block, left at its default contents; because every call
            // returns the same value, encryption and decryption agree without the IV being stored.
            o_iv = new byte[16];
        }

        /// <summary>
        /// 暗号化AESのキー長を取得
        /// </summary>
        /// <returns> キー長</returns>
        private static int GetKeyLength()
        {
            // In bits; matches the 16-byte PBKDF2 key length.
            return 128;
        }

        /// <summary>
        /// 暗号ブロック化AESのブロックサイズ
        /// </summary>
        /// <returns>ブロックサイズ</returns>
        private static int GetBlockSize()
        {
            // 128 bits is the AES block size, which is why GetIV returns 16 bytes.
            return 128;
        }

        /// <summary>
        /// PKCS7を指定
        /// </summary>
        private static PaddingMode GetPaddingMode ()
        {
            // With 16-byte blocks PKCS7 appends 1 to 16 bytes, so decryption can strip the padding
            // unambiguously even when the plaintext ends on a block boundary.
            return PaddingMode.PKCS7;
        }

    }
}
