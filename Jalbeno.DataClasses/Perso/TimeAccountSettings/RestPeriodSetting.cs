/*
 * The rule is stored as plain ids; the activity types are looked up in the data cache on every
 * read of ActivityTypes1 or ActivityTypes2, and ids without a cached row are dropped.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A rest period shorter than RestPeriodMinutes between two casts, optionally only between activity types (null: any) and on multi-performance days.</summary>
    [Serializable]
    public class RestPeriodSetting
    {
        public int RestPeriodMinutes { get; set; }
        public bool? IsMultiPerformanceDay { get; set; }
        /// <summary>
        /// These lists have no default, so a rule read without them keeps null, which Resolve
        /// passes on unchanged.
        /// </summary>
        public List<int> ActivityTypeIds1 { get; set; }
        public List<int> ActivityTypeIds2 { get; set; }

        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes1 => Resolve(ActivityTypeIds1);
        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes2 => Resolve(ActivityTypeIds2);

        /// <summary>
        /// Each call builds a new list; unknown ids give an empty list, not null.
        /// </summary>
        private static IList<ts_DataActivityType> Resolve(List<int> ids)
            => ids == null ? null : ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ids).Where(n => n != null).ToList();
    }
}
