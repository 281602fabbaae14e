/*
 * Joins one Contract to one MeasureGroup through two required int ids, each paired with a
 * navigation property, and carries Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractMeasureGroup
{
    public int ContractMeasureGroupId { get; set; }

    public int MeasureGroupId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual MeasureGroup MeasureGroup { get; set; }

    public virtual Contract Contract { get; set; } = null!;
}
