/*
 * Holds a customer's license data read from XML and reduces its product entries to one summary per
 * product. GetProductLicenseSummaries and the single-product overload both pass a group of entries
 * for one product to the private GetProductLicenseSummary. That method drops entries expired on a
 * reference date and folds the remaining ones into flags and counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.License;

/// <summary>
/// Eigentliche Lizenzinformationen, welche pro Produkt in der Lizenzdatei hinterlegt sind.
/// </summary>
[XmlRoot("LicenseData")]
public class LicenseData
{
    public string CustomerName { get; set; }

    public string CustomerId { get; set; }

    public DateTime GenerationDate { get; set; }

    public List<ProductLicenseData> ProductLicenses { get; set; }

    /// <summary>
    /// Lazy filter that is evaluated again on every enumeration. It uses IsExpired, not a reference
    /// date.
    /// </summary>
    public IEnumerable<ProductLicenseData> ValidProductLicenses => ProductLicenses.Where(n => !n.IsExpired && !n.IsUnknownProduct);

    /// <summary>
    /// Entries with unknown products are skipped. The result has one summary per distinct Product,
    /// and a null reference date means today.
    /// </summary>
    public List<ProductLicenseSummary> GetProductLicenseSummaries(DateTime? expirationReferenceDate = null)
    {
        if (ProductLicenses == null)
        {
            return new List<ProductLicenseSummary>(0);
        }
        
        return ProductLicenses
            .Where(l => !l.IsUnknownProduct)
            .GroupBy(l => l.Product)
            .Select(l => GetProductLicenseSummary(l, expirationReferenceDate))
            .ToList();
    }
    
    private static ProductLicenseSummary GetProductLicenseSummary(IGrouping<JalbenoProduct, ProductLicenseData> productLicenseGroup, DateTime? expirationReferenceDate)
    {
        var customerLicense = new ProductLicenseSummary();
        customerLicense.Product = productLicenseGroup.Key;

        // Example: with no reference date, an entry is judged against today's date at midnight.
        var expirationDate = expirationReferenceDate.GetValueOrDefault(DateTime.Today);
        
        // The seed assumes demo and expired. Each unexpired entry clears the expired flag, keeps
        // demo only if it is a demo itself, sets house if it is a house license, and adds its
        // counts. Example: one demo entry (view 2) plus one full entry (view 1, full 3) gives demo
        // false, view 3, full 3. If every entry has expired, the seed comes back unchanged.
        var (isHouseLicense, isDemo, isProductExpired, viewLicenseCount, fullLicenseCount) = productLicenseGroup.Where(l => !l.IsExpiredOn(expirationDate))
            .Aggregate((isHouseLicense: false, isDemo: true, isProductExpired: true, viewLicenseCount: 0, fullLicenseCount: 0),
                (tuple, data) => (tuple.isHouseLicense || data.IsHouseLicense, tuple.isDemo && data.IsDemo, false, tuple.viewLicenseCount + data.ViewLicenseCount, tuple.fullLicenseCount + data.FullLicenseCount)
            );

        if (isProductExpired)
        {
            customerLicense.IsProductExpired = true;
        }
        else
        {
            customerLicense.IsDemo = isDemo;
            
            // A house license leaves the view and full counts unassigned.
            if (isHouseLicense)
            {
                customerLicense.IsHouseLicense = true;                    
            }
            else
            {
                customerLicense.ViewLicenseCount = viewLicenseCount;
                customerLicense.FullLicenseCount = fullLicenseCount;
            }
        }

        return customerLicense;
    }

    /// <summary>
    /// Returns null when ProductLicenses is null or has no entry for the product. Unlike the list
    /// method, it does not skip unknown products, and it always checks expiry against today.
    /// </summary>
    public ProductLicenseSummary? GetProductLicenseSummary(JalbenoProduct product)
    {
        var productLicenseGroup = ProductLicenses?
            .Where(l => l.Product == product)
            .GroupBy(l => l.Product)
            .FirstOrDefault();

        if (productLicenseGroup == null)
        {
            return null;
        }
        
        return GetProductLicenseSummary(productLicenseGroup, null);
    }
}
