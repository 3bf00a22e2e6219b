/*
 * Produces lowercase hex MD5 digests of UTF-8 text through Utility. EncryptPassword hashes one
 * string alone, the two-argument EncryptPasswordChallenge hashes its first string concatenated
 * with a challenge, and the four-argument overload runs both steps in sequence. Its second output
 * therefore equals EncryptPasswordChallenge(EncryptPassword(p), c). Each method creates and
 * disposes its own MD5 instance, so calls share no state.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL
{
    using System;
    using System.Text;
    using System.Security.Cryptography;
    using System.Security;

    public class MD5Encrypt
    {
        private const Int32 DATA_SIZE = 400;

        public MD5Encrypt()
        {
        }

        public String EncryptPasswordChallenge(String i_encPasswd, String i_challenge)
        {
            String theHashedPasswordChallenge = String.Empty;

            using (MD5 theMd5 = new MD5CryptoServiceProvider())
            {
                Byte[] theInputData = new Byte[DATA_SIZE];

                // Concatenation happens before encoding, so "ab" + "cd" and "a" + "bcd" give the
                // same digest; a null part counts as empty in the concatenation.
                theInputData = Encoding.UTF8.GetBytes(i_encPasswd + i_challenge);

                theMd5.Initialize();
                theHashedPasswordChallenge = Utility.byteArrayToHexString(theMd5.ComputeHash(theInputData));
            }

            return theHashedPasswordChallenge;
        }

        public Boolean EncryptPasswordChallenge(String i_passwd, String i_challenge, ref String i_encPasswd, ref String i_encChalPasswd)
        {
            using (MD5 theMd5 = new MD5CryptoServiceProvider())
            {
                #region Second Hash generation
                Byte[] theInputData = new Byte[DATA_SIZE];

                // Convert password to UTF8
                theInputData = Encoding.UTF8.GetBytes(i_passwd);

                // Calculate HASH value for password
                theMd5.Initialize();
                Byte[] theHashPassword = theMd5.ComputeHash(theInputData);

                // Convert calculated password HASH value to hex string
                i_encPasswd = Utility.byteArrayToHexString(theHashPassword);
                #endregion

                #region Third Hash generation

                theInputData = new Byte[DATA_SIZE];
                
                // The challenge is appended to the hex text of the first hash, not to its raw
                // bytes, so the hashed input is the 32 hash characters followed by the challenge.
                theInputData = Encoding.UTF8.GetBytes(i_encPasswd + i_challenge);

                theMd5.Initialize();
                Byte[] theHashChallengePassword = theMd5.ComputeHash(theInputData);

                i_encChalPasswd = Utility.byteArrayToHexString(theHashChallengePassword);
                #endregion
            }

            // Returns true whenever it completes; failures surface only as exceptions.
            return true;
        }

        public String EncryptPassword(String i_passwd)
        {
            String theHashedPassword = String.Empty;

            using (MD5 theMd5 = new MD5CryptoServiceProvider())
            {
                Byte[] theInputData = new Byte[DATA_SIZE];
                // A null password throws ArgumentNullException here.
                theInputData = Encoding.UTF8.GetBytes(i_passwd);

                theMd5.Initialize();
                theHashedPassword = Utility.byteArrayToHexString(theMd5.ComputeHash(theInputData));
            }
            return theHashedPassword;
        }
    }
}
