/*
 * Ties one tour status to a group and an owner group, with a sort order, editable and exportable
 * flags and an optional mailing list.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class TourValidationStatus
{
    public int TourValidationStatusId { get; set; }

    public int TourStatusId { get; set; }

    public int GroupId { get; set; }

    public int OwnerGroupId { get; set; }

    public int? MailingListId { get; set; }

    public int Sort { get; set; }

    public bool IsEditable { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public bool IsExportable { get; set; }

    /// <summary>
    /// GroupId pairs with the Group navigation, which is typed as User, not as a separate group
    /// entity.
    /// </summary>
    public virtual User Group { get; set; } = null!;

    public virtual MailingList? MailingList { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual TourStatus TourStatus { get; set; } = null!;
}
