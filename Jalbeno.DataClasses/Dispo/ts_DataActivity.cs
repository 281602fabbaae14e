using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An activity: a performance, rehearsal, ... of a production on a stage (table Activities).</summary>
    [ts_Table("ActivityId", "Activities", "Activity")]
    public class ts_DataActivity : ts_DataBase
    {
        private List<ts_DataCast> m_cast;

        public int ActivityId => Get<int>("ActivityId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int LocationId { get => Get<int>("LocationId"); set => Set("LocationId", value); }
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int ActivityStatusId { get => Get<int>("ActivityStatusId"); set => Set("ActivityStatusId", value); }
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public Date Date2 => new Date(Date);
        public DateTime Start { get => Get<DateTime>("StartTime"); set => Set("StartTime", value); }
        public DateTime End { get => Get<DateTime>("EndTime"); set => Set("EndTime", value); }
        public Zeitraum Period => new Zeitraum(Start, End);
        public bool PrintStartTime { get => Get<bool>("PrintStartTime"); set => Set("PrintStartTime", value); }
        public bool PrintEndTime { get => Get<bool>("PrintEndTime"); set => Set("PrintEndTime", value); }
        public string ArtisticNote { get => Get<string>("ArtisticNote"); set => Set("ArtisticNote", value); }
        public string TechnicalNote { get => Get<string>("TechnicalNote"); set => Set("TechnicalNote", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public int? LinkedActivityId { get => Get<int?>("LinkedActivityId"); set => Set("LinkedActivityId", value); }

        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public ts_DataActivityType ActivityType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId);
        public ts_DataActivityStatus ActivityStatus
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityStatus_C, ts_DataActivityStatus>(ActivityStatusId);
            set => ActivityStatusId = value.ActivityStatusId;
        }
        public ts_DataLocation Stage => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId);
        /// <summary>The season the activity's date falls in.</summary>
        public ts_DataSeason Season => ts_evt.DataCache.GetMasterDataList<ts_DataSeason_C, ts_DataSeason>().FirstOrDefault(n => n.Period.ContainsDate(Date));
        public string Title => Production?.Title;

        /// <summary>The activity's casts, read on first use.</summary>
        public IList<ts_DataCast> Cast => m_cast ??= IsNew ? new List<ts_DataCast>() : new ts_DataCast_C(Connection ?? ts_evt.aktConnection, new CastFilter(this)).ToList();
        /// <summary>What the departments noted on the activity (note, colours, shift count), one entry a department.</summary>
        public IList<Perso.ts_DataActivityDepartmentData> DepartmentDetails => IsNew ? new List<Perso.ts_DataActivityDepartmentData>()
            : new Perso.ts_DataActivityDepartmentData_C(Connection ?? ts_evt.aktConnection, ActivityId);

        /// <summary>
        /// The running number of a numbered activity type: how many activities of the same production and type
        /// lie on or before this one in its season ("" for unnumbered types).
        /// </summary>
        public string ProbenNr()
        {
            if (IsNew || ActivityType?.IsNumbered != true) return string.Empty;
            var season = Season;
            var filter = new ActivityFilter { ProductionId = ProductionId, ActivityTypeId = ActivityTypeId, End = Start, Start = season?.Period.Start };
            var con = Connection ?? ts_evt.aktConnection;
            return new ts_DataActivity_C(con, filter).Count(n => n.Start < Start || n.Start == Start && n.ActivityId <= ActivityId).ToString();
        }

        public override string ToString() => $"{Date:d} {Title}";
    }
}
