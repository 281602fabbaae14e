using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// One rule of a salary level's fee settings: a fixed Fee plus HourlyRate per hour for activities of ActivityTypes
    /// (none: all) on DaysOfWeek (none: all) lasting at least Minutes (0: any), or, with ActivityCount, per number of
    /// activities. Stored as XML with the settings, the activity types by id.
    /// </summary>
    [Serializable]
    public class FeeRule
    {
        public string Name { get; set; }
        public int Minutes { get; set; }
        public double Fee { get; set; }
        public double HourlyRate { get; set; }
        public int? ActivityCount { get; set; }
        public bool IsCoverFee { get; set; }
        public bool IsFeeIsPerRole { get; set; }
        public UsedRoleCategoryFactor UsedRoleCategoryFactor { get; set; }
        public List<DayOfWeek> DaysOfWeek { get; set; } = new List<DayOfWeek>();
        public List<int> ActivityTypeIds { get; set; } = new List<int>();

        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes => ActivityTypeIds == null ? new List<ts_DataActivityType>()
            : ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeIds).Where(n => n != null).ToList();

        public bool ContainsActivityType(ts_DataActivityType activityType) =>
            ActivityTypeIds == null || ActivityTypeIds.Count == 0 || (activityType != null && ActivityTypeIds.Contains(activityType.ActivityTypeId));

        public bool CheckDateRules(Date day) => DaysOfWeek == null || DaysOfWeek.Count == 0 || DaysOfWeek.Contains(day.DayOfWeek);

        public override string ToString() => Name;
    }
}
