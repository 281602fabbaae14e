/*
 * Records product licenses as "ts_license" claims whose value is the product enum's name, and
 * turns those claims back into product values. Adding does not check for an existing claim, so
 * duplicates can occur.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Security;

public static class ClaimsExtensions
{
    public static void AddLicense(this List<Claim> claims, JalbenoProduct product)
    {
        claims.Add(new Claim("ts_license", product.ToString()));
    }
    
    public static void RemoveLicense(this List<Claim> claims, JalbenoProduct product)
    {
        // ToList copies the matches first, so removing items from claims does not break the
        // running enumeration; every duplicate is removed.
        foreach (Claim claim in claims.Where(v => v.Type == "ts_license" && v.Value == product.ToString())
                     .ToList())
        {
            claims.Remove(claim);
        }
    }
    
    /// <summary>
    /// The query is lazy and reads the list as it is whenever the result is enumerated.
    /// </summary>
    public static IEnumerable<JalbenoProduct> GetLicenses(this List<Claim> claims)
    {
        JalbenoProduct[] products = System.Enum.GetValues<JalbenoProduct>();
        
        // A value matching no product falls back to default(JalbenoProduct); entries equal to None
        // are dropped.
        return claims.Where(v => v.Type == "ts_license")
            .Select(v => products.FirstOrDefault(p => p.ToString() == v.Value))
            .Where(v => v != JalbenoProduct.None);
    }
}
