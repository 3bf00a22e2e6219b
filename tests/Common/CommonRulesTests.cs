/*
 * Checks the shared helpers that other code relies on: version ordering, input validators,
 * exception wrapping and status mapping, and two encryption round trips. Each fact builds its
 * inputs inline and calls static helpers or a new comparer, so the facts share no state and can
 * run in any order. The expected values are the contract that any change to these helpers must
 * keep.
 */
using System;
using System.IO;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Xunit;

namespace Valrotro.Dam.Tests.Common
{
    /// <summary>Rules of 062 (Common) that the jobs rest on.</summary>
    public class CommonRulesTests
    {
        [Fact]
        public void VersionCompare_OrdersPartsByNumberThenLength()
        {
            VersionCompare cmp = new VersionCompare();
            // Parts compare as numbers, not text. Because 10 > 9, "1.10" sorts after "1.9", and
            // "2.0" sorts before "10.0" even though the character '1' is less than '2'.
            Assert.True(cmp.Compare("1.10", "1.9") > 0);
            Assert.True(cmp.Compare("2.0", "10.0") < 0);
            // When all shared parts are equal, the version with more parts is greater, so "1.0" <
            // "1.0.0".
            Assert.True(cmp.Compare("1.0", "1.0.0") < 0);
            Assert.Equal(0, cmp.Compare("3.2.1", "3.2.1"));
            // null sorts below a real version and above nothing: null and the empty string compare
            // as equal, while "1.0" beats the empty string.
            Assert.True(cmp.Compare(null, "1.0") < 0);
            Assert.True(cmp.Compare("1.0", string.Empty) > 0);
            Assert.Equal(0, cmp.Compare(null, string.Empty));
        }

        [Fact]
        public void ValidateChecker_RangeAndLengthBoundsAreInclusive()
        {
            // Bounds are inclusive: the maximum 10 passes, while 10.5 and 0 fall outside 1..10.
            Assert.True(ValidateChecker.CheckMaxMinRange("1", "10", "10"));
            Assert.False(ValidateChecker.CheckMaxMinRange("1", "10", "10.5"));
            Assert.False(ValidateChecker.CheckMaxMinRange("1", "10", "0"));
            // An empty maximum leaves the range open above. A value that is not a number is not
            // rejected by this check, as the "abc" case asserts.
            Assert.True(ValidateChecker.CheckMaxMinRange("1", "", "50"));
            Assert.True(ValidateChecker.CheckMaxMinRange("1", "10", "abc"));

            // Length bounds are inclusive too: for 2..5, five characters pass, while one and six
            // fail. null returns false instead of throwing.
            Assert.True(ValidateChecker.CheckStringLength("2", "5", "abcde"));
            Assert.False(ValidateChecker.CheckStringLength("2", "5", "a"));
            Assert.False(ValidateChecker.CheckStringLength("2", "5", "abcdef"));
            Assert.False(ValidateChecker.CheckStringLength("2", "5", null));
            // With an empty minimum and a maximum of 3, a four-character value still fails.
            Assert.False(ValidateChecker.CheckStringLength("", "3", "abcd"));
        }

        [Fact]
        public void ValidateChecker_CharacterSetsIgnoreCase()
        {
            // Allowed-set checks ignore case: "CAB" uses only a, b and c, while "abd" fails on the
            // d.
            Assert.True(ValidateChecker.CheckAvailableString("abc", "CAB"));
            Assert.False(ValidateChecker.CheckAvailableString("abc", "abd"));
            // Forbidden characters are matched without regard to case, so the "A" in "XyA" trips
            // the forbidden "a".
            Assert.False(ValidateChecker.CheckDisableString("a", "XyA"));
            Assert.True(ValidateChecker.CheckDisableString("a", "xyz"));
            // With the flags false and true, any upper-case letter fails and an all-lower-case
            // value passes.
            Assert.False(ValidateChecker.CheckCaseString(false, true, "abC"));
            Assert.True(ValidateChecker.CheckCaseString(false, true, "abc"));
        }

