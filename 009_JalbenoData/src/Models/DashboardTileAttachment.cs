/*
 * Links an attachment to a dashboard tile through IHasAttachmentAndAttachmentId. DashboardTileId
 * is nullable, so a row can exist without a tile, while the attachment is required.
 */
using System;


using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public class DashboardTileAttachment : IHasAttachmentAndAttachmentId
{
    public int DashboardTileAttachmentId { get; set; }

    public int? DashboardTileId { get; set; }

    public int AttachmentId { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public virtual Attachment Attachment { get; set; } = null!;

    public virtual DashboardTile DashboardTile { get; set; }
}
