/*
 * User-field helpers: FormatAsPhoneNumber and IsValidPassword are plain static methods, while
 * EncryptPassword extends string and hands the work to Encryption.
 */
namespace System
{
    using System.Linq;
    using System.Text.RegularExpressions;

    public static class StringExtensions
    {
        // Ten digits as (555) 123-4567, anything else as it came.
        public static string FormatAsPhoneNumber(string value)
        {
            return value == null ? null : Regex.Replace(value, @"^(\d{3})(\d{3})(\d{4})$", "($1) $2-$3");
        }

        // At least 8 characters & 1 digit.
        public static bool IsValidPassword(string value)
        {
            return value != null && value.Length >= 8 && value.Any(char.IsDigit);
        }

        public static string EncryptPassword(this string value)
        {
            // Null and empty strings come back as they are, unencrypted.
            return string.IsNullOrEmpty(value) ? value : new Encryption().EncryptString(value);
        }
    }
}
