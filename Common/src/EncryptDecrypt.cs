/*
 * Both methods share one format: Base64 of the 16-byte IV followed by the CBC ciphertext, under a
 * key hashed from Key, so text decrypts only under the same Key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// Encrypts the stored SharePoint passwords with AES; the key is derived from the configured
    /// EncryptionKey.
    /// </summary>
    public static class EncryptDecrypt
    {
        public static string Key = string.Empty;

        public static string Encryption(string text)
        {
            using (Aes aes = Create())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.EncryptCbc(plain, aes.IV);
                // Aes.Create gives each call a fresh random IV; prepending it lets Decryption take
                // it back from the first 16 bytes.
                byte[] output = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(output, 0);
                cipher.CopyTo(output, aes.IV.Length);
                return Convert.ToBase64String(output);
            }
        }

        public static string Decryption(string text)
        {
            using (Aes aes = Create())
            {
                byte[] input = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(aes.DecryptCbc(input.AsSpan(16), input.AsSpan(0, 16)));
            }
        }

        private static Aes Create()
        {
            Aes aes = Aes.Create();
            // SHA-256 always yields 32 bytes, so any Key length gives an AES-256 key.
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(Key));
            return aes;
        }
    }
}
