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

        public DateTime StartTime => Start;
        public DateTime EndTime => End;
        public int VariantId { get => Get<int>("VariantId"); set => Set("VariantId", value); }
        public ts_DataVariant Variant => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataVariant_C, ts_DataVariant>(VariantId);

        private ts_DataActivityDetail m_details;

        /// <summary>The activity's sale and publishing details (a new row, saved with them, when it has none).</summary>
        public ts_DataActivityDetail AuffDetails => m_details ??= (IsNew ? null : new ts_DataActivityDetail_C(Connection ?? ts_evt.aktConnection, ActivityId).Find(_ => true))
            ?? new ts_DataActivityDetail { Connection = Connection ?? ts_evt.aktConnection, ActivityId = ActivityId };
        public int? SaleStateId => AuffDetails.SaleStateId;
        public int? PriceCategoryId => AuffDetails.PriceCategoryId;
        public string ExterneSpielplanID => AuffDetails.ExterneSpielplanID;
        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(AuffDetails.CostUnitId);

        public bool PrintStart => PrintStartTime;
        public bool PrintEnd => PrintEndTime;
        public DateTime? StartWeb => AuffDetails.StartWeb;
        public DateTime? StartVK => AuffDetails.StartVK;
        /// <summary>The activity is published on the web / sold in advance: a start date for it is set.</summary>
        public bool PublishWeb => StartWeb.HasValue;
        public bool PublishVK => StartVK.HasValue;
        /// <summary>The price category the activity is sold in, if any.</summary>
        public ts_DataPriceCategory EffectivPriceCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPriceCategory_C, ts_DataPriceCategory>(PriceCategoryId);
        /// <summary>The latest change of the activity, its details or its casts.</summary>
        public DateTime LastModifiedOnWholeActivity => new[] { LastModified, AuffDetails.IsNew ? DateTime.MinValue : AuffDetails.LastModified }
            .Concat(Cast.Select(c => c.LastModified)).Max();

        private List<ts_DataActivitySubscription> m_subscriptions;

        /// <summary>The subscriptions the activity belongs to, read on first use.</summary>
        public IList<ts_DataActivitySubscription> Subscriptions => m_subscriptions ??= IsNew ? new List<ts_DataActivitySubscription>()
            : new ts_DataActivitySubscription_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public override string ToString() => $"{Date:d} {Title}";
    }
}
