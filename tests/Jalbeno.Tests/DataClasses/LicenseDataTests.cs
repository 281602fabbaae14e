/*
 * Checks the mapping from JalbenoProduct to ts_Module, where Dispo gets its own module and each
 * other listed product maps to None. It also checks how CountLicenses splits user licenses by
 * type.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Xunit;

namespace Jalbeno.Tests.DataClasses;

public class LicenseDataTests
{
    [Fact]
    public void DispoMapsToItsModule()
        => Assert.Equal(ts_Module.Dispo, ts_evt.ConvertProductToModule(JalbenoProduct.Dispo));

    [Theory]
    [InlineData(JalbenoProduct.None)]
    [InlineData(JalbenoProduct.Unknown)]
    [InlineData(JalbenoProduct.Jalbeno)]
    [InlineData(JalbenoProduct.JalbenoBasic)]
    [InlineData(JalbenoProduct.JalbenoApi)]
    [InlineData(JalbenoProduct.DispoFees)]
    [InlineData(JalbenoProduct.Aac)]
    [InlineData(JalbenoProduct.PaymentFileTranslator)]
    public void ProductsWithoutModuleMapToNone(JalbenoProduct product)
        => Assert.Equal(ts_Module.None, ts_evt.ConvertProductToModule(product));

    /// <summary>
    /// Two ReadOnly entries against one ReadAndWrite and one V4Extended give two of each kind, so
    /// V4Extended must be counted together with ReadAndWrite, not with ReadOnly.
    /// </summary>
    [Fact]
    public void CountLicensesSeparatesViewFromFullLicences()
    {
        var licenses = new[] { JalbenoLicenseType.ReadOnly, JalbenoLicenseType.ReadAndWrite, JalbenoLicenseType.V4Extended, JalbenoLicenseType.ReadOnly }
            .Select(t => new ts_DataUserLicense { LicenseType = t });
        Assert.Equal((2, 2), licenses.CountLicenses());
    }
}
