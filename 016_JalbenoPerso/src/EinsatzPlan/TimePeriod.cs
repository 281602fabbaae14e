/*
 * A time-of-day range whose Contains includes Start and excludes End.
 */
using System;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class TimePeriod
    {
        public TimeSpan Start { get; set; }
        
        public TimeSpan End { get; set; }
        
        public bool Contains(TimeSpan time)
        {
            return Start <= time && End > time;
        }
    }
}
