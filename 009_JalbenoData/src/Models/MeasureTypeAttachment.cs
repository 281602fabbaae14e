/*
 * Joins a MeasureType to an Attachment with a note and an int sort order, and implements the
 * interface that exposes an attachment and its id. Unlike some sibling classes, Uc and Um here are
 * non-nullable ints.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class MeasureTypeAttachment : Jalbeno.Data.Interfaces.IHasAttachmentAndAttachmentId
{
    public int MeasureTypeAttachmentId { get; set; }

    public int MeasureTypeId { get; set; }

    public int AttachmentId { get; set; }

    public string? Note { get; set; }

    public int Sort { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual Attachment Attachment { get; set; } = null!;

    public virtual MeasureType MeasureType { get; set; } = null!;
}
