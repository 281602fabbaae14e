/*
 * Pairs a department with a measure type by their ids, marking the measure type as required for
 * that department, and exposes both related objects.
 */
using System;

namespace Jalbeno.Data.Models;

public class DepartmentRequiredMeasureType
{
    public int DepartmentRequiredMeasureTypeId { get; set; }

    public int MeasureTypeId { get; set; }

    public int DepartmentId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Department Department { get; set; }

    public virtual MeasureType MeasureType { get; set; }
}
