/*
 * Pairs a qualification with a measure type through two required ids and their navigations;
 * Qualification starts as null! until it is assigned or loaded.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class QualificationRequiredMeasureType
{
    public int QualificationRequiredMeasureTypeId { get; set; }

    public int MeasureTypeId { get; set; }

    public int QualificationId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual MeasureType MeasureType { get; set; }

    public virtual Qualification Qualification { get; set; } = null!;
}
