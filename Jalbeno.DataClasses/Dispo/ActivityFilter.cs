using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects activities by key, production, type or a period their start lies in.</summary>
    public class ActivityFilter : ts_DataFilter
    {
        public ActivityFilter() { }
        public ActivityFilter(int activityId) { ActivityIds = new[] { activityId }; }
        /// <summary>The activities whose ids the text lists, separated by commas ("-1" or "" for none).</summary>
        public ActivityFilter(string activityIds)
        {
            ActivityIds = (activityIds ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToList();
        }
        /// <summary>The activities starting in the period.</summary>
        public ActivityFilter(Zeitraum period) { Period = period; }

        /// <summary>The activities on the day and stage of the activity.</summary>
        public ActivityFilter(ts_DataActivity activity)
        {
            Start = activity.Date.Date;
            End = activity.Date.Date.AddDays(1).AddTicks(-1);
            Stages = new[] { activity.Stage };
        }

        [XmlIgnore] public IEnumerable<int> ActivityIds { get; set; }
        public int? ProductionId { get; set; }
        public int? ActivityTypeId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        /// <summary>The span the activities' start lies in (Start to End; an open side is unbounded).</summary>
        [XmlIgnore] public Zeitraum Period
        {
            get => new Zeitraum(Start, End);
            set
            {
                Start = value.Start == DateTime.MinValue ? null : value.Start;
                End = value.End == DateTime.MaxValue ? null : value.End;
            }
        }
        [XmlIgnore] public ts_DataProduction Production { get; set; }
        [XmlIgnore] public IEnumerable<ts_DataProduction> Productions { get; set; }
        /// <summary>Activities of one of the productions by their keys (with Production and Productions).</summary>
        [XmlIgnore] public IEnumerable<int> ProductionIds { get; set; }
        /// <summary>The activity types to read; all when null.</summary>
        [XmlIgnore] public IEnumerable<ts_DataActivityType> Categories { get; set; }
        /// <summary>The stage-rehearsal types among the categories (reports number these rehearsals); null for none.</summary>
        [XmlIgnore] public IList<ts_DataActivityType> StageRehearsalTypes { get; set; }
        [XmlIgnore] public IEnumerable<ts_DataLocation> Stages { get; set; }
        /// <summary>Categories, Stages and Genre as a stored profile's settings XML holds them: their keys (unknown keys are left out when read).</summary>
        [XmlArray(nameof(Categories))] public int[] CategoryIds { get => Categories?.Select(n => n.ActivityTypeId).ToArray(); set => Categories = value == null ? null : Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataActivityType_C, ts_DataActivityType>(value); }
        [XmlArray(nameof(Stages))] public int[] StageIds { get => Stages?.Select(n => n.LocationId).ToArray(); set => Stages = value == null ? null : Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataLocation_C, ts_DataLocation>(value); }
        [XmlIgnore] public IEnumerable<ts_DataActivityStatus> Status { get; set; }
        /// <summary>Also activities the user context may not see (rights are not narrowed here).</summary>
        public bool ShowActivitiesWithoutRights { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (ActivityIds != null) q.In("ActivityId", ActivityIds);
            if (ProductionId != null) q.Equal("ProductionId", ProductionId);
            if (ActivityTypeId != null) q.Equal("ActivityTypeId", ActivityTypeId);
            ApplyProductions(q);
            if (Categories != null) q.In("ActivityTypeId", Categories.Select(n => n.ActivityTypeId));
            if (Stages != null) q.In("LocationId", Stages.Select(n => n.LocationId));
            if (Status != null) q.In("ActivityStatusId", Status.Select(n => n.ActivityStatusId));
            if (Start != null) q.Where($"{q.C("StartTime")} >= {q.P(Start.Value)}");
            // An end without time of day (a period of whole days) takes in that whole day.
            if (End != null) q.Where(End.Value.TimeOfDay == TimeSpan.Zero && End.Value < DateTime.MaxValue.Date
                ? $"{q.C("StartTime")} < {q.P(End.Value.AddDays(1))}" : $"{q.C("StartTime")} <= {q.P(End.Value)}");
            q.OrderBy = $"{q.C("StartTime")}, {q.C("ActivityId")}";
            ApplyListFilters(q);
            ApplyMore(q);
        }

        /// <summary>What loaders read along with the activities (a hint; the data is read on first use anyway).</summary>
        [Flags]
        public enum PreLoading : long
        {
            None = 0,
            NoPreLoadings = None,
            Production = 1L << 0,
            AuffDetails = 1L << 1,
            Cast = 1L << 2,
            DepartmentInformations = 1L << 3,
            Department = 1L << 4,
            ActivityHistory = 1L << 5,
            History = ActivityHistory,
            ProductionNo = 1L << 6,
            ResourceObjects = 1L << 7,
            ActivityJob = 1L << 8,
            ParentActivity = 1L << 9,
            ActivityMetadata = 1L << 10,
            IncludeActivityTypeRoles = 1L << 11,
            eventsCategory = 1L << 12,
            ActivityType = 1L << 13,
            Location = 1L << 14,
            Participants = 1L << 15,
            PublicRoles = 1L << 16,
            Subscriptions = 1L << 17,
            WithSubscriptions = Subscriptions,
            Data = 1L << 18,
            RehearsalData = 1L << 19,
            Rolle = 1L << 20,
            PreLoadEverythingEllse = 1L << 21,
            /// <summary>The last user's login data (a hint like the others).</summary>
            LastUserPassw = 1L << 22,
            LoadMinimal = Production | ActivityType | Location,
            LoadMinimalAndExtended = LoadMinimal | AuffDetails | Subscriptions,
            All = (1L << 22) - 1,
            // The names the export versions (012) preload with; hints like the rest (None where no loader reads ahead).
            ALL_EXPECTMASTERDATA = All,
            Abo = Subscriptions,
            Activities = Production,
            ActivititySaleState = None,
            Activity = Production,
            ActivityDetails = AuffDetails,
            ActivityParticipant = Participants,
            ActivityStatus = None,
            Adress = None,
            Agent = None,
            Auff = AuffDetails,
            AuffStueck = AuffDetails | Production,
            Aufforderung = None,
            AuffuehrungDetails = AuffDetails,
            Base = LoadMinimal,
            Basic = LoadMinimal,
            BillingInfoExists = None,
            BookingStatus = None,
            Briefing = None,
            CastData = Cast,
            CastedScenes = Cast,
            Casts = Cast,
            Contracts = None,
            CustomFieldData = Data,
            Departures = None,
            Details = AuffDetails,
            Distributions = None,
            Festival = None,
            Genres = None,
            Index = None,
            InformationTiming = None,
            Kommentar = None,
            LocationData = Location,
            LocationInformation = Location,
            Locations = Location,
            Locks = None,
            NonQuantity = None,
            OutstationsProcesses = None,
            Parents = ParentActivity,
            PreLoadRelated = LoadMinimalAndExtended,
            PreisKategorien = AuffDetails,
            PressData = None,
            PressText = None,
            Pressetext = None,
            Presstext = None,
            PriceCategory = AuffDetails,
            PriceData = AuffDetails,
            ProductionLink = Production,
            ProductionPart = Production,
            ProductionParts = Production,
            ProductionSeason = Production,
            ProductionViaEvent = Production,
            SaleState = None,
            Stage = Location,
            StageAndType = Location | ActivityType,
            StageCalendarWeek = None,
            StageData = Location,
            Standard = LoadMinimalAndExtended,
            Subscription = Subscriptions,
            SubscriptionState = Subscriptions,
            TextBriefingDetails = None,
            TicketData = None,
            TicketStats = None,
            TitleData = None,
            TourEvent = None,
            Type = ActivityType,
            Veranstalter = None,
            WarningSetForDateAndStages = None,
            Zusage = None,
            all = All
        }

        public PreLoading Preload { get; set; }
        /// <summary>Only activities one of the persons is cast in.</summary>
        [XmlIgnore] public IEnumerable<Personal.ts_DataPerson> Persons { get; set; }
        /// <summary>Only activities of the types of the base selection.</summary>
        public ts_DataActivityType_C.ts_BaseCategorys? BaseCategories { get; set; }
        /// <summary>With Production(s): also the activities of their parts (child productions) and of the productions they are part of.</summary>
        public bool IncludeParentChildProductions { get; set; }
        /// <summary>Only the activities linked to (sub-activities of) these.</summary>
        [XmlIgnore] public IEnumerable<ts_DataActivity> ParentActivities { get; set; }
        /// <summary>Also the sub-activities (those linked to a parent activity); when false only main activities.</summary>
        public bool WithSubActivities { get; set; } = true;
        /// <summary>The order of the list (start, then key, when none is given).</summary>
        [XmlIgnore] public IEnumerable<Global.ActivitySorting> Sort { get; set; }

        /// <summary>A copy of the filter (lists are shared, not copied).</summary>
        public object Clone() => MemberwiseClone();

        private void ApplyProductions(ts_Query q)
        {
            var ids = (Productions ?? Enumerable.Empty<ts_DataProduction>()).Concat(Production == null ? Enumerable.Empty<ts_DataProduction>() : new[] { Production })
                .Select(n => n.ProductionId).Concat(ProductionIds ?? Enumerable.Empty<int>()).Distinct().ToList();
            if (Production == null && Productions == null && ProductionIds == null) return;
            if (ids.Count == 0) { q.Where("FALSE"); return; }
            var list = string.Join(", ", ids.Select(n => q.P(n)));
            if (!IncludeParentChildProductions) { q.Where($"{q.C("ProductionId")} IN ({list})"); return; }
            string F(string c) => q.C(c, "ProductionTimeFlows", "ProductionTimeFlow");
            var flows = q.T("ProductionTimeFlows", "ProductionTimeFlow");
            q.Where($"{q.C("ProductionId")} IN ({list}) OR {q.C("ProductionId")} IN (SELECT {F("ChildProductionId")} FROM {flows} WHERE {F("ProductionId")} IN ({list}))"
                + $" OR {q.C("ProductionId")} IN (SELECT {F("ProductionId")} FROM {flows} WHERE {F("ChildProductionId")} IN ({list}))");
        }

        /// <summary>Of these activity types only the activities not linked to another one (no parent activity) are read.</summary>
        [XmlIgnore] public IEnumerable<ts_DataActivityType> NotLinkedTypes { get; set; }

        private void ApplyMore(ts_Query q)
        {
            if (NotLinkedTypes != null && NotLinkedTypes.Any())
                q.Where($"{q.C("ActivityTypeId")} NOT IN ({string.Join(", ", NotLinkedTypes.Select(n => q.P(n.ActivityTypeId)).Distinct())}) OR {q.C("LinkedActivityId")} IS NULL");
            if (Persons != null)
            {
                var persons = Persons.Select(n => n.PersonId).Distinct().ToList();
                if (persons.Count == 0) q.Where("FALSE");
                else q.Where($"{q.C("ActivityId")} IN (SELECT {q.C("ActivityId", "Casts", "Cast")} FROM {q.T("Casts", "Cast")} WHERE {q.C("PersonId", "Casts", "Cast")} IN ({string.Join(", ", persons.Select(n => q.P(n)))}))");
            }
            if (BaseCategories is ts_DataActivityType_C.ts_BaseCategorys b && b != ts_DataActivityType_C.ts_BaseCategorys.Dispo)
                q.In("ActivityTypeId", ts_DataActivityType_C.GetTypeIds(b));
            if (ParentActivities != null) q.In("LinkedActivityId", ParentActivities.Select(n => n.ActivityId));
            if (!WithSubActivities) q.Where($"{q.C("LinkedActivityId")} IS NULL");
            if (Sort == null || !Sort.Any()) return;
            var order = Sort.Select(s => s switch
            {
                Global.ActivitySorting.Time => q.C("StartTime"),
                Global.ActivitySorting.ActsByActnoAsc => q.C("ActivityId"),
                Global.ActivitySorting.ActsByCategoryShortnameAsc => $"(SELECT t.{q.C("ShortName", "ActivityTypes", "ActivityType")} FROM {q.T("ActivityTypes", "ActivityType")} t WHERE t.{q.C("ActivityTypeId", "ActivityTypes", "ActivityType")} = {q.T(q.Table)}.{q.C("ActivityTypeId")})",
                _ => $"{q.C("StartTime")}, {q.C("ActivityId")}"
            });
            q.OrderBy = string.Join(", ", order.Append(q.C("ActivityId")).Distinct());
        }

        /// <summary>Only activities on this stage.</summary>
        [XmlIgnore] public ts_DataLocation Stage { get; set; }
        /// <summary>Only activities of productions of these owner groups.</summary>
        [XmlIgnore] public IEnumerable<Security.ts_DataOwnerGroup> OwnerGroups { get; set; }
        /// <summary>Only activities of productions of these genres (with WithGenreZero also those without genre).</summary>
        [XmlIgnore] public IEnumerable<ts_DataGenre> Genre { get; set; }
        [XmlArray(nameof(Genre))] public int[] GenreIds { get => Genre?.Select(n => n.GenreId).ToArray(); set => Genre = value == null ? null : Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataGenre_C, ts_DataGenre>(value); }
        /// <summary>Activities of productions whose genre belongs to one of the main genres (branches).</summary>
        [XmlIgnore] public IEnumerable<ts_DataMainGenre> MainGenre { get; set; }
        public bool WithGenreZero { get; set; }
        /// <summary>Only activities of these variants.</summary>
        [XmlIgnore] public IEnumerable<ts_DataVariant> Variants { get; set; }
        /// <summary>Only activities in a subscription of these types, with WithFreeSale also those in none (null: no narrowing).</summary>
        [XmlIgnore] public IEnumerable<ts_DataSubscriptionType> Subscriptions { get; set; }
        public bool WithFreeSale { get; set; }
        /// <summary>Only activities in a subscription of this type (besides Subscriptions).</summary>
        [XmlIgnore] public ts_DataSubscriptionType Subscription { get; set; }
        /// <summary>Only activities of the productions of the set.</summary>
        [XmlIgnore] public ts_DataProductionSet ProductionSet { get; set; }
        /// <summary>Only activities on these days of the week (None: all days).</summary>
        public DayOfWeekFlag DaysOfWeek { get; set; }
        /// <summary>Only activities assigned to these tours.</summary>
        [XmlIgnore] public IEnumerable<Jalbeno.DataClasses.Tours.ts_DataTour> Tours { get; set; }
        /// <summary>A further condition in SQL, made by the filter editor.</summary>
        public string FilterString { get; set; }
        /// <summary>Whether the activities of the daily-task production are read too (the loader reads them as any other).</summary>
        public bool WithDailyTaskProduktion { get; set; }
        /// <summary>The departments the activities are read for (the loader reads those of all departments).</summary>
        [XmlIgnore] public IEnumerable<Perso.ts_DataDepartment> Departments { get; set; }
        /// <summary>Whether locked activities are read too (the tables hold no lock flag, so none is left out).</summary>
        public bool WithLocked { get; set; }
        /// <summary>Whether activities without press text are read too (the tables hold no press text, so none is left out).</summary>
        public bool WithNoPresseText { get; set; }

        /// <summary>The stages the filter narrows to; null for all stages.</summary>
        public IEnumerable<ts_DataLocation> GetStages() => Stages ?? (Stage != null ? new[] { Stage } : null);

        private void ApplyListFilters(ts_Query q)
        {
            string List<T>(IEnumerable<T> values) => string.Join(", ", values.Select(v => q.P(v)));
            string InProductions(string column, string condition) => $"{q.C("ProductionId")} IN (SELECT p.{q.C("ProductionId", "Productions", "Production")} FROM {q.T("Productions", "Production")} p WHERE {condition})";
            if (Stage != null) q.Equal("LocationId", Stage.LocationId);
            if (Variants != null) q.In("VariantId", Variants.Select(n => n.VariantId));
            if (OwnerGroups != null)
            {
                var groups = OwnerGroups.Select(n => n.OwnerGroupId).Distinct().ToList();
                q.Where(groups.Count == 0 ? "FALSE" : InProductions("OwnerGroupId", $"p.{q.C("OwnerGroupId", "Productions", "Production")} IN ({List(groups)})"));
            }
            if (Genre != null)
            {
                var genres = Genre.Select(n => n.GenreId).Distinct().ToList();
                var genreColumn = $"p.{q.C("GenreId", "Productions", "Production")}";
                var condition = genres.Count == 0 ? "FALSE" : $"{genreColumn} IN ({List(genres)})";
                if (WithGenreZero) condition = $"{condition} OR COALESCE({genreColumn}, 0) = 0";
                q.Where(InProductions("GenreId", condition));
            }
            if (MainGenre != null)
            {
                var ids = MainGenre.Select(n => n.MainGenreId).Distinct().ToList();
                q.Where(ids.Count == 0 ? "FALSE" : InProductions("GenreId", $"p.{q.C("GenreId", "Productions", "Production")} IN (SELECT g.{q.C("GenreId", "Genres", "Genre")} FROM {q.T("Genres", "Genre")} g WHERE g.{q.C("MainGenreId", "Genres", "Genre")} IN ({List(ids)}))"));
            }
            if (ProductionSet != null)
                q.Where($"{q.C("ProductionId")} IN (SELECT {q.C("ProductionId", "ProductionSetItems", "ProductionSetItem")} FROM {q.T("ProductionSetItems", "ProductionSetItem")} WHERE {q.C("ProductionSetId", "ProductionSetItems", "ProductionSetItem")} = {q.P(ProductionSet.ProductionSetId)})");
            if (Subscriptions != null)
            {
                string S(string c) => q.C(c, "ActivitySubscriptions", "ActivitySubscription");
                var linked = $"SELECT s.{S("ActivityId")} FROM {q.T("ActivitySubscriptions", "ActivitySubscription")} s";
                var parts = new List<string>();
                var types = Subscriptions.Select(n => n.SubscriptionTypeId).Distinct().ToList();
                if (types.Count > 0)
                    parts.Add($"{q.C("ActivityId")} IN ({linked} JOIN {q.T("Subscriptions", "Subscription")} u ON u.{q.C("SubscriptionId", "Subscriptions", "Subscription")} = s.{S("SubscriptionId")} WHERE u.{q.C("SubscriptionTypeId", "Subscriptions", "Subscription")} IN ({List(types)}))");
                if (WithFreeSale) parts.Add($"{q.C("ActivityId")} NOT IN ({linked})");
                q.Where(parts.Count == 0 ? "FALSE" : string.Join(" OR ", parts));
            }
            if (Subscription != null)
            {
                string S(string c) => q.C(c, "ActivitySubscriptions", "ActivitySubscription");
                q.Where($"{q.C("ActivityId")} IN (SELECT s.{S("ActivityId")} FROM {q.T("ActivitySubscriptions", "ActivitySubscription")} s JOIN {q.T("Subscriptions", "Subscription")} u ON u.{q.C("SubscriptionId", "Subscriptions", "Subscription")} = s.{S("SubscriptionId")} WHERE u.{q.C("SubscriptionTypeId", "Subscriptions", "Subscription")} = {q.P(Subscription.SubscriptionTypeId)})");
            }
            if (DaysOfWeek != DayOfWeekFlag.None)
                q.Where($"((1 << (EXTRACT(ISODOW FROM {q.C("Date")})::int - 1)) & {q.P((int)DaysOfWeek)}) <> 0");
            if (Tours != null)
            {
                var tours = Tours.Select(n => n.TourId).Distinct().ToList();
                q.Where(tours.Count == 0 ? "FALSE" : $"{q.C("ActivityId")} IN (SELECT {q.C("ActivityId", "ActivityDetails", "ActivityDetail")} FROM {q.T("ActivityDetails", "ActivityDetail")} WHERE {q.C("TourId", "ActivityDetails", "ActivityDetail")} IN ({List(tours)}))");
            }
            if (!string.IsNullOrWhiteSpace(FilterString)) q.Where(FilterString);
        }
    }
}
