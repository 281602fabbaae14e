using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.License;

/// <summary>
/// Repräsentiert die Lizenzzusammenfassung eines Jalbeno-Produkts.
/// </summary>
public struct ProductLicenseSummary
{
    /// <summary>
    /// Gibt das Jalbeno-Produkt an.
    /// </summary>
    public JalbenoProduct Product { get; set; }

    /// <summary>
    /// Gibt an, ob es sich um eine HouseLicense handelt.
    /// </summary>
    public bool IsHouseLicense { get; set; }

    /// <summary>
    /// Gibt die Anzahl der View-Lizenzen an.
    /// </summary>
    public int ViewLicenseCount { get; set; }

    /// <summary>
    /// Gibt die Anzahl der Full-Lizenzen an.
    /// </summary>
    public int FullLicenseCount { get; set; }

    /// <summary>
    /// Gibt an, ob das Produkt abgelaufen ist.
    /// </summary>
    public bool IsProductExpired { get; set; }

    /// <summary>
    /// Gibt an, ob es sich um eine Demo handelt.
    /// </summary>
    public bool IsDemo { get; set; }

    /// <summary>
    /// Überprüft, ob eine Lizenzverletzung für die angegebenen View- und Full-Lizenzen vorliegt.
    /// </summary>
    /// <param name="licenseCount">Ein Tuple mit der Anzahl der View- und der Anzahl der Vollbenutzer-Lizenzen.</param>
    /// <returns>Gibt true zurück, wenn eine Lizenzverletzung vorliegt; andernfalls false.</returns>
    public bool IsLicenseViolated((int viewLicenseCount, int fullLicenseCount) licenseCount)
    {
        return IsLicenseViolated(licenseCount.viewLicenseCount, licenseCount.fullLicenseCount);
    }

    /// <summary>
    /// Überprüft, ob eine Lizenzverletzung für die angegebenen View- und Full-Lizenzen vorliegt.
    /// </summary>
    /// <param name="viewLicenseCount">Die Anzahl der View-Lizenzen.</param>
    /// <param name="fullLicenseCount">Die Anzahl der Full-Lizenzen.</param>
    /// <returns>Gibt true zurück, wenn eine Lizenzverletzung vorliegt; andernfalls false.</returns>
    public bool IsLicenseViolated(int viewLicenseCount, int fullLicenseCount)
    {
        // A house license allows any number of users of both kinds.
        if (IsHouseLicense)
            return false;

        // Only exceeding a count is a violation; reaching it exactly is allowed. For example, 5
        // full licenses with 5 full users is fine, but 6 is not.
        if (fullLicenseCount > FullLicenseCount)
            return true;

        if (viewLicenseCount > ViewLicenseCount)
            return true;

        return false;
    }
}
