/*
 * Names a category for PersonAttachment rows with an optional code and description and an int sort
 * order. Its PersonAttachments collection starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class PersonAttachmentCategory
{
    public int PersonAttachmentCategoryId { get; set; }

    public string? Code { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public int Sort { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual ICollection<PersonAttachment> PersonAttachments { get; set; } = new List<PersonAttachment>();
}
