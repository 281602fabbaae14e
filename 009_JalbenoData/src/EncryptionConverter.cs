using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Jalbeno.Data
{
    /// <summary>
    /// EF Core converter that stores strings encrypted and reads them back decrypted.
    /// </summary>
    public class EncryptionConverter : ValueConverter<string, string>
    {
        /// <summary>
        /// Each save yields a new ciphertext, so encrypted columns cannot be matched by equality in
        /// queries.
        /// </summary>
        public EncryptionConverter()
            : base(
                  // Encrypt the value before saving it to the database
                  value => EncryptionUtils.EncryptString(value),
                  value => EncryptionUtils.DecryptString(value),
                  null)
        {
        }
    }
}
