using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A production (table Productions).</summary>
    [ts_Table("ProductionId", "Productions", "Production")]
    public class ts_DataProduction : ts_DataBase
    {
        /// <summary>The production type of a plan container: free entries whose text is the activity's note.</summary>
        public const byte PlanContainer = (byte)ProductionType.FreieEintragung;

        public int ProductionId => Get<int>("ProductionId");
        public string Title { get => Get<string>("Title"); set => Set("Title", value); }
        /// <summary>The roles of the production.</summary>
        public System.Collections.Generic.IList<ts_DataRole> Roles => IsNew ? new System.Collections.Generic.List<ts_DataRole>()
            : new ts_DataRole_C(Connection ?? ts_evt.aktConnection, new RoleFilter { Production = this });
        public string OriginalTitle { get => Get<string>("OriginalTitle"); set => Set("OriginalTitle", value); }
        public string ProductionCode { get => Get<string>("ProductionCode"); set => Set("ProductionCode", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int? WorkVersionId { get => Get<int?>("WorkVersionId"); set => Set("WorkVersionId", value); }
        /// <summary>The work version the production plays (column WorkVersionId); null when none.</summary>
        public ts_DataWorkVersion WorkVersion
        {
            get => WorkVersionId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersion_C, ts_DataWorkVersion>(WorkVersionId.Value);
            set => WorkVersionId = value?.WorkVersionId;
        }
        public ProductionType ProductionType { get => Get<ProductionType>("ProductionType"); set => Set("ProductionType", (byte)value); }
        /// <summary>A production of several parts: its roles are told apart by the part's title.</summary>
        public bool IsMultiPart => WorkVersionId != null;

        public ts_DataOwnerGroup OwnerGroup { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId); set => OwnerGroupId = value?.OwnerGroupId ?? 0; }

        public int GenreId { get => Get<int>("GenreId"); set => Set("GenreId", value); }
        public ts_DataGenre Genre { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataGenre_C, ts_DataGenre>(GenreId); set => GenreId = value?.GenreId ?? 0; }
        /// <summary>The daily schedule section the production's rehearsals are listed in.</summary>
        public int DailyScheduleRehearsalSectionId { get => Get<int>("DailyScheduleRehearsalSectionId"); set => Set("DailyScheduleRehearsalSectionId", value); }
        public ts_DataDailyScheduleSections DailyScheduleRehearsalSection
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDailyScheduleSections_C, ts_DataDailyScheduleSections>(DailyScheduleRehearsalSectionId);

        private System.Collections.Generic.List<ts_DataProductionInSeason> m_seasons;

        /// <summary>The production's entries per season (read on first use) and the seasons they name.</summary>
        public System.Collections.Generic.IList<ts_DataProductionInSeason> ProductionSeasons { get => m_seasons ??= IsNew ? new System.Collections.Generic.List<ts_DataProductionInSeason>()
            : new ts_DataProductionInSeason_C(Connection ?? ts_evt.aktConnection, this).ToList(); set => m_seasons = value as System.Collections.Generic.List<ts_DataProductionInSeason> ?? value?.ToList(); }
        public System.Collections.Generic.IList<ts_DataSeason> Seasons => ProductionSeasons.Select(n => n.Season).Where(n => n != null).ToList();

        private System.Collections.Generic.List<ts_DataProductionTimeFlow> m_timeFlows;

        /// <summary>The entries of the production's time flow by position, read on first use.</summary>
        public System.Collections.Generic.IList<ts_DataProductionTimeFlow> ProductionTimeFlows => m_timeFlows ??= IsNew ? new System.Collections.Generic.List<ts_DataProductionTimeFlow>()
            : new ts_DataProductionTimeFlow_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The parts of the production in time flow order, each once: the productions played in it and itself for its own entries (itself alone without entries).</summary>
        private System.Collections.Generic.IList<ProductionChild> m_parts;
        public System.Collections.Generic.IList<ProductionChild> ProductionParts { get => m_parts ?? (ProductionTimeFlows.Count == 0 ? new[] { new ts_DataProductionTimeFlow { ProductionId = ProductionId } } : ProductionTimeFlows).GroupBy(f => f.ChildProductionId ?? ProductionId).Select(g => new ProductionChild(g.First())).ToList(); set { m_parts = value; if (value == null) m_timeFlows = null; } }

        /// <summary>The part productions: the productions the parts play (itself for its own entries), in time flow order.</summary>
        public System.Collections.Generic.IList<ts_DataProduction> Productions => ProductionParts.Select(n => n.ChildProduction).Where(n => n != null).ToList();

        /// <summary>The default start time of a performance (only its time of day counts).</summary>
        public System.DateTime DefaultPerformanceStartTime { get => Get<System.DateTime>("DefaultPerformaceStartTime"); set => Set("DefaultPerformaceStartTime", value); }
        /// <summary>The tasks of the production's project plan.</summary>
        public System.Collections.Generic.IList<ProjectPlaning.ts_DataProjectTask> ProjectTasks => IsNew ? new System.Collections.Generic.List<ProjectPlaning.ts_DataProjectTask>()
            : new ProjectPlaning.ts_DataProjectTask_C(Connection ?? ts_evt.aktConnection, this);
        /// <summary>The partners of the production.</summary>
        public System.Collections.Generic.IList<Personal.ts_DataProductionPartner> ProductionPartners => IsNew ? new System.Collections.Generic.List<Personal.ts_DataProductionPartner>()
            : new Personal.ts_DataProductionPartner_C(Connection ?? ts_evt.aktConnection, this);
        /// <summary>The production's memberships in production sets.</summary>
        public System.Collections.Generic.IList<ts_DataProductionSetItem> ProductionSetItems => IsNew ? new System.Collections.Generic.List<ts_DataProductionSetItem>()
            : new ts_DataProductionSetItem_C(Connection ?? ts_evt.aktConnection, new[] { this });
        /// <summary>The production's costs.</summary>
        public System.Collections.Generic.IList<ts_DataProductionCosts> Costs => IsNew ? new System.Collections.Generic.List<ts_DataProductionCosts>()
            : new ts_DataProductionCosts_C(Connection ?? ts_evt.aktConnection, this);

        /// <summary>The text that tells productions of one title apart.</summary>
        public string Identifier { get => Get<string>("Identifier"); set => Set("Identifier", value); }
        /// <summary>The usual length of a performance, as a time of day.</summary>
        public System.DateTime DefaultPerformanceDuration { get => Get<System.DateTime>("DefaultPerformaceDuration"); set => Set("DefaultPerformaceDuration", value); }
        // Legacy production details; columns the current schema lacks read as empty.
        public string LanguageCode { get => Get<string>("LanguageCode"); set => Set("LanguageCode", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public bool WebPublishCast { get => Get<bool>("WebPublishCast"); set => Set("WebPublishCast", value); }
        public bool WebPublishSoli { get => Get<bool>("WebPublishSoli"); set => Set("WebPublishSoli", value); }
        public bool WebPublishTeam { get => Get<bool>("WebPublishTeam"); set => Set("WebPublishTeam", value); }
        public bool WebPublishProduction { get => Get<bool>("WebPublish"); set => Set("WebPublish", value); }
        /// <summary>The latest change of the production or one of its field values.</summary>
        public System.DateTime LastModifiedOnWholeProduction => ProductionFields.Select(n => n.LastModified).Append(LastModified).Max();

        /// <summary>The production's value of the field type; null when it has none.</summary>
        public ts_DataProductionFieldData GetFieldData(ts_DataProductionFieldTypes type) => ProductionFields.FirstOrDefault(n => n.ProductionFieldTypeId == type.ProductionFieldTypeId);
        public string InternetLink { get => Get<string>("InternetLink"); set => Set("InternetLink", value); }
        /// <summary>The number of the production's first cost unit; empty when it is booked on none.</summary>
        public string CostUnit => CostUnits.Select(n => n.CostUnit?.Number).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? string.Empty;
        /// <summary>The language of the production (the language code).</summary>
        public string Language { get => LanguageCode; set => LanguageCode = value; }
        // The long (L10 to L150) and short (K10 to K50) texts of the legacy production details; empty where the schema lacks them.
        public string L10 { get => Get<string>("L10"); set => Set("L10", value); }
        public string L20 { get => Get<string>("L20"); set => Set("L20", value); }
        public string L30 { get => Get<string>("L30"); set => Set("L30", value); }
        public string L40 { get => Get<string>("L40"); set => Set("L40", value); }
        public string L50 { get => Get<string>("L50"); set => Set("L50", value); }
        public string L60 { get => Get<string>("L60"); set => Set("L60", value); }
        public string L70 { get => Get<string>("L70"); set => Set("L70", value); }
        public string L80 { get => Get<string>("L80"); set => Set("L80", value); }
        public string L90 { get => Get<string>("L90"); set => Set("L90", value); }
        public string L100 { get => Get<string>("L100"); set => Set("L100", value); }
        public string L110 { get => Get<string>("L110"); set => Set("L110", value); }
        public string L120 { get => Get<string>("L120"); set => Set("L120", value); }
        public string L130 { get => Get<string>("L130"); set => Set("L130", value); }
        public string L140 { get => Get<string>("L140"); set => Set("L140", value); }
        public string L150 { get => Get<string>("L150"); set => Set("L150", value); }
        public string K10 { get => Get<string>("K10"); set => Set("K10", value); }
        public string K20 { get => Get<string>("K20"); set => Set("K20", value); }
        public string K30 { get => Get<string>("K30"); set => Set("K30", value); }
        public string K40 { get => Get<string>("K40"); set => Set("K40", value); }
        public string K50 { get => Get<string>("K50"); set => Set("K50", value); }
        public override string ToString() => Title;

        public System.DateTime? InactiveDate { get => Get<System.DateTime?>("InactiveDate"); set => Set("InactiveDate", value.HasValue ? System.DateOnly.FromDateTime(value.Value) : null); }
        /// <summary>No longer played ("abgespielt"): its inactive date has come.</summary>
        public bool Abgespielt => InactiveDate.HasValue && InactiveDate.Value.Date <= System.DateTime.Today;
        /// <summary>The production and its parts (the productions played in it).</summary>
        /// <summary>
        /// What the departments note for the production. The EF model (009) has no table for these notes, so a
        /// production read from the database has none; they live only in memory.
        /// </summary>
        public System.Collections.Generic.IList<ProductionDepartmentInfo> DepartmenInfos { get; set; } = new System.Collections.Generic.List<ProductionDepartmentInfo>();

        public System.Collections.Generic.IEnumerable<int> ProductionIds => new[] { ProductionId }.Concat(ProductionParts.Select(n => n.ChildProductionId)).Distinct();
        /// <summary>The cost units the production is booked on.</summary>
        public System.Collections.Generic.IList<ts_DataCostUnitProduction> CostUnits => IsNew ? new System.Collections.Generic.List<ts_DataCostUnitProduction>()
            : new ts_DataCostUnitProduction_C(Connection ?? ts_evt.aktConnection, this);
        internal System.Collections.Generic.IList<Budget.ts_DataProductionBonus> LoadedBonus { get; set; }
        /// <summary>The bonuses paid for the production.</summary>
        public System.Collections.Generic.IList<Budget.ts_DataProductionBonus> Bonus => LoadedBonus ??= IsNew ? new System.Collections.Generic.List<Budget.ts_DataProductionBonus>()
            : new Budget.ts_DataProductionBonus_C(Connection ?? ts_evt.aktConnection, this);

        /// <summary>The production's activities starting in the period.</summary>
        public ProductionActivities GetActivitiesByPeriod(Jalbeno.Framework.Tools.Zeitraum period)
            => new ProductionActivities(IsNew ? new ts_DataActivity[0] : new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, new ActivityFilter(period) { Production = this }));
        /// <summary>The production's activities on the days of the period.</summary>
        public ProductionActivities GetActivitiesByPeriod(Jalbeno.Framework.Tools.DatePeriod period)
            => GetActivitiesByPeriod(new Jalbeno.Framework.Tools.Zeitraum(period.Start.ToDateTime(), period.End.ToDateTime().AddDays(1).AddTicks(-1)));
        /// <summary>The premiere: the first activity of a premiere type.</summary>
        public ts_DataActivity Premiere => IsNew ? null : new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, new ActivityFilter { Production = this })
            .FirstOrDefault(n => n.ActivityType?.IsPremiere == true);

        private System.Collections.Generic.List<ts_DataProductionFieldData> m_fields;
        /// <summary>The production's field values, read on first use.</summary>
        public System.Collections.Generic.IList<ts_DataProductionFieldData> ProductionFields => m_fields ??= IsNew ? new System.Collections.Generic.List<ts_DataProductionFieldData>()
            : new ts_DataProductionFieldData_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The text of the field with the code (null when the production has none).</summary>
        public string GetFieldData(string code) => ProductionFields.FirstOrDefault(n => string.Equals(n.ProductionFieldType?.Code, code, System.StringComparison.OrdinalIgnoreCase))?.DisplayText;
        private ts_DataProductionFieldData KnownField(ts_DataProductionFieldTypes.KnownFields field) => ProductionFields.FirstOrDefault(n => n.ProductionFieldType?.KnownField == field);
        /// <summary>Sets the text of a known field where the production has it.</summary>
        internal void SetKnownField(ts_DataProductionFieldTypes.KnownFields field, string text) { var known = KnownField(field); if (known != null) known.TextValue = text; }
        /// <summary>The production's web and publishing details.</summary>
        public ts_DataProductionDetails StueckeDetails => new ts_DataProductionDetails(this);
        /// <summary>The original title field, else the original title.</summary>
        public string Originaltitle { get => KnownField(ts_DataProductionFieldTypes.KnownFields.Originaltitle)?.DisplayText ?? OriginalTitle; set { var known = KnownField(ts_DataProductionFieldTypes.KnownFields.Originaltitle); if (known != null) known.TextValue = value; else OriginalTitle = value; } }
        public string Creator => KnownField(ts_DataProductionFieldTypes.KnownFields.Creator)?.DisplayText;
        public string TextInsteadOfEndTime => KnownField(ts_DataProductionFieldTypes.KnownFields.TextInsteadOfEndTime)?.DisplayText;
        /// <summary>The start time is published (true unless the field says no).</summary>
        public bool PublicStartTime => KnownField(ts_DataProductionFieldTypes.KnownFields.PublicStartTime)?.DataValue as bool? ?? true;
        /// <summary>The end time is published (true unless the field says no).</summary>
        public bool PublicEndTime => KnownField(ts_DataProductionFieldTypes.KnownFields.PublicEndTime)?.DataValue as bool? ?? true;

        /// <summary>The default length of a performance (the time of day of DefaultPerformanceDuration).</summary>
        public System.TimeSpan Duration => DefaultPerformanceDuration.TimeOfDay;
        public int? PerformanceStageId { get => Get<int?>("PerformanceStageId"); set => Set("PerformanceStageId", value); }
        /// <summary>The stage the production is usually played on.</summary>
        public ts_DataLocation PerformanceStage
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(PerformanceStageId);
            set => PerformanceStageId = value?.LocationId;
        }

        /// <summary>The resources the production needs for its activities.</summary>
        public System.Collections.Generic.IList<ts_DataProductionResource> ProductionResources => IsNew ? new System.Collections.Generic.List<ts_DataProductionResource>()
            : new ts_DataProductionResource_C(Connection ?? Global.ts_evt.aktConnection, this);

        /// <summary>The default journey legs of the production's activities: an outward and a return leg for each default journey group.</summary>
        public System.Collections.Generic.IList<Timetable.ts_DataJourneyTimetable> JourneyTimetableListSortedByDate
            => new Timetable.ts_DataJourneyTimetableProductionDefault_C(Connection ?? Global.ts_evt.aktConnection)
                .SelectMany(d => new[] { true, false }.Select(outward =>
                {
                    var leg = Global.ts_evt.DataCache.GetDataNew<Timetable.ts_DataJourneyTimetable_C, Timetable.ts_DataJourneyTimetable>();
                    leg.JourneyGroupId = d.JourneyGroupId;
                    leg.JourneyDirectionIsOutward = outward;
                    return leg;
                })).ToList();
    }
}
