/*
 * Describes a measure group with a name, a note and a level number string, optionally under a
 * parent group, and lists the contract links, contents and work areas tied to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class MeasureGroup
{
    public int MeasureGroupId { get; set; }

    public string Name { get; set; }

    public string Note { get; set; }

    /// <summary>
    /// A nullable id of another measure group with no object reference or child list here, so
    /// walking the tree means looking groups up by id.
    /// </summary>
    public int? ParentMeasureGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string LevelNumber { get; set; }

    public virtual ICollection<ContractMeasureGroup> ContractMeasureGroups { get; set; } = new List<ContractMeasureGroup>();

    public virtual ICollection<MeasureGroupContent> MeasureGroupContents { get; set; } = new List<MeasureGroupContent>();

    public virtual ICollection<WorkArea> WorkAreas { get; set; } = new List<WorkArea>();
}
