using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>One rule of the hours-by-day-type formula: the working time windows counted, for the activity types listed (none: all).</summary>
    [Serializable]
    public class HoursByDayTypeSetting
    {
        public List<WorkTimePredicate> WorkTimePredicates { get; set; } = new List<WorkTimePredicate>();
        public List<int> ActivityTypeIds { get; set; }

        /// <summary>The activity types whose casts count; null: every activity.</summary>
        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes
            => ActivityTypeIds == null || ActivityTypeIds.Count == 0 ? null
                : ActivityTypeIds.Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(id)).Where(n => n != null).ToList();
    }
}
