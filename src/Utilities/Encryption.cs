/*
 * AES under one fixed key and IV turns UTF-8 text into Base64 and back; nothing varies per call,
 * so equal texts always give equal outputs.
 */
namespace System
{
    using System.Security.Cryptography;
    using System.Text;

    // Reversible encryption of the stored passwords.
    public class Encryption
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("KendoDateSample.PasswordKey.2013");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("KendoDateSample!");

        public string EncryptString(string value)
        {
            using (var aes = Aes.Create())
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                // CBC with PKCS7 padding by default: 'secret123', 9 bytes, pads to 16 and comes
                // out as 24 Base64 characters.
                return Convert.ToBase64String(aes.CreateEncryptor(Key, IV).TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public string DecryptString(string value)
        {
            using (var aes = Aes.Create())
            {
                var bytes = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(aes.CreateDecryptor(Key, IV).TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
