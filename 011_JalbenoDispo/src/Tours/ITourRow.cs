using System;
namespace Jalbeno.Dispo.Tours {
  /// <summary>
  /// Diese Daten werden von der Toursteuerung benutzt um Daten vorzubereiten.
  /// </summary>
  public interface ITourRow {
    /// <summary>
    /// Shared fields of every tour export row, whether for a person or a cost centre.
    /// </summary>
    int TourId { get; set; }
    string TourTitle { get; set; }
    string TourDescription { get; set; }
    DateTime TourStart { get; set; }
    DateTime TourEnd { get; set; }
    /// <summary>
    /// Amount in the currency given by CurrencySymbol.
    /// </summary>
    double Sum { get; set; }
    string CostCenter { get; set; }
    string CostUnit { get; set; }
    string CurrencySymbol { get; set; }
  }
}
