/*
 * Refers to a shift type through a required ShiftTypeId; it holds no working time model id, only
 * the ShiftType navigation.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class WorkingTimeModelDay
{
    public int WorkingTimeModelDayId { get; set; }

    public int ShiftTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ShiftType ShiftType { get; set; }
}
