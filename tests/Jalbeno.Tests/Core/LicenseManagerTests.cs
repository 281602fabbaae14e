using System;
using Jalbeno.Core.License;
using Xunit;

namespace Jalbeno.Tests.Core;

public class LicenseManagerTests
{
    /// <summary>The public key licences are verified against is not in the tree, so no stored licence passes.</summary>
    [Fact]
    public void EveryStoredLicenceIsRefused()
        => Assert.ThrowsAny<Exception>(() => LicenseManager.GetLicenseData("<License><CustomerName>x</CustomerName></License>"));
}
