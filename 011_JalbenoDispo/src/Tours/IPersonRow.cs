/*
 * A tour row that also carries a settable personnel number.
 */
namespace Jalbeno.Dispo.Tours {
  public interface IPersonRow : ITourRow {
    string PersonnelNumber { get; set; }
  }

}
