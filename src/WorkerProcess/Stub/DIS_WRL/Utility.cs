/*
 * Turns byte arrays into lowercase hexadecimal text, two digits per byte, for the MD5 and HMAC-MD5
 * classes beside it.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL
{
    using System;

    class Utility
    {
        internal Utility()
        {
        }

        /* 1 byteデータから16進数文字列(2桁)へ変換する */
        internal static string byteToHexString(Byte i_data)
        {
            String[] theHexStr = { "0", "1", "2", "3", "4", "5", "6", "7",
                                    "8", "9", "a", "b", "c", "d", "e", "f" };
            int theVal = i_data;
            if (theVal < 0) theVal = 256 + theVal; // 負数調整

            // Splits the byte into high and low nibbles: 171 gives 171/16 = 10 ("a") and 171%16 =
            // 11 ("b"), so "ab"; 5 gives "05".
            int theVal1 = theVal / 16;
            int theVal2 = theVal % 16;

            return theHexStr[theVal1] + theHexStr[theVal2];
        }

        /* byte型配列データから16進数文字列へ変換する */
        internal static String byteArrayToHexString(Byte[] i_data)
        {
            String theBuf = String.Empty;

            // Empty input yields an empty string, and null throws on Length. Output is twice the
            // input length, so a 16-byte MD5 hash becomes 32 characters.
            for (int i = 0; i < i_data.Length; i++)
            {
               theBuf = theBuf + byteToHexString(i_data[i]);
            }
            return theBuf;
        }
    }
}
