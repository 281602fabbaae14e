/*
 * Links one MeasureGroup to one MeasureType through two non-nullable int keys, with an optional
 * note. Both navigations start as null despite their non-nullable types.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class MeasureGroupContent
{
    public int MeasureGroupContentId { get; set; }

    public int MeasureGroupId { get; set; }

    public int MeasureTypeId { get; set; }

    public string? Note { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual MeasureGroup MeasureGroup { get; set; } = null!;

    public virtual MeasureType MeasureType { get; set; } = null!;
}
