using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// The ValidateChecker is class of a collection of method for validation check.
    /// </summary>
    public sealed class ValidateChecker
    {
        #region member1
        // constant
        /// <summary>It is regex string that we check  for all-upper case.</summary>
        private static readonly string CHECK_REGEX_UPPER = "[A-Z]+";
        /// <summary>It is regex string that we check for all-lower case.</summary>
        private static readonly string CHECK_REGEX_LOWER = "[a-z]+";
        /// <summary>It is regex string for half length character.</summary>
        private static readonly string CHECK_REGEX_ONEBYTE = "[\x00-\xff｡-ﾟ]+";
        /// <summary>It is regex string that we check for two byte character.</summary>
        private static readonly string CHECK_REGEX_TWOBYTES = "[^\x00-\xff｡-ﾟ]+";
        /// <summary>It is regex string that we check for login name.</summary>
        private static readonly string CHECK_REGEX_USER_NAME = "[\\\\/:*?|<>[\\];,=+@\" ]";
        /// <summary>It is regex string that we check for domain name.</summary>
        private static readonly string CHECK_REGEX_DOMAIN_NAME = "[^0-9a-zA-Z_ .-]";

        /// <summary>
        /// It is regex string that we check for ApplicationName.
        /// Note: The SOAP server does not support the use of the invalid character as the common definition.
        /// The following symbols are inhibition
        /// ; : (semicolon) ( ’ (apostrophe) & (ampersand) < (less than symbol) > (greater than symbol) % (percent sign) \ (backslash) /2011/04/04
        /// </summary>
        private static readonly string CHECK_REGEX_APPLICATIONNAME = "[;<>&'%\\/\\\\]";

        /// <summary>It is regex string that we check ApplicationID </summary>
        private static readonly string CHECK_REGEX_APPLICATIONID =
            "^[a-fA-F\\d]{8}-[a-fA-F\\d]{4}-[a-fA-F\\d]{4}-[a-fA-F\\d]{4}-[a-fA-F\\d]{12}$";

        /// <summary>It is maximum length of the a character string of the login user name.</summary>
        private static readonly int MAX_LENGHT_LOGIN_NAME = 32;
        /// <summary>It is maximum length of the a character string of the domain name.</summary>
        private static readonly int MAX_LENGHT_DOMAIN_NAME = 256;

        /// <summary> The  maximum length of a PreferenceSet's file name.</summary>
        public static readonly int MAX_LENGHT_PREFERENCESET_NAME = 50;
        /// <summary> The  maximum length of a PreferenceSet's comment.</summary>
        private static readonly int MAX_LENGHT_PREFERENCESET_COMMENT = 50;

        /// <summary>The maximum length of a preference's name.</summary>
        private static readonly int MAX_LENGHT_PREFERENCE_NAME = 50;
        /// <summary>The maximum length of a passcode.</summary>
        private static readonly int MAX_LENGHT_PASSCODE = 50;

        /// <summary>The maximum length of a application name.</summary>
        private static readonly int MAX_LENGHT_APPLICATIONNAME = 130;

        /// <summary>The maximum length of a Configuration's file name.</summary>
        public static readonly int MAX_LENGHT_CONFIGURATION_NAME = 50;
        /// <summary>The maximum length of a Configuration's comment.</summary>
        private static readonly int MAX_LENGHT_CONFIGURATION_COMMENT = 50;

        /// <summary>The maximum length of backupfile name.</summary>
        private static readonly int MAX_LENGHT_BACKUPFILE_NAME = 50;

        /// <summary>The maximum length of a Custom ServletURL.</summary>
        private static readonly int MAX_LENGHT_SERVLETURL = 512;

        /// <summary>It is dummy string.</summary>
        private static readonly string DUMMY_STRING = "匿";

        /// <summary>It is Shift_JIS string.</summary>
        private static readonly string SHIFT_JIS = "Shift_JIS";
        #endregion

        #region constructor
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private ValidateChecker()
        {
        }
        #endregion

        #region method
        /// <summary>
        /// It is a method of checking for the maximum and minimum.
        /// </summary>
        /// <param name="i_min">a character string of the minimum</param>
        /// <param name="i_max">a character string of the maximum</param>
        /// <param name="i_value">a character string of the checking target</param>
        /// <returns>true :Normal finish/false:Exceeds the maximum and minimum/Error</returns>
        public static bool CheckMaxMinRange(string i_min,
                                            string i_max,
                                            string i_value)
        {
            // A value that cannot be parsed as a number passes, and a bound that cannot be parsed
            // is ignored, so CheckMaxMinRange("1", "", "50") is true because the empty maximum
            // skips the upper test.
            bool retVal = true;
            double min = 0;
            bool hasMin = double.TryParse(i_min, out min);
            double max = 0;
            bool hasMax = double.TryParse(i_max, out max);
            double value = 0;
            if (double.TryParse(i_value, out value))
            {
                // The bounds are inclusive: with min "1" and max "10", "10" passes and "10.5"
                // fails.
                if (hasMin && min > value)
                {
                    retVal = false;
                }
                else if (hasMax && max < value)
                {
                    retVal = false;
                }
            }

            return retVal;
        }
        /// <summary>
        /// It is a method checking the length of the character string.
        /// </summary>
        /// <param name="i_minLength">a character string of the minimum length</param>
        /// <param name="i_maxLength">a character string of the maximum length</param>
        /// <param name="i_value">a character string of the checking target</param>
        /// <returns>true :Normal finish/false:Exceeds the maximum length and minimum /Error</returns>
        public static bool CheckStringLength(string i_minLength,
                                             string i_maxLength,
                                             string i_value)
        {
            bool retVal = true;
            int minLength = 0;
            // The parse result is ignored, so an empty or non-numeric minimum becomes 0 and turns
            // the minimum-length test off.
            int.TryParse(i_minLength, out minLength);
            int maxLength = 0;
            bool hasMax = int.TryParse(i_maxLength, out maxLength);
            // A null value fails only when a positive minimum is set; with no minimum it passes,
            // since the maximum test skips null.
            if(minLength> 0)
            {
                if(i_value == null || i_value.Length < minLength)
                {
                    retVal = false;
                }
                // Both bounds are inclusive: with min "2" and max "5", "ab" and "abcde" pass while
                // "a" and "abcdef" fail.
                if(hasMax && i_value != null && i_value.Length > maxLength)
                {
                    retVal = false;
                }
            }
            else if (hasMax && i_value != null && i_value.Length > maxLength)
            {
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// It is a method of checking a character allowed
        /// </summary>
        /// <param name="i_availableValue">a character string of the checking target that an allowance</param>
        /// <param name="i_value">a character string of the checking target</param>
        /// <returns>true :Normal finish/false: This character is possessed / Error </returns>
        public static bool CheckAvailableString(string i_availableValue, string i_value)
        {
            // An empty allowed set or an empty value passes, so an empty allowed list accepts any
            // input.
            bool retVal = true;

            if (!String.IsNullOrEmpty(i_availableValue) &&
                !String.IsNullOrEmpty(i_value))
            {
                // Both sides are upper-cased, so the test ignores case: allowed "abc" accepts
                // "CAB".
                string available = i_availableValue.ToUpper();
                string value = i_value.ToUpper();

                for (int i = 0; i < value.Length; i++)
                {
                    string character = value.Substring(i, 1);
                    if (available.IndexOf(character) < 0)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// It is a method of checking a character screening is possessed.
        /// </summary>
        /// <param name="i_disableValue">a character string of the checking target that is possessed</param>
        /// <param name="i_value">a character string of the checking target</param>
        /// <returns>true :Normal finish/false:This character is possessed/Error</returns>
        public static bool CheckDisableString(string i_disableValue, string i_value)
        {
            // An empty forbidden set or an empty value passes.
            bool retVal = true;

            if (!String.IsNullOrEmpty(i_disableValue) &&
                !String.IsNullOrEmpty(i_value))
            {
                // Upper-casing both sides makes a forbidden "a" reject "A" as well.
                string disable = i_disableValue.ToUpper();
                string value = i_value.ToUpper();

                for (int i = 0; i < value.Length; i++)
                {
                    string character = value.Substring(i, 1);
                    if (disable.IndexOf(character) >= 0)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// It is a method that we check that there is not alphabetical character.
        /// </summary>
        /// <param name="i_permitUpper">Whether uppercase letters are permitted or not.</param>
        /// <param name="i_permitLower">Whether lower case letters are permitted or not.</param>
        /// <param name="i_value">a character string of the checking target</param>
        /// <returns>true : Normal finish / false : It is not included in the check object / Error </returns>
        public static bool CheckCaseString(bool i_permitUpper, bool i_permitLower, string i_value)
        {
            // A null value passes both case tests.
            bool retVal = true;
            if (i_value != null)
            {
                // checks only when character vertical lead.
                if (!i_permitUpper)
                {
                    // checkRegexStr is true when the pattern is absent, so this is true only when
                    // the value has no A-Z letter.
                    retVal = checkRegexStr(CHECK_REGEX_UPPER, i_value);
                }
                if (retVal)
                {
                    if (!i_permitLower)
                    {
                        retVal = checkRegexStr(CHECK_REGEX_LOWER, i_value);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// It is a method that we check that there is not two-byte alphanumeric character.
        /// </summary>
        /// <param name="i_permitOneByte">Whether a single-byte character is permitted or not.</param>
        /// <param name="i_permitTwoBytes">Whether two byte character is permitted or not.</param>
        /// <param name="i_value">a character string of the checking target</param>
        /// <returns>true　Normal finish/false　It is not included in the check object / Error</returns>
        public static bool CheckCharacterSize(bool i_permitOneByte, bool i_permitTwoBytes, string i_value)
        {
            // A null value passes both width tests.
            bool retVal = true;
            if (i_value != null)
            {
                // checks only when character vertical lead.
                if (!i_permitOneByte)
                {
                    // When single-byte characters are not permitted, any character in the
                    // 0x00-0xFF or halfwidth katakana range fails.
                    retVal = checkRegexStr(CHECK_REGEX_ONEBYTE, i_value);
                }
                if (retVal)
                {
                    if (!i_permitTwoBytes)
                    {
                        retVal = checkRegexStr(CHECK_REGEX_TWOBYTES, i_value);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// It is a method that we check the login name.
        /// </summary>
        /// <param name="i_value">login name</param>
        /// <returns>true :Normal finish/false:It is not included in the check object / It exceeds the number of the stake / Error</returns>
        public static bool CheckLoginUserName(string i_value)
        {
            // A null name makes the Length access throw instead of returning false.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_LOGIN_NAME)
            {
                retVal = false;
            }
            else
            {
                // True only when none of the listed symbols or a space appear; control characters
                // are tested next and also fail the name.
                retVal = checkRegexStr(CHECK_REGEX_USER_NAME, i_value);
                //CheckIsControl
                if (retVal)
                {
                    if (CheckIsControl(i_value))
                    {
                        retVal = false;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// It is a method that we check the domain name.
        /// </summary>
        /// <param name="i_value">domain name</param>
        /// <returns>true :Normal finish/false: It is not included in the check object / It exceeds the number of the stake / Error</returns>
        public static bool CheckDomainName(string i_value)
        {
            // A null name makes the Length access throw.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_DOMAIN_NAME)
            {
                retVal = false;
            }
            else
            {
                // checks two byte alphanumeric character.
                retVal = checkTwoByteString(i_value);
                if (retVal)
                {
                    retVal = checkRegexStr(CHECK_REGEX_DOMAIN_NAME, i_value);
                }
            }
            return retVal;
        }
        /// <summary>
        /// It is a method that we check the PreferenceSet's file name.
        /// </summary>
        /// <param name="i_value">PreferenceSet's file name</param>
        /// <returns>true Normal finish/false　It is not included in the check object</returns>
        public static bool CheckPreferenceSetName(string i_value)
        {
            // Unlike the login and domain checks, going over the limit throws InvalidDataException
            // instead of returning false; callers must catch it.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_PREFERENCESET_NAME)
            {
                throw new System.IO.InvalidDataException("CheckPreferenceSetName is max length over error.");
            }
            // checks for a character included in the PreferenceSetName.
            retVal = checkInvalidFileNameChars(i_value);
            return retVal;
        }

        /// <summary>
        /// It is a method that we check the PreferenceSet's comment.
        /// </summary>
        /// <param name="i_value">PreferenceSet's comment</param>
        /// <returns>true :Normal finish/false: It is not included in the check object</returns>
        public static bool CheckPreferenceSetComment(string i_value)
        {
            // The limit throws; control characters such as tab or newline make the result false.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_PREFERENCESET_COMMENT)
            {
                throw new System.IO.InvalidDataException("CheckPreferenceSetComment is max length over error.");
            }
            // checks for a character included in the PreferenceSetcomment.
            retVal = !CheckIsControl(i_value);
            return retVal;
        }
        /// <summary>
        /// It is a method that we check the preference's name.
        /// </summary>
        /// <param name="i_value">preference's name</param>
        /// <returns>true :Normal finish/false: It is not included in the check object / It exceeds the number of the stake</returns>
        public static bool CheckPreferenceName(string i_value)
        {
            // The limit throws; characters invalid in a file name make the result false.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_PREFERENCE_NAME)
            {
                throw new System.IO.InvalidDataException("CheckPreferenceName is max length over error.");
            }
            // checks for a character included in the PreferenceName.
            retVal = checkInvalidFileNameChars(i_value);
            return retVal;
        }

        /// <summary>
        /// It is a method that we check the passcode.
        /// </summary>
        /// <param name="i_value">passcode</param>
        /// <returns>true Normal finish/false　It is not included in the check object / It exceeds the number of the stake</returns>
        public static bool CheckPasscode(string i_value)
        {
            // A passcode containing DUMMY_STRING is rejected before the length test, so such a
            // value returns false and never throws even when it is too long.
            bool retVal = true;
            // "n" does not exist to put it in the dummy character string.
            if (i_value.IndexOf(DUMMY_STRING) == -1)
            {
                // checks the length of character
                if (i_value.Length > MAX_LENGHT_PASSCODE)
                {
                    throw new System.IO.InvalidDataException("CheckPasscode is max length over error.");
                }
            }
            else
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// It is a method that we check the application name.
        /// </summary>
        /// <param name="i_value">the application name</param>
        /// <returns>true Normal finish/check error</returns>
        public static bool CheckApplicationName(string i_value)
        {
            // More than 130 characters throws; any one of ; < > & ' % / \ makes the result false.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_APPLICATIONNAME)
            {
                throw new System.IO.InvalidDataException("CheckApplicationName is max length over error.");
            }
            Regex regex = new Regex(CHECK_REGEX_APPLICATIONNAME);
            retVal = !regex.Match(i_value).Success;
            return retVal;
        }
        /// <summary>
        /// It is a method that we check the ApplicationID
        /// </summary>
        /// <param name="i_value">the applicationID</param>
        /// <returns>true Normal finish/check error</returns>
        public static bool CheckApplicationID(string i_value)
        {
            // A null or empty ID fails; otherwise it must be 8-4-4-4-12 hex digits with no braces,
            // such as 0123abcd-0000-0000-0000-00000000ffff.
            bool retVal = false;
            if (!String.IsNullOrEmpty(i_value))
            {
                Regex regex = new Regex(CHECK_REGEX_APPLICATIONID);
                retVal = regex.Match(i_value).Success;
            }
            return retVal;
        }
        /// <summary>
        /// It is a method that we check the Configuration's file name.
        /// </summary>
        /// <param name="i_value">Configuration's file name</param>
        /// <returns>true Normal finish/false　It is not included in the check object</returns>
        public static bool CheckConfigurationName(string i_value)
        {
            // The limit throws; characters invalid in a file name make the result false.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_CONFIGURATION_NAME)
            {
                throw new System.IO.InvalidDataException("CheckConfigurationName is max length over error.");
            }
            // checks for a character included in the ConfigurationName.
            retVal = checkInvalidFileNameChars(i_value);
            return retVal;
        }

        /// <summary>
        /// It is a method that we check the Configuration's comment.
        /// </summary>
        /// <param name="i_value">Configuration's comment</param>
        /// <returns>true :Normal finish/false: It is not included in the check object</returns>
        public static bool CheckConfigurationComment(string i_value)
        {
            // The limit throws; control characters make the result false.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_CONFIGURATION_COMMENT)
            {
                throw new System.IO.InvalidDataException("CheckConfigurationComment is max length over error.");
            }
            // checks for a character included in the PreferenceSetcomment.
            retVal = !CheckIsControl(i_value);
            return retVal;
        }
        /// <summary>
        /// It is a method that we check the backupfile name.
        /// </summary>
        /// <param name="i_value">backupfile name</param>
        /// <returns>true :Normal finish/false: It is not included in the check object</returns>
        public static bool CheckBackupFileName(string i_value)
        {
            // Only the length is tested; any character is accepted.
            bool retVal = true;
            // checks the length of character
            if (i_value.Length > MAX_LENGHT_BACKUPFILE_NAME)
            {
                throw new System.IO.InvalidDataException("CheckBackupFileName is max length over error.");
            }
            return retVal;
        }

        /// <summary>
        /// It is a method of checking whether i_value has control code or not.
        /// </summary>
        /// <param name="i_value">the string that we want to check.</param>
        /// <returns>true: i_value is controll string. / false:  i_value is no problem.</returns>
        public static bool CheckIsControl(string i_value)
        {
            // Null or empty counts as having no control characters.
            bool retVal = false;
            if (!String.IsNullOrEmpty(i_value))
            {
                char[] chars = i_value.ToCharArray();
                foreach (char c in chars)
                {
                    if (Char.IsControl(c))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// It is a method in check the Regex String.
        /// </summary>
        /// <param name="i_regexStr">a string for the check. </param>
        /// <param name="i_value">a string of a character</param>
        /// <returns>true :Normal finish/Error</returns>
        private static bool checkRegexStr(string i_regexStr, string i_value)
        {
            Regex regex = new Regex(i_regexStr);
            // The result is true when the pattern does NOT occur anywhere in the value.
            return !regex.Match(i_value).Success;
        }

        /// <summary>
        /// It is a method to check for two byte alphanumeric character.
        /// </summary>
        /// <param name="i_value">a string of a character</param>
        /// <returns>true :Normal finish/Error</returns>
        private static bool checkTwoByteString(string i_value)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
            try
            {
                bool retVal = false;
                // Encodingstring length that we converted into Shift_JIS.
                // This length result being in agreement with string length got from argument.
                // Character of string is judged that it is all halfwidth itself as it is.
                if (Encoding.GetEncoding(SHIFT_JIS).GetBytes(i_value).Length == i_value.Length)
                {
                    retVal = true;
                }

                return retVal;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// This method check the string including unnecessary characters. For example, ':' is not valid as a file name.
        /// </summary>
        private static bool checkInvalidFileNameChars(string i_value)
        {
            bool ret = true;
            // A null value throws on IndexOf rather than returning false.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // unnecessary character is included in the target character string.
                if (i_value.IndexOf(c) != -1)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Confirms whether it exceeds 512 characters.
        /// </summary>
        /// <param name="i_value">CustomServletURL</param>
        public static bool CheckServletURLLength(string i_value)
        {
            bool retVal = true;
            // Null or empty passes; exactly 512 characters passes and 513 fails.
            if (!string.IsNullOrEmpty(i_value))
            {
                // For the 512 character length that is upper end 
                if (i_value.Length > MAX_LENGHT_SERVLETURL)
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        #endregion
    }
}
