using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Encryption of stored passwords (file transfer, zip): AES with the key from the EncryptionKey environment
    /// variable (16, 24 or 32 UTF-8 bytes), as Jalbeno.Data.EncryptionUtils; the result is Base64 of IV + cipher text.
    /// </summary>
    public static class ts_Crypto
    {
        private static byte[] GetKey()
        {
            string key = Environment.GetEnvironmentVariable("EncryptionKey");
            if (string.IsNullOrEmpty(key))
                throw new InvalidOperationException("No EncryptionKey set");
            return Encoding.UTF8.GetBytes(key);
        }

        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return plainText;
            using var aes = Aes.Create();
            aes.Key = GetKey();
            aes.GenerateIV();
            using var ms = new MemoryStream();
            ms.Write(aes.IV, 0, aes.IV.Length);
            using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
            using (var writer = new StreamWriter(cs))
                writer.Write(plainText);
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>The plain text of a value made by Encrypt; null or empty stays as it is.</summary>
        public static string Decrypt(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText))
                return encryptedText;
            byte[] data = Convert.FromBase64String(encryptedText);
            using var aes = Aes.Create();
            aes.Key = GetKey();
            aes.IV = data.AsSpan(0, 16).ToArray();
            using var ms = new MemoryStream(data, 16, data.Length - 16);
            using var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read);
            using var reader = new StreamReader(cs);
            return reader.ReadToEnd();
        }
    }
}
