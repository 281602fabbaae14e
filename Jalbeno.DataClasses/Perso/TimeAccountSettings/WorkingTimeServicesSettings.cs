using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Services counted from working time: each MinutesAsService minutes of the working-time account make a service; the remaining minutes may be carried forward to the forward account.</summary>
    [Serializable]
    public class WorkingTimeServicesSettings
    {
        public int WorkingTimeAccountId { get; set; }
        public int MinutesAsService { get; set; }
        public bool NoBaseServices { get; set; }
        public bool CountOverlapingMinutesPerDayAsService { get; set; }
        public bool CountOverlappingMinutesPerShiftAsService { get; set; }
        public int MinutesBetweenSeparateShifts { get; set; }
        public bool DailyRemainingMinutes { get; set; }
        public bool ForwardMinutes { get; set; }
        public int WorkingForwardTimeAccountId { get; set; }
        public bool CalculateFee { get; set; }
        public List<int> CountAccountAsServiceIds { get; set; } = new List<int>();
        public HolidayBehaviour HolidayBehaviour { get; set; }
        /// <summary>The holiday categories the behaviour names, with the factor of their services.</summary>
        public List<HolidayServiceSetting> HolidaySettings { get; set; } = new List<HolidayServiceSetting>();
        public List<int> StageIds { get; set; }
        [XmlIgnore]
        public ts_DataTimeAccount WorkingForwardTimeAccount => WorkingForwardTimeAccountId is int id && id != 0 ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id) : null;
        /// <summary>The stages whose casts count; null or empty: all.</summary>
        [XmlIgnore]
        public IList<ts_DataLocation> StageList => StageIds?.Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(id)).Where(n => n != null).ToList();
    }
}
