/*
 * Records one borrowing of a resource object over a Start to End span, with start and end offsets,
 * the ordering user id and optional contact details. It also holds public and internal info texts,
 * an owner group and a free-form data string.
 */
namespace Jalbeno.Data.Models;

public partial class ResourceObjectBorrow
{
    public int Id { get; set; }

    public int ResourceObjectId { get; set; }

    public int StartOffset { get; set; }

    public int EndOffset { get; set; }

    public DateTime Start { get; set; }

    public DateTime End { get; set; }

    public string? OrdererPublicInfo { get; set; }

    public string? OrdererInternalInfo { get; set; }

    public int OrdererUserId { get; set; }

    public string? OrdererEmail { get; set; }

    public string? OrdererPhone { get; set; }

    public int OwnerGroupId { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public string? ResourceObjectBorrowData { get; set; }
}
