/*
 * Holds a row tied to one DutyRoster by a required int id and its navigation, plus Lm, Um, Lc and
 * Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CostUnitWorkingTime
{
    public int CostUnitWorkingTimeId { get; set; }

    public int DutyRosterId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual DutyRoster DutyRoster { get; set; }
}
