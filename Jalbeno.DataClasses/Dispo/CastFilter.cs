using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Selects casts by key, activity, role or persons. Covers and canceled casts are left out unless asked for.
    /// </summary>
    public class CastFilter : ts_DataFilter
    {
        public CastFilter() { }
        public CastFilter(int castId) { CastIds = new[] { castId }; WithCover = true; WithCanceledCast = true; }
        public CastFilter(ts_DataActivity activity) { ActivityId = activity.ActivityId; }
        public CastFilter(IEnumerable<ts_DataActivity> activities) { ActivityIds = activities.Select(n => n.ActivityId).ToList(); }

        public IEnumerable<int> CastIds { get; set; }
        /// <summary>Casts of the activity.</summary>
        public ts_DataActivity Activity { get; set; }
        /// <summary>Casts of one of the activities.</summary>
        public IEnumerable<ts_DataActivity> Activities { get; set; }
        /// <summary>Casts not of one of these activities.</summary>
        public IEnumerable<int> ExcludeActivityIds { get; set; }
        /// <summary>Casts of the role.</summary>
        public ts_DataRole Role { get; set; }
        /// <summary>Casts of activities of one of the types.</summary>
        public IEnumerable<ts_DataActivityType> ActivityTypes { get; set; }
        /// <summary>Casts of activities of one of the variants.</summary>
        public IEnumerable<ts_DataVariant> Variants { get; set; }
        /// <summary>Casts on one of the contracts.</summary>
        public IEnumerable<Personal.ts_DataContract> Contracts { get; set; }
        /// <summary>Casts of roles of one of the owner groups.</summary>
        public IEnumerable<Security.ts_DataOwnerGroup> Groups { get; set; }
        /// <summary>Casts of one of the cast statuses.</summary>
        public IEnumerable<ts_DataCastStatus> CastStatus { get; set; }
        /// <summary>Only casts that are not secret.</summary>
        public bool OnlyPublished { get; set; }
        /// <summary>Only casts of published roles.</summary>
        public bool OnlyPublic { get; set; }
        public int? ActivityId { get; set; }
        /// <summary>Casts of one of the activities.</summary>
        public IEnumerable<int> ActivityIds { get; set; }
        public int? RoleId { get; set; }
        /// <summary>Person keys separated by ',' ("1,2,3").</summary>
        public string PersonIds { get; set; }
        public bool WithCover { get; set; }
        public bool WithCanceledCast { get; set; }
        /// <summary>Casts on one of the contracts, or without contract for one of the contracts' persons.</summary>
        public IEnumerable<Personal.ts_DataContract> ContractsOrPerson { get; set; }
        /// <summary>Casts of activities starting in the period.</summary>
        public Jalbeno.Framework.Tools.Zeitraum? Period { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (CastIds != null) q.In("CastId", CastIds);
            if (ActivityId != null) q.Equal("ActivityId", ActivityId);
            if (ActivityIds != null) q.In("ActivityId", ActivityIds);
            if (RoleId != null) q.Equal("RoleId", RoleId);
            if (!string.IsNullOrWhiteSpace(PersonIds))
                q.In("PersonId", PersonIds.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries).Select(int.Parse));
            // An end without time of day (a period of whole days) takes in that whole day.
            if (Period is Jalbeno.Framework.Tools.Zeitraum p)
                q.Where($"{q.C("ActivityId")} IN (SELECT {q.C("ActivityId", "Activities", "Activity")} FROM {q.T("Activities", "Activity")} WHERE {q.C("StartTime", "Activities", "Activity")} >= {q.P(p.Start)} AND "
                    + (p.End.TimeOfDay == System.TimeSpan.Zero && p.End < System.DateTime.MaxValue.Date ? $"{q.C("StartTime", "Activities", "Activity")} < {q.P(p.End.AddDays(1))})" : $"{q.C("StartTime", "Activities", "Activity")} <= {q.P(p.End)})"));
            if (ContractsOrPerson != null)
            {
                var contracts = ContractsOrPerson.ToList();
                if (contracts.Count == 0) q.Where("FALSE");
                else q.Where($"{q.C("ContractId")} IN ({string.Join(", ", contracts.Select(c => q.P(c.ContractId)))}) OR {q.C("ContractId")} IS NULL AND {q.C("PersonId")} IN ({string.Join(", ", contracts.Select(c => c.PersonId).Distinct().Select(p => q.P(p)))})");
            }
            if (!WithCover) q.Where($"NOT {q.C("IsCover")}");
            if (!WithCanceledCast) q.Where($"NOT {q.C("IsCanceled")}");
            ApplyMore(q);
            q.OrderBy = $"{q.C("GroupPosition")}, {q.C("CastId")}";
        }

        /// <summary>What loaders read along with the casts (a hint; the data is read on first use anyway).</summary>
        [System.Flags]
        public enum PreLoading
        {
            None = 0,
            Persons = 1,
            Contracts = 2,
            FirstLevel = 4,
            PersonAGirl = 8
        }

        public PreLoading Preload { get; set; }
        public bool PreloadRoles { get; set; }
        public bool PreloadContracts { get; set; }
        public bool PreloadPersons { get; set; }
        public bool PreloadActivities { get; set; }
        /// <summary>Casts of the person.</summary>
        public Personal.ts_DataPerson Person { get; set; }
        /// <summary>Casts of one of the persons.</summary>
        public IEnumerable<Personal.ts_DataPerson> Persons { get; set; }
        /// <summary>Casts of one of the roles.</summary>
        public IEnumerable<ts_DataRole> Roles { get; set; }
        /// <summary>Casts of roles of one of the role types.</summary>
        public IEnumerable<ts_DataRoleType> RoleType { get; set; }
        /// <summary>Casts of activities of one of the productions.</summary>
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        /// <summary>Casts of activities of productions of one of the genres.</summary>
        public IEnumerable<ts_DataGenre> Genres { get; set; }
        /// <summary>Casts of activities of the types of the base selection.</summary>
        public ts_DataActivityType_C.ts_BaseCategorys? BaseCategorys { get; set; }
        /// <summary>Also casts of roles without a name (true unless set).</summary>
        public bool WithEmptyRole { get; set; } = true;
        /// <summary>Also casts of canceled activities (status of a cancel kind).</summary>
        public bool WithCanceledActivities { get; set; }
        /// <summary>The engagement cause the casts are counted for (solo or ensemble fees); it does not narrow the list.</summary>
        public Security.EngageCause EngageCause { get; set; }

        /// <summary>Also casts the user may not see (this loader does not narrow by rights, so it does not narrow the list).</summary>
        public bool ShowCastWithoutRights { get; set; }
        /// <summary>Casts of roles whose role type is of one of the role type categories.</summary>
        public IEnumerable<RoleTypeCategory> RoleGroup { get; set; }

        /// <summary>Casts of persons of one of the owner groups.</summary>
        public IEnumerable<Security.ts_DataOwnerGroup> ContactGroups { get; set; }
        /// <summary>Casts of activities of productions of one of the owner groups.</summary>
        public IEnumerable<Security.ts_DataOwnerGroup> ProductionGroups { get; set; }
        /// <summary>Casts of activities on one of the stages.</summary>
        public IEnumerable<ts_DataLocation> Stages { get; set; }

        private void ApplyMore(ts_Query q)
        {
            string InActivities(string condition) => $"{q.C("ActivityId")} IN (SELECT a.{q.C("ActivityId", "Activities", "Activity")} FROM {q.T("Activities", "Activity")} a WHERE {condition})";
            string InRoles(string condition) => $"{q.C("RoleId")} IN (SELECT r.{q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} r WHERE {condition})";
            // A role is published when its press sort is set (neither 0 nor 999), as Role.Publish of the EF model.
            if (OnlyPublic) q.Where(InRoles($"r.{q.C("PresseSort", "Roles", "Role")} NOT IN (0, 999)"));
            string List<T>(IEnumerable<T> values) => string.Join(", ", values.Select(v => q.P(v)));
            if (ContactGroups != null)
            {
                var groups = ContactGroups.Select(n => n.OwnerGroupId).Distinct().ToList();
                q.Where(groups.Count == 0 ? "FALSE" : $"{q.C("PersonId")} IN (SELECT p.{q.C("PersonId", "Persons", "Person")} FROM {q.T("Persons", "Person")} p WHERE p.{q.C("OwnerGroupId", "Persons", "Person")} IN ({List(groups)}))");
            }
            if (ProductionGroups != null)
            {
                var groups = ProductionGroups.Select(n => n.OwnerGroupId).Distinct().ToList();
                q.Where(groups.Count == 0 ? "FALSE" : InActivities($"a.{q.C("ProductionId", "Activities", "Activity")} IN (SELECT p.{q.C("ProductionId", "Productions", "Production")} FROM {q.T("Productions", "Production")} p WHERE p.{q.C("OwnerGroupId", "Productions", "Production")} IN ({List(groups)}))"));
            }
            if (Stages != null)
            {
                var stages = Stages.Select(n => n.LocationId).Distinct().ToList();
                q.Where(stages.Count == 0 ? "FALSE" : InActivities($"a.{q.C("LocationId", "Activities", "Activity")} IN ({List(stages)})"));
            }
            if (Activity != null) q.Equal("ActivityId", Activity.ActivityId);
            if (Activities != null) q.In("ActivityId", Activities.Select(n => n.ActivityId));
            if (ExcludeActivityIds != null && ExcludeActivityIds.Any()) q.Where($"{q.C("ActivityId")} NOT IN ({List(ExcludeActivityIds)})");
            if (Role != null) q.Equal("RoleId", Role.RoleId);
            if (Contracts != null) q.In("ContractId", Contracts.Select(n => n.ContractId));
            if (CastStatus != null) q.In("CastStatusId", CastStatus.Select(n => n.CastStatusId));
            if (OnlyPublished) q.Where($"NOT {q.C("IsSecret")}");
            if (ActivityTypes != null)
            {
                var types = ActivityTypes.Select(n => n.ActivityTypeId).Distinct().ToList();
                q.Where(types.Count == 0 ? "FALSE" : InActivities($"a.{q.C("ActivityTypeId", "Activities", "Activity")} IN ({List(types)})"));
            }
            if (Variants != null)
            {
                var variants = Variants.Select(n => n.VariantId).Distinct().ToList();
                q.Where(variants.Count == 0 ? "FALSE" : InActivities($"a.{q.C("VariantId", "Activities", "Activity")} IN ({List(variants)})"));
            }
            if (Groups != null)
            {
                var groups = Groups.Select(n => n.OwnerGroupId).Distinct().ToList();
                q.Where(groups.Count == 0 ? "FALSE" : InRoles($"r.{q.C("OwnerGroupId", "Roles", "Role")} IN ({List(groups)})"));
            }
            var persons = (Persons ?? Enumerable.Empty<Personal.ts_DataPerson>()).Concat(Person == null ? Enumerable.Empty<Personal.ts_DataPerson>() : new[] { Person }).Select(n => n.PersonId).Distinct().ToList();
            if (Persons != null || Person != null) { if (persons.Count == 0) q.Where("FALSE"); else q.In("PersonId", persons); }
            if (Roles != null) q.In("RoleId", Roles.Select(n => n.RoleId));
            if (RoleGroup != null)
            {
                var categories = RoleGroup.Select(n => (short)(byte)n).Distinct().ToList();
                // The EF model names the code's column RoleTypeCategory1 (a member can't share its class's name).
                var codeColumn = q.Connection.FindColumn(q.Connection.FindTable("RoleTypeCategories", "RoleTypeCategory"), "RoleTypeCategory") != null ? "RoleTypeCategory" : "RoleTypeCategory1";
                q.Where(categories.Count == 0 ? "FALSE" : InRoles($"r.{q.C("RoleTypeId", "Roles", "Role")} IN (SELECT t.{q.C("RoleTypeId", "RoleTypes", "RoleType")} FROM {q.T("RoleTypes", "RoleType")} t JOIN {q.T("RoleTypeCategories", "RoleTypeCategory")} c ON c.{q.C("RoleTypeCategoryId", "RoleTypeCategories", "RoleTypeCategory")} = t.{q.C("RoleTypeCategoryId", "RoleTypes", "RoleType")} WHERE c.{q.C(codeColumn, "RoleTypeCategories", "RoleTypeCategory")} IN ({List(categories)}))"));
            }
            if (RoleType != null)
            {
                var types = RoleType.Select(n => n.RoleTypeId).Distinct().ToList();
                q.Where(types.Count == 0 ? "FALSE" : InRoles($"r.{q.C("RoleTypeId", "Roles", "Role")} IN ({List(types)})"));
            }
            if (!WithEmptyRole) q.Where(InRoles($"COALESCE(r.{q.C("Name", "Roles", "Role")}, '') <> ''"));
            if (Productions != null)
            {
                var productions = Productions.Select(n => n.ProductionId).Distinct().ToList();
                q.Where(productions.Count == 0 ? "FALSE" : InActivities($"a.{q.C("ProductionId", "Activities", "Activity")} IN ({List(productions)})"));
            }
            if (Genres != null)
            {
                var genres = Genres.Select(n => n.GenreId).Distinct().ToList();
                q.Where(genres.Count == 0 ? "FALSE" : InActivities($"a.{q.C("ProductionId", "Activities", "Activity")} IN (SELECT p.{q.C("ProductionId", "Productions", "Production")} FROM {q.T("Productions", "Production")} p WHERE p.{q.C("GenreId", "Productions", "Production")} IN ({List(genres)}))"));
            }
            if (BaseCategorys is ts_DataActivityType_C.ts_BaseCategorys b && b != ts_DataActivityType_C.ts_BaseCategorys.Dispo)
            {
                var types = ts_DataActivityType_C.GetTypeIds(b);
                q.Where(types.Count == 0 ? "FALSE" : InActivities($"a.{q.C("ActivityTypeId", "Activities", "Activity")} IN ({List(types)})"));
            }
            // Without a status table no status is known as canceled.
            if (!WithCanceledActivities && CastIds == null && ActivityId == null && Activity == null && q.Connection.FindTable("ActivityStatus", "ActivityStatuses") != null)
            {
                var canceled = Global.ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>().Where(n => n.IsCancelStatus).Select(n => n.ActivityStatusId).ToList();
                if (canceled.Count > 0) q.Where(InActivities($"a.{q.C("ActivityStatusId", "Activities", "Activity")} NOT IN ({List(canceled)})"));
            }
        }
    }
}
