/*
 * Encrypts and decrypts strings with keys kept in the KeyRingManagement key ring rather than
 * derived from a password. EncryptString creates a fresh key on each call, stores it in the ring
 * and hands back its id together with the ciphertext and IV. DecryptString needs all three values
 * to fetch the key and recover the text.
 */
#region Using Directives

using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System;
using System.Text;

#endregion

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// AES暗号/複号処理クラス
    /// </summary>
    public sealed class CryptString
    {
        private CryptString()
        { }
        /// <summary>
        ///  対象文字列をKeyRingManagementを使い暗号化する
        /// </summary>
        /// <exception> 文字列の暗号化に失敗した場合（パラメータ不正・内部エラー) </exception>
        public static void EncryptString(string i_targetValue, out int o_keyId, out byte[] o_encryptData, out byte[] o_initialVector)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Start");

            try
            {
                SymmetricKeyRing keyRing = new SymmetricKeyRing();
                SymmetricKey.SetupMasterKey();
                // A new key is created for each call, so every encrypted value gets its own key id
                // in the ring.
                SymmetricKey key = new SymmetricKey("Rijndael256-cbc", false);
                // The text is encoded as UTF-16 (Encoding.Unicode), unlike the UTF-8 used by
                // AESCrawler, so DecryptString must decode with the same encoding.
                SymmetricEncryptedData encryptData = 
                    key.Encrypt(Encoding.Unicode.GetBytes(i_targetValue));

                // The key is added only after encryption succeeds, so a failed encryption leaves
                // no key in the ring.
                o_keyId = keyRing.Add(key);
                o_encryptData = (byte[])encryptData.Data;
                o_initialVector = (byte[])encryptData.InitialVector;
            }
            catch (Exception e)
            {
                // Logged and then rethrown; the out parameters are not assigned on this path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(e));
                throw e;
            }
            finally
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "End");
            }
        }

        /// <summary>
        /// 対象文字列をKeyRingManagementを使い複号化する
        /// </summary>
        /// <exception> 文字列の複号に失敗した場合（パラメータ不正・内部エラー) </exception>
        public static void DecryptString(int i_keyId, byte[] i_encryptData, byte[] i_initialVector, out string o_targetString)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Start");

            try
            {
              SymmetricKeyRing keyRing = new SymmetricKeyRing();
              // Looks up the key that EncryptString stored under this id.
              var key = keyRing.Get(i_keyId);
              var encryptData = new SymmetricEncryptedData(i_encryptData, i_initialVector);
              byte[] targetValue = key.Decrypt(encryptData);

              // Must mirror the Encoding.Unicode used in EncryptString.
              o_targetString = Encoding.Unicode.GetString(targetValue);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw e;
            }
            finally
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "End");
            }
        }  
    }

}
