using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The repertoire queries of the cast and basic-cast loaders: which roles persons played or are cast for (with the last
    /// and next performance), and which persons a role has. Bounds of -1 mean "no bound".
    /// </summary>
    internal static class CastRepertoireQueries
    {
        private static ts_DataBasicCast_C BasicCasts(IEnumerable<ts_DataPerson> persons, ts_DataRole role, bool filterSeason, int minPosition, int maxPosition,
            IList<ts_DataSeason> seasons, IList<ts_DataProduction> productions)
            => new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter
            {
                Persons = persons,
                Role = role,
                Seasons = filterSeason && seasons != null ? seasons : null,
                Productions = productions,
                FromUnderstudyPosition = minPosition >= 0 ? minPosition : null,
                UpToUnderstudyPosition = maxPosition >= 0 ? maxPosition : null
            });

        private static bool Active(ts_DataRole role, bool withInactive) => role != null && (withInactive || !role.IsInactive && role.Production?.Abgespielt != true);

        /// <summary>Per role of the person's basic casts: the role and its best (lowest) understudy position.</summary>
        public static IEnumerable<Tuple<int, int?>> RolesOfPerson(ts_DataPerson person, bool withInactive, bool filterSeason, int minPosition, int maxPosition,
            IList<ts_DataSeason> seasons, IList<ts_DataProduction> productions)
            => BasicCasts(new[] { person }, null, filterSeason, minPosition, maxPosition, seasons, productions)
                .Where(n => Active(n.Role, withInactive)).GroupBy(n => n.RoleId)
                .Select(g => Tuple.Create(g.Key, (int?)g.Min(n => n.UnderstudyPosition))).ToList();

        /// <summary>Per person and role of the persons' basic casts: the best understudy position and the notes.</summary>
        public static IEnumerable<Tuple<int, int, int?, string>> RolesOfPersons(IList<ts_DataPerson> persons, bool withInactive, bool filterSeason, int minPosition, int maxPosition,
            IList<ts_DataSeason> seasons)
            => BasicCasts(persons, null, filterSeason, minPosition, maxPosition, seasons, null)
                .Where(n => Active(n.Role, withInactive)).GroupBy(n => Tuple.Create(n.PersonId, n.RoleId))
                .Select(g => Tuple.Create(g.Key.Item1, g.Key.Item2, (int?)g.Min(n => n.UnderstudyPosition), Notes(g))).ToList();

        /// <summary>Per person of the role's basic casts: the best understudy position and the notes.</summary>
        public static IEnumerable<Tuple<int, int?, string>> PersonsOfRole(ts_DataRole role, bool withInactive, bool filterSeason, int minPosition, int maxPosition,
            IList<ts_DataSeason> seasons)
            => !Active(role, withInactive) ? new List<Tuple<int, int?, string>>()
                : BasicCasts(null, role, filterSeason, minPosition, maxPosition, seasons, null).GroupBy(n => n.PersonId)
                    .Select(g => Tuple.Create(g.Key, (int?)g.Min(n => n.UnderstudyPosition), Notes(g))).ToList();

        private static string Notes(IEnumerable<ts_DataBasicCast> casts) => string.Join(" / ", casts.Select(n => n.Note).Where(n => !string.IsNullOrEmpty(n)).Distinct());

        /// <summary>The last performance (up to now) and the next one (after now) of the casts, by the start of their activities.</summary>
        private static Tuple<DateTime?, DateTime?> LastAndNext(IEnumerable<ts_DataCast> casts)
        {
            var now = DateTime.Now;
            var starts = casts.Select(n => n.Activity).Where(n => n != null && n.ActivityType?.IsPerformance == true).Select(n => n.Start).ToList();
            return Tuple.Create(starts.Where(s => s <= now).Select(s => (DateTime?)s).Max(), starts.Where(s => s > now).Select(s => (DateTime?)s).Min());
        }

        /// <summary>Per person and role the persons are cast in: the last and the next performance.</summary>
        public static IEnumerable<Tuple<int, int, DateTime?, DateTime?>> CastRolesOfPersons(IList<ts_DataPerson> persons, bool withInactive)
            => new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { Persons = persons })
                .Where(n => Active(n.Role, withInactive)).GroupBy(n => Tuple.Create(n.PersonId, n.RoleId))
                .Select(g => { var d = LastAndNext(g); return Tuple.Create(g.Key.Item1, g.Key.Item2, d.Item1, d.Item2); }).ToList();

        /// <summary>Per person cast in the role (in the period, when given): the last and the next performance.</summary>
        public static IEnumerable<Tuple<int, DateTime?, DateTime?>> CastPersonsOfRole(ts_DataRole role, DatePeriod? period)
            => new ts_DataCast_C(ts_evt.aktConnection, new CastFilter
                {
                    RoleId = role.RoleId,
                    Period = period is DatePeriod p ? new Zeitraum(p.Start.ToDateTime(), p.End.ToDateTime().AddDays(1).AddTicks(-1)) : null
                })
                .GroupBy(n => n.PersonId).Select(g => { var d = LastAndNext(g); return Tuple.Create(g.Key, d.Item1, d.Item2); }).ToList();

        /// <summary>How many activities of the production up to the day (of the types, when given) the contract was cast in.</summary>
        public static int CastCount(ts_DataContract contract, Date until, ts_DataProduction production, IEnumerable<ts_DataActivityType> activityTypes)
        {
            var types = activityTypes?.Select(n => n.ActivityTypeId).ToHashSet();
            var last = until.ToDateTime().Date.AddDays(1);
            return new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { ContractsOrPerson = new[] { contract }, Productions = new[] { production } })
                .Where(n => n.ContractId == contract.ContractId).Select(n => n.Activity)
                .Where(a => a != null && a.Start < last && (types == null || types.Count == 0 || types.Contains(a.ActivityTypeId)))
                .Select(a => a.ActivityId).Distinct().Count();
        }
    }
}
