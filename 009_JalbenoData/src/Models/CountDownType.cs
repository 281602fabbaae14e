/*
 * Names a kind of countdown with a flag for adding a performance countdown, and lists the activity
 * types and countdowns that use it; Um and Uc are nullable here.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CountDownType
{
    public int CountDownTypeId { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool AddPerformanceCountDown { get; set; }

    public virtual ICollection<ActivityType> ActivityTypes { get; set; } = new List<ActivityType>();

    public virtual ICollection<CountDown> CountDowns { get; set; } = new List<CountDown>();
}
