using Jalbeno.DataClasses;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Tax values depend on the date, so the same tax type can yield different values on different
/// days. RefreshData reloads the stored entries so that later lookups see changes.
/// </summary>
public interface ITaxService
{
    /// <summary>
    /// Holt den Steuerwert für einen Steuertyp
    /// </summary>
    /// <param name="taxType">Type der Steuer</param>
    /// <param name="day">Stund auf den sich die Steuer beziehen soll</param>
    /// <returns>den Steuerwert</returns>
    float GetTaxValue(ts_DataTaxes.TaxType taxType, DateTime day);

    /// <summary>
    /// Loads all saved Steuern entries from the database.
    /// </summary>
    void RefreshData();
}
