/*
 * Unit tests of UserModel without the database: Validate results, the stored-password round trip,
 * phone formatting and the user-type checks.
 */
using System;
using System.Linq;
using KendoDateSample.Models;
using Xunit;

namespace KendoDateSample.Tests
{
    public class UserModelTests
    {
        [Theory]
        [InlineData("secret123", "secret123", new string[0])]
        [InlineData("secret12", "", new[] { "PasswordConfirm" })]
        [InlineData("short1", "short1", new[] { "PasswordUnEncrypted" })]
        [InlineData("nodigits", "nodigits", new[] { "PasswordUnEncrypted" })]
        [InlineData("secret123", "secret124", new[] { "PasswordConfirm" })]
        public void Validate_checks_the_password_rule_and_its_confirmation(string password, string confirm, string[] failed)
        {
            var model = new UserModel { PasswordUnEncrypted = password, PasswordConfirm = confirm };

            // Validate gets a null context; the failing member names, flattened, name each broken
            // rule, and an empty confirmation still fails.
            Assert.Equal(failed, model.Validate(null).SelectMany(x => x.MemberNames).ToArray());
        }

        [Fact]
        public void A_stored_password_is_encrypted_and_reads_back_decrypted()
        {
            // The fixed key and IV make this the same text on every call.
            var stored = "secret123".EncryptPassword();
            var model = new UserModel { Password = stored };

            Assert.NotEqual("secret123", stored);
            Assert.Equal("secret123", model.PasswordUnEncrypted);
            // The confirmation check passes with PasswordConfirm never set, given only the stored
            // Password.
            Assert.True(model.ValidatePasswordConfirm());
        }

        [Theory]
        [InlineData("5125550101", "(512) 555-0101")]
        [InlineData("555-0101", "555-0101")]
        [InlineData(null, null)]
        public void PhoneFormatted_formats_ten_digits_only(string phone, string formatted)
        {
            // '555-0101' is not ten digits, so it stays as given; null stays null.
            Assert.Equal(formatted, new UserModel { Phone1 = phone }.PhoneFormatted);
        }

        /// <summary>
        /// Administrator counts as pharmacy too, while Provider, Id 5, is neither; the Ids come
        /// from two different enums.
        /// </summary>
        [Theory]
        [InlineData((byte)SD.Entity.UserTypes.Administrator, true, true)]
        [InlineData((byte)SD.Entity.UserTypes.Pharmacy, false, true)]
        [InlineData((byte)KendoDateSample.Utilities.UserType.Provider, false, false)]
        public void User_types_give_administrator_and_pharmacy(byte userTypeId, bool administrator, bool pharmacy)
        {
            var model = new UserModel { UserTypeId = userTypeId };

            Assert.Equal(administrator, model.GetIsAdministrator());
            Assert.Equal(pharmacy, model.GetIsPharmacy());
        }
    }
}
