using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The stand-by share between MinStandbyMinutes and MaxStandbyMinutes.</summary>
    [Serializable]
    public class StandByDutySettings
    {
        public int MinStandbyMinutes { get; set; }
        public int MaxStandbyMinutes { get; set; }
        /// <summary>The working time windows whose hours count as stand-by.</summary>
        public List<WorkTimePredicate> WorkItemPredicates { get; set; } = new List<WorkTimePredicate>();
    }
}
