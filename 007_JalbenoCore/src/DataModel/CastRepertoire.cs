using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel;

/// <summary>
///     Stellt Daten zur Erstellung des Rollenspiels bereit.
/// </summary>
public static class CastRepertoire
{
    /// <summary>
    ///     Gibt die Repertoireliste für die übergebene Person zurück.
    /// </summary>
    /// <param name="person">Person, für die die Daten zurückgegeben werden sollen.</param>
    /// <param name="withInactives">
    ///     Wenn true, werden Besetzungen, die schon abgespielt worden sind und Rollen, die schon abgesetzt worden sind, ebenfalls
    ///     zurückgegeben.
    /// </param>
    /// <returns></returns>
    public static IList<RepertoireItem> GetRepertoireByPerson(ts_DataPerson person, bool withInactives,
        bool filterSeason, IList<ts_DataSeason> seasons)
    {
        // Defaults to all data sources and passes -1 for both understudy bounds; the shown code
        // forwards those bounds unchanged.
        return GetRepertoireByPerson(person, withInactives, filterSeason, RepertoireDataSources.All, -1, -1, seasons);
    }

    /// <summary>
    ///     Gibt die Repertoireliste für die übergebene Person zurück.
    /// </summary>
    /// <param name="person">Person, für die die Daten zurückgegeben werden sollen.</param>
    /// <param name="withInactive">
    ///     Wenn true, werden Besetzungen, die schon abgespielt worden sind und Rollen, die schon abgesetzt worden sind, ebenfalls
    ///     zurückgegeben.
    /// </param>
    /// <param name="dataSources">Dateiquellen die in die Repertoireliste aufgenommen werden dürfen.</param>
    /// <param name="minUnderstudyPosition">
    ///     Besetzungen mit einem einer Understudy-Position kleiner diesem Wert werden nicht in
    ///     die Repertoireliste aufgenommen.
    /// </param>
    /// <param name="maxUnderstudyPosition">
    ///     Besetzungen mit einem einer Understudy-Position größer diesem Wert werden nicht in
    ///     die Repertoireliste aufgenommen.
    /// </param>
    /// <returns></returns>
    public static IList<RepertoireItem> GetRepertoireByPerson(ts_DataPerson person, bool withInactive,
        bool filterSeason, RepertoireDataSources dataSources, int minUnderstudyPosition, int maxUnderstudyPosition,
        IList<ts_DataSeason> seasons)
    {
        // Keyed by role id, so each role appears at most once for this person; a role met in
        // several casts is merged into one item.
        var temp = new Dictionary<int, RepertoireItem>();
        IList<ts_DataProduction> productions = null;
        // Without seasons, productions stays null and the cast and basic-cast queries get no
        // production restriction.
        if (seasons != null)
        {
            var filter = new ProductionFilter
            {
                Seasons = seasons,
                WithInactive = withInactive
            };
            productions = new ts_DataProduction_C(ts_evt.aktConnection, filter);
        }

        if (dataSources.HasFlag(RepertoireDataSources.Cast))
        {
            var coll = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter
            {
                Person = person,
                BaseCategorys = ts_DataActivityType_C.ts_BaseCategorys.Stage,
                WithEmptyRole = false,
                Productions = productions
            });
            // Groups the person's casts by role, so each group becomes one item whose casts are
            // ordered by activity start.
            var productionGroup = coll.GroupBy(n => n.Role);
            foreach (var production in productionGroup)
            {
                // Inactive productions are kept only when withInactive is set; an already played
                // production is otherwise skipped.
                if (withInactive || !production.Key.Production.Abgespielt)
                {
                    temp.Add(production.Key.RoleId,
                        new RepertoireItem(production.OrderBy(n => n.Activity.Start).ToList())
                        {
                            Person = person,
                            Role = production.Key
                        });
                }
            }
        }

