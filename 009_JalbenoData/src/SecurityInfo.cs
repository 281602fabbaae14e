namespace Jalbeno.Data
{
    /// <summary>
    /// A record containing security information, such as encryption keys.
    /// </summary>
    /// <remarks>
    /// Initializes a new instance of the <see cref="SecurityInfo"/> record.
    /// </remarks>
    /// <param name="EncryptionKey">The encryption key to be used for cryptographic operations.</param>
    public record SecurityInfo(string EncryptionKey)
    {
        /// <summary>
        /// Gets the encryption key.
        /// </summary>
        /// <value>A string representing the encryption key.</value>
        public string EncryptionKey { get; init; } = EncryptionKey;
    }
}
