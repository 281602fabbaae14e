/*
 * Lists an inventory item on a tour for a date, with an amount, an optional parts count, a note,
 * and optional links to a resource object and to a case resource object.
 */
namespace Jalbeno.Data.Models;

public partial class ToursInventoryItem
{
    public int Id { get; set; }

    public int TourId { get; set; }

    public DateOnly Date { get; set; }

    public int Amount { get; set; }

    public int OwnerGroupId { get; set; }

    public string? Note { get; set; }

    public int? ResourceObjectId { get; set; }

    public int? Parts { get; set; }

    public int? CaseResourceObjectId { get; set; }

    public virtual ResourceObject? CaseResourceObject { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual ResourceObject? ResourceObject { get; set; }

    public virtual Tour Tour { get; set; } = null!;
}
