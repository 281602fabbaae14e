/*
 * Declares costume operations on resources and resource containers: copying a part, printing a
 * costume or part to a string, mailing a costume, and part descriptions.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Interfaces
{
  public interface ICostumeService
  {
    ts_DataResource CopyCostumepart(ts_DataResource resource);

    string PrintCostume(ts_DataResourceContainer costume);

    string PrintCostumePart(ts_DataResource costumePart);

    OperationResult SendMail(ts_DataResourceContainer costume);
    void CheckAndAddResourceObjects(ts_DataResource resource);

    string GetPartsOfCostumeDescription(ts_DataResourceObject resourceObj);
    /// <summary>
    /// Adjusts prices of one price type by a percentage.
    /// </summary>
    bool AdjustCostumePartPrices(ts_DataResourcePrice.PriceTypes priceType, float percent, ts_DataResourcePrice.DecimalPlaces decimalPlaces, bool notAdjustToday);
  }
}
