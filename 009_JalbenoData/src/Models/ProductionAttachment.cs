/*
 * Links a Production to an Attachment as a stored row with a note, a sort position, an owner group
 * and an optional category. Production.GetAttachments returns these rows unsorted.
 */
using System;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public partial class ProductionAttachment : IHasAttachmentAndAttachmentId {
    public int ProductionAttachmentsId { get; set; }

    public int ProductionId { get; set; }

    public int AttachmentId { get; set; }

    public string? Note { get; set; }

    public int Sort { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public int OwnerGroupId { get; set; }

    public int? ProductionAttachmentCategoryId { get; set; }

    public virtual Attachment Attachment { get; set; } = null!;

    /// <summary>
    /// This link row carries a required OwnerGroup reference, which is set to null! and stays null
    /// until assigned or loaded.
    /// </summary>
    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual Production Production { get; set; } = null!;

    public virtual ProductionAttachmentCategory? ProductionAttachmentCategory { get; set; }
}
