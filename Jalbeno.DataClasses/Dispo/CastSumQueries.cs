using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The cast-time sums of the cast loader: the casts of a production's activities starting in a period (not
    /// canceled, without covers), narrowed by the activity types, the activity type categories, the role types
    /// (task areas), the persons' contact categories and a person id list ("1,2,3"); an empty or null list narrows
    /// nothing. A person cast in several roles of one activity counts once there, from the earliest start to the
    /// latest end of those casts.
    /// </summary>
    internal static class CastSumQueries
    {
        /// <summary>Per person and activity: the cast minutes.</summary>
        private static List<int> CastMinutes(ts_DataProduction production, Zeitraum period, IEnumerable<int> activityTypeIds, IEnumerable<ts_Category> categories,
            IEnumerable<int> roleTypeIds, IEnumerable<int> contactCategoryIds, string personIds)
        {
            var types = activityTypeIds?.ToHashSet();
            // The categories name activity type categories by their numbers.
            var typeCategories = categories?.Select(n => (int)n).ToHashSet();
            var roleTypes = roleTypeIds?.ToHashSet();
            var contactCategories = contactCategoryIds?.ToHashSet();

            var activityIds = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(period) { Productions = new[] { production } })
                .Where(n => !n.IsCanceled && n.ActivityType != null)
                .Where(n => types == null || types.Count == 0 || types.Contains(n.ActivityType.ActivityTypeId))
                .Where(n => typeCategories == null || typeCategories.Count == 0 || typeCategories.Contains((int)n.ActivityType.Category))
                .Select(n => n.ActivityId).ToList();
            if (activityIds.Count == 0)
                return new List<int>();

            return new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { ActivityIds = activityIds, PersonIds = personIds })
                .Where(n => roleTypes == null || roleTypes.Count == 0 || n.Role != null && roleTypes.Contains(n.Role.RoleTypeId))
                .Where(n => contactCategories == null || contactCategories.Count == 0
                            || n.Person != null && n.Person.ContactCategories.Any(c => contactCategories.Contains(c.PersonCategoryId)))
                .GroupBy(n => (n.PersonId, n.ActivityId))
                .Select(g => (int)(g.Max(n => n.End) - g.Min(n => n.Start)).TotalMinutes)
                .ToList();
        }

        /// <summary>The cast time in minutes.</summary>
        public static int CastSum(ts_DataProduction production, Zeitraum period, IEnumerable<int> activityTypeIds, IEnumerable<ts_Category> categories,
            IEnumerable<int> roleTypeIds, IEnumerable<int> contactCategoryIds, string personIds)
            => CastMinutes(production, period, activityTypeIds, categories, roleTypeIds, contactCategoryIds, personIds).Sum();

        /// <summary>The cast time in hours, each person's cast in an activity counted as four hours whatever its length.</summary>
        public static int CastSumFixed4Hours(ts_DataProduction production, Zeitraum period, IEnumerable<int> activityTypeIds, IEnumerable<ts_Category> categories,
            IEnumerable<int> roleTypeIds, IEnumerable<int> contactCategoryIds, string personIds)
            => 4 * CastMinutes(production, period, activityTypeIds, categories, roleTypeIds, contactCategoryIds, personIds).Count;
    }
}
