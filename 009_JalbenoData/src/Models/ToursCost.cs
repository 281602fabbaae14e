/*
 * Records one cost entry for a cost unit and owner group on a date, with projected, actual and
 * actual tour costs as optional decimals, plus a note; it holds no tour id.
 */
namespace Jalbeno.Data.Models;

public partial class ToursCost
{
    public int Id { get; set; }

    public int OwnerGroupId { get; set; }

    public int CostUnitId { get; set; }

    public DateOnly Date { get; set; }

    public string? Description { get; set; }

    public decimal? ProjectedCosts { get; set; }

    public decimal? ActualCosts { get; set; }

    public decimal? ActualTourCosts { get; set; }

    public string? Note { get; set; }

    public virtual CostUnit CostUnit { get; set; } = null!;

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;
}
