using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The dates persons could be cast on: activities of the roles they are in the basic cast of, that they are not cast in.</summary>
    public static class PossibleCastDates
    {
        /// <summary>
        /// For the persons, the activities in the period of the productions (all when null) whose roles have them in
        /// the basic cast up to the understudy position <paramref name="castRank"/> (in the basic cast's own period),
        /// where they have no cast. The basic cast is the one of the production's roles; <paramref name="variants"/>
        /// name the variant it belongs to (the master variant).
        /// </summary>
        public static IList<PossibleCastDate> GetPossibleCastDate(IEnumerable<ts_DataPerson> persons, Zeitraum period, IEnumerable<ts_DataProduction> productions,
            IEnumerable<ts_DataVariant> variants, int castRank, ts_DataUser userContext)
        {
            var connection = ts_evt.aktConnection;
            var personList = persons.ToList();
            if (personList.Count == 0)
                return new List<PossibleCastDate>();
            var basicCasts = new ts_DataBasicCast_C(connection, new BasicCastFilter { Persons = personList, Period = period, UpToUnderstudyPosition = castRank, Productions = productions }, userContext)
                .Where(n => n.Role != null).ToList();
            if (basicCasts.Count == 0)
                return new List<PossibleCastDate>();

            var activities = new ts_DataActivity_C(connection, new ActivityFilter(period) { Productions = basicCasts.Select(n => n.Role.Production).Where(n => n != null).Distinct().ToList() }, userContext)
                .Where(n => !n.IsCanceled).ToLookup(n => n.ProductionId);
            var cast = new ts_DataCast_C(connection, new CastFilter { Persons = personList, Period = period })
                .Select(n => (n.PersonId, n.ActivityId)).ToHashSet();

            return basicCasts
                .SelectMany(bc => activities[bc.Role.ProductionId]
                    .Where(a => bc.Period.ContainsDate(a.Date) && !cast.Contains((bc.PersonId, a.ActivityId)))
                    .Select(a => new PossibleCastDate(bc.Person, a, bc.Role.Name)))
                .GroupBy(n => (n.Person.PersonId, n.Activity.ActivityId)).Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// As the overload above over all productions and without a user context, keeping only the activities of the
        /// given types (all when null).
        /// </summary>
        public static IList<PossibleCastDate> GetPossibleCastDate(IEnumerable<ts_DataPerson> persons, Zeitraum period, IEnumerable<ts_DataActivityType> activityTypes,
            IEnumerable<ts_DataVariant> variants, int castRank)
        {
            var types = activityTypes?.ToList();
            return GetPossibleCastDate(persons, period, (IEnumerable<ts_DataProduction>)null, variants, castRank, null)
                .Where(n => types == null || types.Contains(n.Activity.ActivityType))
                .ToList();
        }
    }
}
