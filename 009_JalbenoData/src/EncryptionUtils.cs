using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.Data
{
    /// <summary>
    /// Static helper for AES encryption of string columns; both directions read the key from the
    /// EncryptionKey environment variable, captured once when the class is first used.
    /// </summary>
    public static class EncryptionUtils
    {
        /// <summary>
        /// Ensures that the encryption key is present. Throws an exception if not.
        /// </summary>
        private static void EnsureEncryptionKeyIsPresent()
        {
            // Null and empty are both rejected, so a missing variable fails on first use rather
            // than at startup.
            if (string.IsNullOrEmpty(encryptionKey))
            {
                throw new ConfigurationException("No EncryptionKey set", false);
            }
        }

        /// <summary>
        /// The encryption key.
        /// </summary>
        private static readonly string encryptionKey = Environment.GetEnvironmentVariable("EncryptionKey");

        /// <summary>
        /// Encrypts the specified string using AES encryption.
        /// </summary>
        /// <param name="stringToEncrypt">The string to be encrypted.</param>
        /// <returns>A Base64 encoded string that is the result of the encryption.</returns>
        public static string EncryptString(string stringToEncrypt)
        {
            EnsureEncryptionKeyIsPresent();
            using (Aes aes = Aes.Create())
            {
                // The key is the raw UTF-8 bytes of the variable, so its byte length must be 16,
                // 24 or 32; any other length makes AES reject the key.
                aes.Key = Encoding.UTF8.GetBytes(encryptionKey);
                // A fresh random IV per call means the same plaintext encrypts to different
                // ciphertext each time.
                aes.GenerateIV();

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    // Prepend the IV to the encrypted data
                    ms.Write(aes.IV, 0, aes.IV.Length);

                    // The CryptoStream must be disposed before ToArray so the final padded block
                    // is flushed into the stream.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cs))
                        {
                            writer.Write(stringToEncrypt);
                        }
                    }

                    // Output layout is IV followed by ciphertext, Base64 encoded; DecryptString
                    // depends on this order.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts the specified encrypted string using AES decryption.
        /// </summary>
        /// <param name="encryptedString">The encrypted string to be decrypted.</param>
        /// <returns>The decrypted string.</returns>
        public static string DecryptString(string encryptedString)
        {
            EnsureEncryptionKeyIsPresent();
            // Input must be valid Base64 produced by EncryptString; other text throws here.
            byte[] encryptedData = Convert.FromBase64String(encryptedString);

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(encryptionKey);

                // Extract the IV from the beginning of the encrypted data
                byte[] iv = new byte[16]; // AES block size is 16 bytes
                // Data shorter than 16 bytes throws here because no full IV can be read.
                Array.Copy(encryptedData, 0, iv, 0, iv.Length);
                aes.IV = iv;

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                // The reader covers only the bytes after the IV, so the IV is never decrypted as
                // payload.
                using (MemoryStream ms = new MemoryStream(encryptedData, iv.Length, encryptedData.Length - iv.Length))
                {
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cs))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
