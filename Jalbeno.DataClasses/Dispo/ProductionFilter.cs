using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects productions by the seasons they are played in; inactive (played out) ones only when asked for.</summary>
    public class ProductionFilter : ts_DataFilter
    {
        public IEnumerable<ts_DataSeason> Seasons { get; set; }
        public bool WithInactive { get; set; } = true;
        /// <summary>Not the productions whose keys the comma-separated list names.</summary>
        public string ExcludeProductionIds { get; set; }
        /// <summary>Also the plan containers (free entries) that stand in for productions still to come.</summary>
        public bool WithJoker { get; set; } = true;
        /// <summary>Only productions published on the web.</summary>
        public bool FilterByPublishInWeb { get; set; }
        /// <summary>Only season entries that are played, not rehearsal-only ones; the schema keeps no rehearsal-only
        /// flag on ProductionInSeasons (ts_DataProductionInSeason.OnlyRehersals reads false), so every entry counts.</summary>
        public bool NoRehearsalSeason { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Seasons != null)
            {
                var ids = Seasons.Select(n => n.SeasonId).Distinct().ToList();
                string S(string c) => q.C(c, "ProductionInSeasons", "ProductionInSeason", "ProductionsInSeasons");
                q.Where(ids.Count == 0 ? "FALSE"
                    : $"{q.C("ProductionId")} IN (SELECT {S("ProductionId")} FROM {q.T("ProductionInSeasons", "ProductionInSeason", "ProductionsInSeasons")} WHERE {S("SeasonId")} IN ({string.Join(", ", ids.Select(n => q.P(n)))}))");
            }
            if (!WithInactive) q.Where($"{q.C("InactiveDate")} IS NULL OR {q.C("InactiveDate")} > CURRENT_DATE");
            if (!string.IsNullOrWhiteSpace(ExcludeProductionIds))
                q.Where($"{q.C("ProductionId")} NOT IN ({string.Join(", ", ExcludeProductionIds.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries).Select(int.Parse).Select(n => q.P(n)))})");
            // The plan containers (free entries) stand in for productions still to come ("Joker").
            if (!WithJoker) q.Where($"{q.C("ProductionType")} <> {q.P((byte)ProductionType.FreieEintragung)}");
            // The schema keeps no web-publish flag on productions (ts_DataProduction.WebPublishProduction reads false), so none is published.
            if (FilterByPublishInWeb) q.Where(q.Connection.FindColumn(q.Table, "WebPublish") is { } web ? Connection.TsDBA.Quote(web) : "FALSE");
            ApplyMore(q);
            q.OrderBy = (OrderByPremiere ? $"{q.C("PremiereDate")} NULLS LAST, " : "") + $"{q.C("Title")}, {q.C("ProductionId")}";
        }

        /// <summary>Only productions of this season (as Seasons).</summary>
        public ts_DataSeason Season { get; set; }
        public IEnumerable<Security.ts_DataOwnerGroup> OwnerGroups { get; set; }
        public IEnumerable<ProductionType> ProductionTypes { get; set; }
        /// <summary>Only the productions of the set.</summary>
        public ts_DataProductionSet ProductionSet { get; set; }
        /// <summary>
        /// With ActivityTypeCategories: only productions with an activity of these type categories, in Period (unless
        /// DoNotUsePeriodForProductionFilterByActivities), on the Stages, in the ActivityStatus and ActivityVariants given.
        /// </summary>
        public IEnumerable<Jalbeno.DataTypes.Enums.ActivityTypeCategory> ActivityTypeCategories { get; set; }
        public Jalbeno.Framework.Tools.Zeitraum Period { get; set; }
        public bool DoNotUsePeriodForProductionFilterByActivities { get; set; }
        public IEnumerable<ts_DataLocation> Stages { get; set; }
        public IEnumerable<ts_DataActivityStatus> ActivityStatus { get; set; }
        public IEnumerable<ts_DataVariant> ActivityVariants { get; set; }
        /// <summary>Productions of one of the genres.</summary>
        public IEnumerable<ts_DataGenre> Genre { get; set; }
        /// <summary>Productions whose genre belongs to one of the main genres (branches).</summary>
        public IEnumerable<ts_DataMainGenre> Branches { get; set; }
        /// <summary>Productions whose performance stage is one of these.</summary>
        public IEnumerable<ts_DataLocation> PerformanceStages { get; set; }
        /// <summary>Productions with exactly this title (with Identifier set, also exactly this identifier).</summary>
        public string ExactTitle { get; set; }
        public string Identifier { get; set; }
        /// <summary>Sorted by premiere date (productions without one last), then title.</summary>
        public bool OrderByPremiere { get; set; }

        private void ApplyMore(ts_Query q)
        {
            string List<T>(IEnumerable<T> values) => string.Join(", ", values.Select(v => q.P(v)));
            if (Season != null)
            {
                string S(string c) => q.C(c, "ProductionInSeasons", "ProductionInSeason", "ProductionsInSeasons");
                q.Where($"{q.C("ProductionId")} IN (SELECT {S("ProductionId")} FROM {q.T("ProductionInSeasons", "ProductionInSeason", "ProductionsInSeasons")} WHERE {S("SeasonId")} = {q.P(Season.SeasonId)})");
            }
            if (OwnerGroups != null) q.In("OwnerGroupId", OwnerGroups.Select(n => n.OwnerGroupId));
            if (Genre != null) q.In("GenreId", Genre.Select(n => n.GenreId));
            if (Branches != null)
            {
                var ids = Branches.Select(n => n.MainGenreId).Distinct().ToList();
                q.Where(ids.Count == 0 ? "FALSE" : $"{q.C("GenreId")} IN (SELECT g.{q.C("GenreId", "Genres", "Genre")} FROM {q.T("Genres", "Genre")} g WHERE g.{q.C("MainGenreId", "Genres", "Genre")} IN ({List(ids)}))");
            }
            if (PerformanceStages != null) q.In("PerformanceStageId", PerformanceStages.Select(n => n.LocationId));
            if (ExactTitle != null) q.Equal("Title", ExactTitle);
            if (!string.IsNullOrEmpty(Identifier)) q.Equal("Identifier", Identifier);
            if (ProductionTypes != null) q.In("ProductionType", ProductionTypes.Select(n => (int)n));
            if (ProductionSet != null)
                q.Where($"{q.C("ProductionId")} IN (SELECT {q.C("ProductionId", "ProductionSetItems", "ProductionSetItem")} FROM {q.T("ProductionSetItems", "ProductionSetItem")} WHERE {q.C("ProductionSetId", "ProductionSetItems", "ProductionSetItem")} = {q.P(ProductionSet.ProductionSetId)})");
            if (ActivityTypeCategories == null) return;
            var categories = ActivityTypeCategories.Select(n => (int)n).Distinct().ToList();
            if (categories.Count == 0) { q.Where("FALSE"); return; }
            string A(string c) => "a." + q.C(c, "Activities", "Activity");
            var conditions = new List<string>
            {
                $"{A("ActivityTypeId")} IN (SELECT t.{q.C("ActivityTypeId", "ActivityTypes", "ActivityType")} FROM {q.T("ActivityTypes", "ActivityType")} t WHERE t.{q.C("Category", "ActivityTypes", "ActivityType")} IN ({List(categories)}))"
            };
            if (!DoNotUsePeriodForProductionFilterByActivities && !Period.IsEmpty)
                conditions.Add($"{A("StartTime")} BETWEEN {q.P(Period.Start)} AND {q.P(Period.End)}");
            if (Stages != null) conditions.Add(Stages.Any() ? $"{A("LocationId")} IN ({List(Stages.Select(n => n.LocationId))})" : "FALSE");
            if (ActivityStatus != null) conditions.Add(ActivityStatus.Any() ? $"{A("ActivityStatusId")} IN ({List(ActivityStatus.Select(n => n.ActivityStatusId))})" : "FALSE");
            if (ActivityVariants != null) conditions.Add(ActivityVariants.Any() ? $"{A("VariantId")} IN ({List(ActivityVariants.Select(n => n.VariantId))})" : "FALSE");
            q.Where($"{q.C("ProductionId")} IN (SELECT {A("ProductionId")} FROM {q.T("Activities", "Activity")} a WHERE {string.Join(" AND ", conditions)})");
        }
    }
}
