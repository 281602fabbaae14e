/*
 * Named checklist template that owns its item templates through CheckListItemTemplates, each of
 * which carries a required CheckListTemplateId pointing back to it.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CheckListTemplate
{
    public int CheckListTemplateId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual ICollection<CheckListItemTemplate> CheckListItemTemplates { get; set; } = new List<CheckListItemTemplate>();
}
