/*
 * Checks that EncryptionUtils turns a string into ciphertext that decrypts back to the same text,
 * and that encrypting the same text twice gives two different ciphertexts; the static constructor
 * sets a key before any test first touches EncryptionUtils.
 */
using Jalbeno.Data;
using Xunit;

namespace Jalbeno.Tests.Data;

public class EncryptionUtilsTests
{
    static EncryptionUtilsTests()
    {
        // EncryptionUtils reads its key once, on first use; 32 bytes make an AES-256 key.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EncryptionKey")))
            Environment.SetEnvironmentVariable("EncryptionKey", "0123456789abcdef0123456789abcdef");
    }

    [Fact]
    public void EncryptedColumnValueDecryptsToTheSameTextAndDiffersEachTime()
    {
        var first = EncryptionUtils.EncryptString("geheim");
        var second = EncryptionUtils.EncryptString("geheim");

        Assert.NotEqual(first, second);
        Assert.Equal("geheim", EncryptionUtils.DecryptString(first));
        Assert.Equal("geheim", EncryptionUtils.DecryptString(second));
    }
}
