/*
 * Holds a row tied to one JourneyGroup by a required int id and its navigation, plus Lm, Um, Lc
 * and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class JourneyTimetableProductionDefault
{
    public int JourneyTimetableProductionDefaultId { get; set; }

    public int JourneyGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual JourneyGroup JourneyGroup { get; set; }
}
