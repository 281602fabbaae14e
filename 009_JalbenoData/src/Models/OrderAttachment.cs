/*
 * Links one Order to one Attachment as a stored row with a note and a Sort position.
 * Order.GetAttachments returns these rows without applying Sort.
 */
using System;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public partial class OrderAttachment : IHasAttachmentAndAttachmentId {
    public int OrderAttachmentId { get; set; }

    public int OrderId { get; set; }

    public int AttachmentId { get; set; }

    public string? Note { get; set; }

    public int Sort { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual Attachment Attachment { get; set; } = null!;

    public virtual Order Order { get; set; } = null!;
}