        // A basic cast for a role already found in casts only sets its understudy position; it is
        // not added a second time.
        if (dataSources.HasFlag(RepertoireDataSources.BasicCast))
        {
            var roleIds = ts_DataBasicCast_C.GetRoleIdsFromCast(person, withInactive, filterSeason, minUnderstudyPosition,
                maxUnderstudyPosition, seasons, productions);
            foreach (var key in roleIds)
            {
                var roleId = key.Item1;
                if (temp.ContainsKey(roleId))
                {
                    temp[roleId].UnderstudyPosition = key.Item2;
                }
                else
                {
                    // The Role of a basic-cast-only item stays unset here and is filled by the
                    // role query below.
                    temp.Add(roleId, new RepertoireItem
                    {
                        Person = person,
                        DateSource = RepertoireDataSources.BasicCast,
                        UnderstudyPosition = key.Item2
                    });
                }
            }
        }

        // Reloads every collected role by id, which also fills the Role of items that came only
        // from basic casts.
        var cond = new RoleFilter
        {
            RoleIds = temp.Keys.ToList()
        };
        var roleColl = new ts_DataRole_C(ts_evt.aktConnection, cond);
        foreach (var role in roleColl)
        {
            // Indexing assumes every loaded role id is a key in temp; a role id outside it would
            // throw.
            temp[role.RoleId].Role = role;
        }

        IEnumerable<RepertoireItem> workColl;
        // Work repertoire is added only when inactive entries are wanted and no season restriction
        // applies, since those entries carry no season.
        if (dataSources.HasFlag(RepertoireDataSources.WorkRepertoire) && withInactive && seasons == null)
        {
            workColl = new ts_DataWorkVersionRoleRepertoire_C(ts_evt.aktConnection, person).Select(n =>
                new RepertoireItem(n));
        }
        else
        {
            workColl = new List<RepertoireItem>();
        }

