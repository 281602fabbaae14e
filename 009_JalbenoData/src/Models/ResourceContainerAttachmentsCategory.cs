/*
 * Names a category for resource container attachments, with an optional code and a module number
 * stored as a short, and collects the attachments filed under it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceContainerAttachmentsCategory
{
    public int ResourceContainerAttachmentsCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public short Module { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ResourceContainerAttachment> ResourceContainerAttachments { get; set; } = new List<ResourceContainerAttachment>();
}