        [Fact]
        public void ValidateChecker_ApplicationIdAndNameRules()
        {
            // An ID in the hyphenated 8-4-4-4-12 hex form passes; dropping its last digit makes it
            // fail.
            Assert.True(ValidateChecker.CheckApplicationID("3652840c-25e1-4a36-b76d-353b3f73638b"));
            Assert.False(ValidateChecker.CheckApplicationID("3652840c-25e1-4a36-b76d-353b3f73638"));
            Assert.True(ValidateChecker.CheckApplicationName("Scan to Folder"));
            // Angle brackets make a name invalid and return false, but a name of 131 characters
            // throws InvalidDataException instead.
            Assert.False(ValidateChecker.CheckApplicationName("Scan<Folder>"));
            Assert.Throws<InvalidDataException>(() => ValidateChecker.CheckApplicationName(new string('a', 131)));
            // Login names accept letters and digits and reject '@'. Unlike application names, a
            // 33-character login name returns false rather than throwing.
            Assert.True(ValidateChecker.CheckLoginUserName("operator01"));
            Assert.False(ValidateChecker.CheckLoginUserName("op@rator"));
            Assert.False(ValidateChecker.CheckLoginUserName(new string('a', 33)));
        }

        [Fact]
        public void ChangeException_GenerateError_WrapsByCauseAndKeepsServiceExceptions()
        {
            // The detail code of each wrapped exception is the bitwise OR of the module and API
            // ids, as checked below.
            uint module = ModuleErrId.Common;
            const uint api = 0x00000A00u;

            // Out-of-memory gets its own service type, and the message puts the caller's context
            // text after a fixed prefix.
            SrvcException oom = ChangeException.GenerateError(module, api, "load", new OutOfMemoryException());
            Assert.IsType<SrvcOutOfMemoryException>(oom);
            Assert.Equal(module | api, oom.DetailCode);
            Assert.Equal("Memory exception:load", oom.Message);

            // Casts and other causes both become general service exceptions with different
            // prefixes; in the cast case the cause is kept as the inner exception.
            SrvcException cast = ChangeException.GenerateError(module, api, "read", new InvalidCastException("bad"));
            Assert.IsType<SrvcGeneralException>(cast);
            Assert.StartsWith("Invalid cast:read", cast.Message);
            Assert.IsType<InvalidCastException>(cast.InnerException);

            SrvcException general = ChangeException.GenerateError(module, api, "io", new IOException("disk"));
            Assert.IsType<SrvcGeneralException>(general);
            Assert.StartsWith("General exception:io", general.Message);

            // A service exception is returned as the same instance rather than wrapped, and null
            // input gives null.
            SrvcNoSuchKeyException own = new SrvcNoSuchKeyException(module, api, "no key");
            Assert.Same(own, ChangeException.GenerateError(module, api, "x", own));
            Assert.Null(ChangeException.GenerateError(module, api, "x", null));
        }

        [Fact]
        public void ChangeException_Exception2Code_MapsServiceExceptionsToStatus()
        {
            // Each service exception type maps to its own status, while an exception that is not a
            // service exception maps to Ok.
            Assert.Equal(Status.OutOfMemoryError, ChangeException.Exception2Code(new SrvcOutOfMemoryException("m", null)));
            Assert.Equal(Status.InvalidParameterError, ChangeException.Exception2Code(new SrvcInvalidParametertException("p")));
            Assert.Equal(Status.NullReferenceError, ChangeException.Exception2Code(new SrvcNullReferenceException()));
            Assert.Equal(Status.GeneralError, ChangeException.Exception2Code(new SrvcGeneralException("g")));
            Assert.Equal(Status.Ok, ChangeException.Exception2Code(new IOException("other")));
            // A database exception is not mapped; the same instance is rethrown to the caller.
            SrvcDataBaseException db = new SrvcDataBaseException("db");
            Assert.Same(db, Assert.Throws<SrvcDataBaseException>(() => ChangeException.Exception2Code(db)));
        }

        [Fact]
        public void CryptString_DecryptsWhatItEncryptedWithTheKeyRingKey()
        {
            // Encryption returns the key id, the cipher bytes and the IV, and decryption needs all
            // three.
            int keyId;
            byte[] data;
            byte[] iv;
            CryptString.EncryptString("p@ss word", out keyId, out data, out iv);
            // This only checks that the output differs from the UTF-16 bytes of the plain text,
            // not that it matches any particular cipher text.
            Assert.NotEqual(System.Text.Encoding.Unicode.GetBytes("p@ss word"), data);
            string plain;
            CryptString.DecryptString(keyId, data, iv, out plain);
            Assert.Equal("p@ss word", plain);
        }

        [Fact]
        public void AESCrawler_RoundTripsWithThePasswordOnly()
        {
            // The two calls share only the password. A wrong password makes decryption throw a
            // service exception rather than return other text.
            string cipher = AESCrawler.Encrypt("secret", "device admin");
            Assert.NotEqual("device admin", cipher);
            Assert.Equal("device admin", AESCrawler.Decrypt("secret", cipher));
            Assert.ThrowsAny<SrvcException>(() => AESCrawler.Decrypt("other", cipher));
        }
    }
}
