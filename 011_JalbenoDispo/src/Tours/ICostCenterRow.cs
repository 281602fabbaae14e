namespace Jalbeno.Dispo.Tours {
  /// <summary>
  /// A tour row for one cost center.
  /// </summary>
  public interface ICostCenterRow : ITourRow {
  }

}
