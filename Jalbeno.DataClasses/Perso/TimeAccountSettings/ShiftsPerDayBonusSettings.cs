using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A bonus for days with at least ShiftsPerDay shifts (or casts of ActivityTypes; null: all), raised from ExtraBonusFrom on.</summary>
    [Serializable]
    public class ShiftsPerDayBonusSettings
    {
        public List<int> ActivityTypeIds { get; set; }
        public int ShiftsPerDay { get; set; }
        public bool CountShifts { get; set; }
        public double Multiplier { get; set; }
        public int ExtraBonusFrom { get; set; }
        public double MultiplierExtraBonus { get; set; }

        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes => ActivityTypeIds == null ? null
            : ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeIds).Where(n => n != null).ToList();
    }
}