        // Union drops duplicates by equality, so an equal item from the work repertoire appears
        // once.
        return temp.Select(n => n.Value).Union(workColl).ToList();
    }

    /// <summary>
    ///     Gibt die Repertoireliste für die übergebene Person zurück.
    /// </summary>
    /// <param name="persons">Personen, für die die Daten zurückgegeben werden sollen.</param>
    /// <param name="withInactives">
    ///     Wenn true, werden Besetzungen, die schon abgespielt worden sind und Rollen, die schon abgesetzt worden sind, ebenfalls
    ///     zurückgegeben.
    /// </param>
    /// <param name="dataSources">Dateiquellen die in die Repertoireliste aufgenommen werden dürfen.</param>
    /// <param name="minUnderstudyPosition">
    ///     Besetzungen mit einem einer Understudy-Position kleiner diesem Wert werden nicht in
    ///     die Repertoireliste aufgenommen.
    /// </param>
    /// <param name="maxUnderstudyPosition">
    ///     Besetzungen mit einem einer Understudy-Position größer diesem Wert werden nicht in
    ///     die Repertoireliste aufgenommen.
    /// </param>
    /// <returns></returns>
    public static IList<RepertoireItem> GetRepertoireByPerson(IList<ts_DataPerson> persons, bool withInactives,
        bool filterSeasons, RepertoireDataSources dataSources, int minUnderstudyPosition, int maxUnderstudyPosition,
        IList<ts_DataSeason> seasons)
    {
        // ToDictionary throws if the same person is passed twice.
        var personDict = persons.ToDictionary(p => p.PersonId);
        // Keyed by the pair of person id and role id, so each person may hold many roles, but each
        // pair appears once.
        var temp = new Dictionary<Tuple<int, int>, RepertoireItem>();

        if (dataSources.HasFlag(RepertoireDataSources.Cast))
        {
            // Add throws if the cast query returns the same person and role pair twice.
            foreach (var key in ts_DataCast_C.GetRoleIdsFromCastWithLastPerformanceDate(persons, withInactives))
            {
                var personId = key.Item1;
                var roleId = key.Item2;
                var person = personDict[personId];
                temp.Add(Tuple.Create(personId, roleId), new RepertoireItem(key.Item3, key.Item4)
                {
                    Person = person
                });
            }
        }

        if (dataSources.HasFlag(RepertoireDataSources.BasicCast))
        {
            foreach (var key in ts_DataBasicCast_C.GetRoleIdsFromCast(persons, withInactives, filterSeasons,
                         minUnderstudyPosition, maxUnderstudyPosition, seasons))
            {
                var personId = key.Item1;
                var roleId = key.Item2;
                var person = personDict[personId];
                var keyTemp = Tuple.Create(personId, roleId);
                if (temp.ContainsKey(keyTemp))
                {
                    temp[keyTemp].UnderstudyPosition = key.Item3;
                    // The item keeps its cast source and adds BasicCast, so both origins can be
                    // seen.
                    temp[keyTemp].DateSource |= RepertoireDataSources.BasicCast;
                }
                else
                {
                    temp.Add(keyTemp, new RepertoireItem
                    {
                        Person = person,
                        UnderstudyPosition = key.Item3,
                        Note = key.Item4,
                        DateSource = RepertoireDataSources.BasicCast
                    });
                }
            }
        }

        var cond = new RoleFilter
        {
            RoleIds = temp.Keys.Select(n => n.Item2).Distinct().ToList()
        };
        var roleColl = new ts_DataRole_C(ts_evt.aktConnection, cond);
        // Productions are loaded with the roles, for callers that read role production data.
        roleColl.LoadProductions();
        // Distinct guards the dictionary against duplicate roles in the loaded collection.
        var loadDict = roleColl.Distinct().ToDictionary(r => r.RoleId);
        foreach (var key in temp)
        {
            // Throws if a collected role id was not returned by the role query.
            key.Value.Role = loadDict[key.Key.Item2];
        }

        IEnumerable<RepertoireItem> workColl;
        if (dataSources.HasFlag(RepertoireDataSources.WorkRepertoire) && withInactives && seasons == null)
        {
            workColl = new ts_DataWorkVersionRoleRepertoire_C(ts_evt.aktConnection, persons)
                .Select(n => new RepertoireItem(n));
        }
        else
        {
            workColl = new List<RepertoireItem>();
        }

        return temp.Select(n => n.Value).Union(workColl).ToList();
    }

    /// <summary>
    ///     Gibt eine Liste mit Personalen, die die übergebene Rollen spielen können.
    /// </summary>
    /// <param name="role">Rolle für die die Daten abgerufen werden sollen.</param>
    /// <returns>Repertoireliste</returns>
    public static IList<RepertoireItem> GetRepertoireByRole(ts_DataRole role)
    {
        // Includes inactive entries, has no season or understudy limits, and uses no contract
        // filter.
        return GetRepertoireByRole(role, RepertoireDataSources.All, true, false, -1, -1, null, null);
    }

    /// <summary>
    ///     Gibt eine Liste mit Personalen, die die übergebene Rollen spielen können.
    /// </summary>
    /// <param name="role">Rolle für die die Daten abgerufen werden sollen.</param>
    /// <param name="dataSources">
    ///     Datenquellen die berücksichtigt werden sollen.
    ///     <remarks>Shows und Inszenierungen bzw. Besetzungsvorschläge werden gleich behandelt. Sie gelten als deaktiviert.</remarks>
    /// </param>
    /// <param name="withInactives">
    ///     Wenn true, werden auch solche Besetzungen zurückgegeben, dessen Shows oder Besetzungsvorschläge
    ///     bzw. Inszenierungen schon abgespielt worden sind.
    /// </param>
    /// <param name="filterSeason">Nur für Grund-/Ersatzbesetzungsdaten</param>
    /// <param name="minUnderstudyPosition">Nur für Grund-/Ersatzbesetzungsdaten</param>
    /// <param name="maxUnderstudyPosition">Nur für Grund-/Ersatzbesetzungsdaten</param>
    /// <param name="contractFilter">Vertragssuchefilter</param>
    /// <returns>Repertoireliste</returns>
    public static IList<RepertoireItem> GetRepertoireByRole(ts_DataRole role, RepertoireDataSources dataSources,
        bool withInactives, bool filterSeason, int minUnderstudyPosition, int maxUnderstudyPosition,
        IList<ts_DataSeason> seasons, [CanBeNull] PersonFilter contractFilter)
    {
        var dict = new Dictionary<int, RepertoireItem>();
        if (dataSources.HasFlag(RepertoireDataSources.Cast))
        {
            // A season filter on casts becomes one period, from the earliest season start to the
            // latest season end; gaps between seasons are included.
            DatePeriod? period = null;
            if (filterSeason && seasons != null && seasons.Count > 0)
            {
                period = new DatePeriod(seasons.Min(n => n.StartDate), seasons.Max(n => n.EndDate), null);
            }

            // Entries with person id -1 are dropped before they could become dictionary keys.
            var keys = ts_DataCast_C.GetPersonIdsFromCastWithLastPerformanceDate(role, period)
                .Where(n => n.Item1 != -1);
            foreach (var key in keys)
            {
                dict.Add(key.Item1, new RepertoireItem(key.Item2, key.Item3) { Role = role });
            }
        }

        if (dataSources.HasFlag(RepertoireDataSources.BasicCast))
        {
            var keys = ts_DataBasicCast_C
                .GetPersIdsFromCast(role, withInactives, filterSeason, minUnderstudyPosition,
                    maxUnderstudyPosition, seasons)
                .Where(n => n.Item1 != -1);
            foreach (var key in keys)
            {
                var persId = key.Item1;
                RepertoireItem repertoireItem;
                if (dict.TryGetValue(persId, out repertoireItem))
                {
                    repertoireItem.UnderstudyPosition = key.Item2;
                    // Notes from the basic cast are appended to existing notes, separated by " /
                    // ".
                    repertoireItem.Note = repertoireItem.Note.Add(key.Item3, " / ");
                }
                else
                {
                    dict.Add(persId, new RepertoireItem
                    {
                        Role = role,
                        DateSource = RepertoireDataSources.BasicCast,
                        UnderstudyPosition = key.Item2,
                        Note = key.Item3
                    });
                }
            }
        }

        if (dataSources.HasFlag(RepertoireDataSources.WorkRepertoire))
        {
            // Roles without a work version role get no work repertoire entries.
            if (role.WorkVersionRole != null)
            {
                foreach (var workRepertoire in new ts_DataWorkVersionRoleRepertoire_C(ts_evt.aktConnection,
                             role.WorkVersionRole))
                {
                    RepertoireItem repertoireItem;
                    if (dict.TryGetValue(workRepertoire.PersonId, out repertoireItem))
                    {
                        // A person already found keeps the existing item, which only gains its
                        // work repertoire entry.
                        repertoireItem.WorkRepertoire = workRepertoire;
                    }
                    else
                    {
                        dict.Add(workRepertoire.PersonId, new RepertoireItem(role, workRepertoire) { Role = role });
                    }
                }
            }
        }

        // Skips the person query when nothing was found.
        if (dict.Count == 0)
        {
            return new List<RepertoireItem>(0);
        }

        var cond = new PersonFilter(dict.JoinIdString(n => n.Key));
        // The contract filter can narrow the loaded persons by contract type, period or missing
        // contract.
        CloneFilterSettings(contractFilter, cond);
        var collPer = new ts_DataPerson_C(ts_evt.aktConnection, cond);
        foreach (var guestArtist in collPer)
        {
            dict[guestArtist.PersonId].Person = guestArtist;
        }

        // Persons excluded by the contract filter keep a null Person and are removed, so the sort
        // by KeyName below never sees null.
        if (dict.Values.Any(n => n.Person == null))
        {
            // Keys are copied into a set first so the dictionary is not changed while it is being
            // enumerated.
            foreach (var n in dict.Where(n => n.Value.Person == null).Select(m => m.Key).ToHashSet())
            {
                dict.Remove(n);
            }
        }

        return dict.Select(n => n.Value).OrderBy(n => n.Person.KeyName).ToList();
    }

    /// <summary>
    /// Copies only the contract criteria; the id list already set on the target filter is left as
    /// it is. A null source leaves the target unchanged.
    /// </summary>
    private static void CloneFilterSettings(PersonFilter contractFilter, PersonFilter personFilter)
    {
        if (contractFilter != null)
        {
            personFilter.ContractTypes = contractFilter.ContractTypes;
            personFilter.WithNoContract = contractFilter.WithNoContract;
            personFilter.Period = contractFilter.Period;
            personFilter.PeriodPeriodComparisonType = contractFilter.PeriodPeriodComparisonType;
        }
    }

    /// <summary>
    /// Same defaults as the one-argument overload, but the given filter narrows persons by
    /// contract.
    /// </summary>
    public static IList<RepertoireItem> GetRepertoireByRole(ts_DataRole role, PersonFilter personFilter)
    {
        return GetRepertoireByRole(role, RepertoireDataSources.All, true, false, -1, -1, null, personFilter);
    }
}
