using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The selection trees of master data and the way back from selected node names to the rows. Node names are
    /// "all" for the root and "&lt;kind&gt;:&lt;key&gt;" below it (lg: location group, l: location, og: owner group,
    /// at: activity type, as: activity status, mg: main genre, g: genre). Selecting a node selects all below it.
    /// The ...ByNames methods return null when no name is given (no restriction).
    /// </summary>
    public static class TreeViewHelper
    {
        public const string RootName = "all";

        private static IList<T> All<TC, T>() where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => ts_evt.DataCache.GetMasterDataList<TC, T>();

        private static bool En(string lang) => lang != null && lang.StartsWith("en", StringComparison.OrdinalIgnoreCase);
        private static string Caption(string de, string en, string lang) => En(lang) && !string.IsNullOrEmpty(en) ? en : de;
        private static TsTreeNode Root(string lang) => new TsTreeNode(RootName, En(lang) ? "All" : "Alle") { IsExpanded = true };

        /// <summary>Keys of the given kind the names select; null when the root is selected.</summary>
        private static HashSet<int> Keys(IEnumerable<string> names, string kind)
        {
            var result = new HashSet<int>();
            foreach (var name in names)
            {
                if (name == RootName) return null;
                var i = name.IndexOf(':');
                if (i > 0 && name.Substring(0, i) == kind && int.TryParse(name.Substring(i + 1), out var key)) result.Add(key);
            }
            return result;
        }

        private static bool Empty(IEnumerable<string> names) => names == null || !names.Any();

        #region locations
        public static TsTreeNode GetLocationGroupNodes(string lang = "de")
        {
            var root = Root(lang);
            var locations = All<ts_DataLocation_C, ts_DataLocation>().Where(n => !n.IsInactive).OrderBy(n => n.Sort).ToList();
            if (!En(lang)) root.Caption = Properties.Resources.TreeViewHelper_GetAllStageCaption;
            foreach (var group in All<ts_DataLocationGroup_C, ts_DataLocationGroup>().OrderBy(n => n.Sort))
            {
                var node = root.Add("lg:" + group.LocationGroupId, group.Name);
                foreach (var l in locations.Where(n => n.LocationGroupId == group.LocationGroupId)) node.Add("l:" + l.LocationId, Caption(l.Name, l.NameEn, lang));
            }
            foreach (var l in locations.Where(n => n.LocationGroupId == null)) root.Add("l:" + l.LocationId, Caption(l.Name, l.NameEn, lang));
            return root;
        }

        /// <summary>
        /// The caption of selected stage nodes: their names separated by ", "; for no selection or the root the caption
        /// for all stages.
        /// </summary>
        public static string GetStageCaption(List<string> names, bool multiple, string allCaption = null)
        {
            if (Empty(names) || names.Contains(RootName)) return allCaption ?? Properties.Resources.TreeViewHelper_GetAllStageCaption;
            var groups = All<ts_DataLocationGroup_C, ts_DataLocationGroup>().ToDictionary(n => "lg:" + n.LocationGroupId, n => n.Name);
            var locations = All<ts_DataLocation_C, ts_DataLocation>().ToDictionary(n => "l:" + n.LocationId, n => n.Name);
            var captions = names.Select(n => groups.TryGetValue(n, out var g) ? g : locations.TryGetValue(n, out var l) ? l : n);
            return multiple ? string.Join(", ", captions) : captions.First();
        }

        /// <summary>As GetStageCaption(names, multiple, allCaption); deprecated stages are named like the others.</summary>
        public static string GetStageCaption(List<string> names, bool multiple, string allCaption, bool includeDeprecated) => GetStageCaption(names, multiple, allCaption);

        public static IList<ts_DataLocation> GetStagesByNames(this IEnumerable<string> names, bool includeDeprecated = true, bool includeWithOutDepartments = true)
        {
            if (Empty(names)) return null;
            var groups = Keys(names, "lg");
            var locations = Keys(names, "l");
            return All<ts_DataLocation_C, ts_DataLocation>()
                .Where(n => includeDeprecated || !n.IsInactive)
                .Where(n => groups == null || locations.Contains(n.LocationId) || n.LocationGroupId != null && groups.Contains(n.LocationGroupId.Value))
                .ToList();
        }
        #endregion

        #region owner groups
        public static TsTreeNode GetOwnerGroupNodes(string lang = "de")
        {
            var root = Root(lang);
            foreach (var group in All<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().OrderBy(n => n.Sort).ThenBy(n => n.Name)) root.Add("og:" + group.OwnerGroupId, group.Name);
            return root;
        }

        public static IList<ts_DataOwnerGroup> GetGroupsByNames(this IEnumerable<string> names, bool includeDeprecated = true)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "og");
            return All<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().Where(n => keys == null || keys.Contains(n.OwnerGroupId)).ToList();
        }

        /// <summary>The node name of an owner group, as GetGroupsByNames reads it back.</summary>
        public static string GetNameByGroup(ts_DataOwnerGroup group) => "og:" + group.OwnerGroupId;
        #endregion

        #region activity types and states
        public static TsTreeNode GetActivityTypeNodes(bool includeDeprecated = false, bool includeWithOutSelectableTypes = false, string lang = "de")
        {
            var root = Root(lang);
            foreach (var type in All<ts_DataActivityType_C, ts_DataActivityType>().Where(n => includeDeprecated || !n.IsInactive).OrderBy(n => n.Sort).ThenBy(n => n.Name))
                root.Add("at:" + type.ActivityTypeId, Caption(type.Name, type.NameEn, lang));
            return root;
        }

        public static IList<ts_DataActivityType> GetAuffTypesByNames(IEnumerable<string> names, bool includeDeprecated = true, bool includeWithOutSelectableTypes = true)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "at");
            return All<ts_DataActivityType_C, ts_DataActivityType>()
                .Where(n => includeDeprecated || !n.IsInactive)
                .Where(n => keys == null || keys.Contains(n.ActivityTypeId)).ToList();
        }

        /// <summary>Of the activity types the node names select, those counting as stage rehearsals (null without names).</summary>
        public static IList<ts_DataActivityType> GetStageRehearsalActivityTypes(IEnumerable<string> names)
            => GetAuffTypesByNames(names)?.Where(n => n.CountAsStageRehearsal).ToList();

        /// <summary>The activity types one node name selects: all of them for the root, none for another kind of node.</summary>
        public static IEnumerable<ts_DataActivityType> GetAuffTypByName(string name, bool includeDeprecated = true)
            => GetAuffTypesByNames(new[] { name }, includeDeprecated) ?? Enumerable.Empty<ts_DataActivityType>();

        public static TsTreeNode GetActivityStatusNodes()
        {
            var root = Root("de");
            foreach (var status in All<ts_DataActivityStatus_C, ts_DataActivityStatus>().OrderBy(n => n.Sort)) root.Add("as:" + status.ActivityStatusId, status.Name);
            return root;
        }

        public static IList<ts_DataActivityStatus> GetActivityStatusByNames(this IEnumerable<string> names, bool includeDeprecated) => GetActivityStatusByNames(names);

        public static IList<ts_DataActivityStatus> GetActivityStatusByNames(IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "as");
            return All<ts_DataActivityStatus_C, ts_DataActivityStatus>().Where(n => keys == null || keys.Contains(n.ActivityStatusId)).ToList();
        }
        #endregion

        #region variants
        /// <summary>The activity variants the node names select ("v:&lt;key&gt;"; the root selects all).</summary>
        public static IList<ts_DataVariant> GetActivityVariantByNames(this IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "v");
            return All<ts_DataVariant_C, ts_DataVariant>().Where(n => keys == null || keys.Contains(n.VariantId)).ToList();
        }
        #endregion

        #region subscriptions
        /// <summary>The name of the free-sale node (activities in no subscription) of the subscription tree.</summary>
        public const string FreeSaleNodeName = "fs";

        /// <summary>The subscription types the node names select ("st:&lt;key&gt;"; the root selects all).</summary>
        public static IList<ts_DataSubscriptionType> GetSubscriptionsByNames(IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "st");
            return All<ts_DataSubscriptionType_C, ts_DataSubscriptionType>().Where(n => keys == null || keys.Contains(n.SubscriptionTypeId)).ToList();
        }

        /// <summary>Whether the node names select the free sale (its node or the root).</summary>
        public static bool ContainsFeeSaleSubscription(IEnumerable<string> names) => names != null && names.Any(n => n == RootName || n == FreeSaleNodeName);
        #endregion

        #region collectives
        /// <summary>
        /// The collectives (the persons standing for a role type's group, RoleTypes.CollectivePersonId) the node names
        /// select ("c:&lt;PersonId&gt;"; the root selects all).
        /// </summary>
        public static IList<Personal.ts_DataPerson> GetCollectivesByNames(IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "c");
            return All<ts_DataRoleType_C, ts_DataRoleType>()
                .Where(n => n.CollectivePersonId != null && (keys == null || keys.Contains(n.CollectivePersonId.Value)))
                .Select(n => n.CollectivePersonId.Value).Distinct()
                .Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(id))
                .Where(n => n != null).ToList();
        }
        #endregion

        #region genres
        public static TsTreeNode GetGenreNodes()
        {
            var root = Root("de");
            var genres = All<ts_DataGenre_C, ts_DataGenre>().OrderBy(n => n.Sort).ThenBy(n => n.Name).ToList();
            foreach (var main in All<ts_DataMainGenre_C, ts_DataMainGenre>().OrderBy(n => n.Sort))
            {
                var node = root.Add("mg:" + main.MainGenreId, main.Name);
                foreach (var g in genres.Where(n => n.MainGenreId == main.MainGenreId)) node.Add("g:" + g.GenreId, g.Name);
            }
            return root;
        }

        public static IList<ts_DataGenre> GetGenresByNames(IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var mains = Keys(names, "mg");
            var genres = Keys(names, "g");
            return All<ts_DataGenre_C, ts_DataGenre>().Where(n => mains == null || genres.Contains(n.GenreId) || mains.Contains(n.MainGenreId)).ToList();
        }

        /// <summary>As GetGenresByNames(names); genres have no deprecated state, so includeDeprecated changes nothing.</summary>
        public static IList<ts_DataGenre> GetGenresByNames(this IEnumerable<string> names, bool includeDeprecated) => GetGenresByNames(names);

        /// <summary>The genres one node selects (all genres for the root, none for an empty name).</summary>
        public static IList<ts_DataGenre> GetGenresByName(string name) => GetGenresByNames(new[] { name }) ?? new List<ts_DataGenre>();

        /// <summary>The caption of a branch (main genre, "mg:") or genre ("g:") node; the name itself when it names neither.</summary>
        public static string GetBranchGenreCaption(string name)
        {
            if (name == RootName) return "Alle";
            var mains = Keys(new[] { name }, "mg");
            var genres = Keys(new[] { name }, "g");
            if (mains.Count > 0) return All<ts_DataMainGenre_C, ts_DataMainGenre>().FirstOrDefault(n => mains.Contains(n.MainGenreId))?.Name ?? name;
            if (genres.Count > 0) return All<ts_DataGenre_C, ts_DataGenre>().FirstOrDefault(n => genres.Contains(n.GenreId))?.Name ?? name;
            return name;
        }

        /// <summary>
        /// The captions of the selected nodes. withBranches: branch nodes give their caption (else they are left out);
        /// expandBranches: a branch node gives the captions of its genres instead.
        /// </summary>
        public static IEnumerable<string> GetBranchGenreCaptions(IEnumerable<string> names, bool withBranches, bool expandBranches)
        {
            foreach (var name in names ?? Enumerable.Empty<string>())
            {
                var mains = name == RootName ? null : Keys(new[] { name }, "mg");
                if (mains == null || mains.Count == 0) { yield return GetBranchGenreCaption(name); continue; }
                if (expandBranches)
                    foreach (var g in All<ts_DataGenre_C, ts_DataGenre>().Where(n => mains.Contains(n.MainGenreId)).OrderBy(n => n.Sort)) yield return g.Name;
                else if (withBranches)
                    yield return GetBranchGenreCaption(name);
            }
        }
        #endregion

        #region cast status
        /// <summary>The cast statuses the nodes ("cs:&lt;key&gt;") select; null when no name is given.</summary>
        public static IList<ts_DataCastStatus> GetCastStatusTypesByName(this IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "cs");
            return All<ts_DataCastStatus_C, ts_DataCastStatus>().Where(n => keys == null || keys.Contains(n.CastStatusId)).ToList();
        }
        #endregion

        #region shift types
        /// <summary>The node names ("st:&lt;key&gt;") of shift types saved by key in older settings.</summary>
        public static List<string> GetShiftTypesNodeNamesByOldId(IEnumerable<int> ids) => ids?.Distinct().Select(id => "st:" + id).ToList();

        public static IList<Perso.ts_DataAZTypen> GetShiftTypesByName(IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "st");
            return All<Perso.ts_DataAZTypen_C, Perso.ts_DataAZTypen>().Where(n => keys == null || keys.Contains(n.ShiftTypeId)).ToList();
        }
        #endregion

        #region project task types
        /// <summary>The project task types the nodes ("pt:&lt;key&gt;") select; null when no name is given.</summary>
        public static IList<ProjectPlaning.ts_DataProjectTaskType> GetProjectTaskTypesByName(IEnumerable<string> names)
        {
            if (Empty(names)) return null;
            var keys = Keys(names, "pt");
            return All<ProjectPlaning.ts_DataProjectTaskType_C, ProjectPlaning.ts_DataProjectTaskType>().Where(n => keys == null || keys.Contains(n.ProjectTaskTypeId)).ToList();
        }
        #endregion

        #region captions
        /// <summary>The names of the selected activity types separated by ", "; for no selection or the root allCaption ("Alle" when null).</summary>
        public static string GetActivityTypesCaptions(IEnumerable<string> names, string allCaption = null)
        {
            if (Empty(names) || names.Contains(RootName)) return allCaption ?? "Alle";
            var keys = Keys(names, "at");
            return string.Join(", ", All<ts_DataActivityType_C, ts_DataActivityType>().Where(n => keys.Contains(n.ActivityTypeId)).Select(n => n.Name));
        }

        /// <summary>
        /// The names of the selected contract types ("ct:&lt;key&gt;") separated by ", "; for no selection or the root "Alle".
        /// Contract types form one level below the root, so any depth from 1 on gives their names.
        /// </summary>
        public static string GetContractTypeCaptionsByName(IEnumerable<string> names, int depth = 1)
        {
            if (Empty(names) || names.Contains(RootName)) return "Alle";
            if (depth < 1) return string.Empty;
            var keys = Keys(names, "ct");
            return string.Join(", ", All<Personal.ts_DataContractType_C, Personal.ts_DataContractType>().Where(n => keys.Contains(n.ContractTypeId)).Select(n => n.Name));
        }
        #endregion
    }
}
