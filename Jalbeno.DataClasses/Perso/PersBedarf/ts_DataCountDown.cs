using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.PersBedarf
{
    /// <summary>
    /// A countdown of a production: activities of one type that are planned back from activities of another type
    /// (table CountDowns).
    /// </summary>
    [ts_Table("CountDownId", "CountDowns", "CountDown")]
    public class ts_DataCountDown : ts_DataBase
    {
        public int CountDownId => Get<int>("CountDownId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int? ForActivityTypeId { get => Get<int?>("ForActivityTypeId"); set => Set("ForActivityTypeId", value); }
        public int CountDownTypeId { get => Get<int>("CountDownTypeId"); set => Set("CountDownTypeId", value); }
        public int? LocationId { get => Get<int?>("LocationId"); set => Set("LocationId", value); }
        /// <summary>The performance stage the countdown applies to on tour.</summary>
        public int? RulePerformanceStageId { get => Get<int?>("RulePerformanceStageId"); set => Set("RulePerformanceStageId", value); }

        public ts_DataActivityType ForActivityType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ForActivityTypeId);
            set => ForActivityTypeId = value?.ActivityTypeId;
        }

        /// <summary>The stage the countdown's activities take place on; null for the stage of the activity.</summary>
        public ts_DataLocation Location => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId);

        /// <summary>The type of the countdown's activities.</summary>
        public ts_DataActivityType AuffTyp
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId);
            set => ActivityTypeId = value.ActivityTypeId;
        }

        public ts_DataProduction Stueck
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
            set => ProductionId = value.ProductionId;
        }

        /// <summary>The roles of the countdown (the production's roles that name it).</summary>
        public System.Collections.Generic.IList<ts_DataCountDownRoles> CountDownRoles => IsNew ? new System.Collections.Generic.List<ts_DataCountDownRoles>()
            : System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(Stueck?.Roles ?? new System.Collections.Generic.List<ts_DataRole>(), n => n.CountDownId == CountDownId), n => new ts_DataCountDownRoles(n)));

        public ts_DataCountDownType CountDownTypes
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCountDownType_C, ts_DataCountDownType>(CountDownTypeId);
            set => CountDownTypeId = value.CountDownTypeId;
        }

        /// <summary>The jobs of the countdown: the production's roles that name it.</summary>
        public System.Collections.Generic.IList<ts_DataRole> Aufgaben => IsNew ? new System.Collections.Generic.List<ts_DataRole>()
            : System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Stueck?.Roles ?? new System.Collections.Generic.List<ts_DataRole>(), n => n.CountDownId == CountDownId));

        /// <summary>The row that stands for the performance itself in a catalog (made by the loader, never stored).</summary>
        public bool IsPerformance { get; set; }

        /// <summary>
        /// Offset from the start point and duration of the countdown's activities, notes and print flags: the table
        /// CountDowns keeps none of them, so they read as 0, empty and null (the activity type's default) until set.
        /// </summary>
        public int BeginnOffsetMinutes { get; set; }
        public int DurationMinutes { get; set; }
        public string ArtisticNote { get; set; }
        public string TechnicalNote { get; set; }
        public string LongNote { get; set; }
        public bool? PrintStartTime { get; set; }
        public bool? PrintEndTime { get; set; }

        /// <summary>The point the countdown is planned from (the table keeps none: the start of the activity).</summary>
        public tsCountdownStartPoint StartPoint => tsCountdownStartPoint.Beginn;
    }
}
