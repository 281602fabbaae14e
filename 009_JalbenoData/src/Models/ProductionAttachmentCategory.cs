/*
 * Names a category for ProductionAttachment rows with an optional code and description and a short
 * sort order. Its ProductionAttachments collection starts as an empty list. Um and Uc here are
 * nullable ints.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class ProductionAttachmentCategory
{
    public int ProductionAttachmentCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public string? Description { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ProductionAttachment> ProductionAttachments { get; set; } = new List<ProductionAttachment>();
}
