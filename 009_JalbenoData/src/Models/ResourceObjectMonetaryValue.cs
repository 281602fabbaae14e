/*
 * Stores one monetary value of a resource object with a note and an optional value type; when no
 * type is set, MonetaryValueType stays null.
 */
namespace Jalbeno.Data.Models;

public partial class ResourceObjectMonetaryValue
{
    public int ResourceObjectMonetaryValueId { get; set; }

    public int ResourceObjectId { get; set; }

    public decimal? MonetaryValue { get; set; }

    public string? Note { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public int? MonetaryValueTypeId { get; set; }

    public virtual MonetaryValueType? MonetaryValueType { get; set; }

    public virtual ResourceObject ResourceObject { get; set; } = null!;
}
