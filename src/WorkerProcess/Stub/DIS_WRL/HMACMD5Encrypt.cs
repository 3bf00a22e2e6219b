/*
 * Computes an HMAC-MD5 of a challenge string, keyed with the UTF-8 bytes of a password string, and
 * returns the 16-byte result as 32 lowercase hex characters through Utility.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL
{
    using System;
    using System.Text;
    using System.Security.Cryptography;
    using System.Security;

    public class HMACMD5Encrypt
    {
        private const Int32 DATA_SIZE = 400;

        public HMACMD5Encrypt()
        {
        }

        public String EncryptPasswordChallenge(String i_encPasswd, String i_challenge)
        {
            Byte[] theHashedPasswordChallenge = null;

            // A null argument makes GetBytes throw ArgumentNullException before any hashing
            // starts.
            Byte[] theInputData = Encoding.UTF8.GetBytes(i_encPasswd);
            Byte[] theChallenge = Encoding.UTF8.GetBytes(i_challenge);

            using (HMACMD5 theHmacmd5 = new HMACMD5(theInputData))
            {
                theHmacmd5.Initialize();
                theHashedPasswordChallenge = theHmacmd5.ComputeHash(theChallenge);
            }

            return Utility.byteArrayToHexString(theHashedPasswordChallenge);
        }
    }
}
