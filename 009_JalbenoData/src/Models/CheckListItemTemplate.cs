/*
 * Template for one item of a checklist template, ordered by Sort, optionally assigned to a person
 * through PersonId, and referenced by the CheckListItem rows in CheckListItems.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CheckListItemTemplate
{
    public int CheckListItemTemplateId { get; set; }

    public int CheckListTemplateId { get; set; }

    /// <summary>
    /// Optional id of a main item template; no navigation property for it is declared in this
    /// class.
    /// </summary>
    public int? MainCheckListItemTemplateId { get; set; }

    public int Sort { get; set; }

    public string Name { get; set; } = null!;

    public string Description { get; set; }

    public int? PersonId { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual CheckListTemplate CheckListTemplate { get; set; }

    public virtual ICollection<CheckListItem> CheckListItems { get; set; } = new List<CheckListItem>();

    public virtual Person Person { get; set; }
}
