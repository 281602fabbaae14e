/*
 * Checks that a new hash records an iteration count of at least one million in its first
 * colon-separated field and verifies. It also checks that a hash in the same iterations:salt:hash
 * layout, built with PBKDF2-SHA1 at 3333 iterations, still verifies and rejects a password that
 * differs only in case.
 */
using System;
using System.Security.Cryptography;
using Jalbeno.Core.Security;
using Xunit;

namespace Jalbeno.Tests.Core;

public class PasswordHashTests
{
    [Fact]
    public void NewHashesUseManyIterationsAndStoredHashesStillVerify()
    {
        var hash = PasswordHash.CreateHash("Probe2031");
        Assert.True(int.Parse(hash.Split(':')[0]) >= 1_000_000);
        Assert.True(PasswordHash.ValidatePassword("Probe2031", hash));

        var salt = new byte[24];
        var stored = "3333:" + Convert.ToBase64String(salt) + ":"
            + Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2("Probe2031", salt, 3333, HashAlgorithmName.SHA1, 24));
        Assert.True(PasswordHash.ValidatePassword("Probe2031", stored));
        Assert.False(PasswordHash.ValidatePassword("probe2031", stored));
    }
}
