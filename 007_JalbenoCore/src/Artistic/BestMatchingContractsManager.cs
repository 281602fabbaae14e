/*
 * Chooses the best-fitting contract of each cast's person and stores it in cast.Contract.
 * GetBestMatchingContracts keeps non-canceled contracts that overlap the period and share the
 * role's owner group or main group. It ranks them and then narrows them to the closest engagement
 * match. GetBestMatchingContract takes one from that list and prefers the cast's existing
 * contract. The public overloads differ in how casts arrive: given directly, through the person,
 * or loaded from the database for date ranges taken from a change model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Artistic
{
    public static class BestMatchingContractsManager
    {
        /// <summary>
        /// Updates each cast in turn from its own person's contracts; the sequence is enumerated
        /// once.
        /// </summary>
        public static void PerformBestMatchingContractUpdateOnDependentCast([NotNull] IEnumerable<ts_DataCast> castList)
        {
            foreach (var cast in castList)
                PerformBestMatchingContractUpdateOnDependentCast(cast);
        }

        /// <summary>
        ///     Aktualisiert bei allen abhängigen Dispo die beste Vertragszuordnung.
        ///     Wenn <paramref name="repair" /> <see langword="true" /> ist, werden alle Besetzungen neu zugeordnet,
        ///     sonst nur die Besetzungen ohne Vertragszuordnung.
        /// </summary>
        public static void PerformBestMatchingContractUpdateOnDependentCast([NotNull] IEnumerable<ts_DataCast> castList, IList<ts_DataContract> contract, bool repair)
        {
            // Groups the supplied contracts by PersonId, so each cast looks only at its person's
            // list; a cast whose person has no supplied contract is left unchanged.
            var contractGroupsByPers = contract.GroupBy(n => n.PersonId).ToDictionary(n => n.Key, n => n.ToList());
            // Outside repair mode, the contracts go into the data cache; casts that keep their
            // ContractId are then resolved from that cache.
            if (!repair)
                ts_evt.DataCache.AddRangeDataClass(contract);
            foreach (var cast in castList)
            {
                // In repair mode every cast is reassigned; otherwise only casts without a
                // ContractId are, and the rest keep their recorded contract.
                if (repair || !cast.ContractId.HasValue)
                {
                    List<ts_DataContract> persContracts;
                    if (!contractGroupsByPers.TryGetValue(cast.PersonId, out persContracts))
                        continue;

                    cast.Contract = GetBestMatchingContract(persContracts, cast);
                }
                else
                    cast.Contract = !cast.ContractId.HasValue ? null : ts_evt.DataCache.GetDataByPrimaryKey<ts_DataContract_C, ts_DataContract>(cast.ContractId.Value);
            }
        }

        /// <summary>
        ///     Aktualisiert bei den Besetzunegn der änderungssätze die beste Vertragszuordnung.
        /// </summary>
        public static IEnumerable<ts_DataCast> PerformBestMatchingContractUpdateOnDependentCast([NotNull] DataClassWithPeriodChangesModel periodChangesModel, int? personId, [CanBeNull] IList<int> groupIds)
        {
            // Materializes the periods so an empty list ends the sequence before any database
            // query; as an iterator, nothing is loaded or updated until the caller enumerates.
            var periodList = GetPeriodsForBestMatchingContractUpdateOfCast(periodChangesModel).ToList();
            if (periodList.Count == 0)
                yield break;
            foreach (var cast in PerformBestMatchingContractUpdateOnDependentCast(periodList, personId, groupIds))
                yield return cast;
        }

        private static IList<ts_DataCast> GetCastWithContractPermission(Zeitraum period, int? personId, [CanBeNull] IList<int> groupIds)
        {
            // A null group list stays null here and is sent as DBNull below.
            string groupIdString = groupIds?.JoinIdString(-1);

            var cmd = ts_evt.aktConnection;
            var commandName = "GetCastWithContractPermission";
            // Null personId and groupIdList reach the procedure as DBNull, and the include value
            // requests no preloading.
            var parameters = new SqlParameter[]
            {
                new ("@startDate", SqlDbType.Date) {Value = period.Start},
                new ("@endDate", SqlDbType.Date) {Value = period.End},
                new ("@personId", SqlDbType.Int) {Value = (object) personId ?? DBNull.Value},
                new ("@groupIdList", SqlDbType.VarChar) {Value = groupIdString ?? (object) DBNull.Value},
                new ("@include", SqlDbType.Int) {Value = (int)CastFilter.PreLoading.None}
            };
            // Runs the stored procedure GetCastWithContractPermission for one period and wraps the
            // result tables as a cast collection.
            var ds = cmd.PerformExecuteProcedureInTables(commandName, parameters);
            return new ts_DataCast_C(ts_evt.aktConnection, ds); //Planung/Beschaeftigung
        }

        /// <summary>
        ///     Aktualisiert bei allen abhängigen Dispo die beste Vertragszuordnung.
        /// </summary>
        private static IEnumerable<ts_DataCast> PerformBestMatchingContractUpdateOnDependentCast([NotNull] IList<Zeitraum> periodList, int? personId, [CanBeNull] IList<int> groupIds)
        {
            // Collects casts from all periods first, so Distinct, using the cast type's equality,
            // can drop casts returned for more than one period.
            var castList = new List<ts_DataCast>(128);
            foreach (var period in periodList)
                castList.AddRange(GetCastWithContractPermission(period, personId, groupIds));

            foreach (var cast in castList.Distinct())
            {
                // Each cast is updated just before it is yielded, so a caller that stops early
                // leaves later casts untouched.
                PerformBestMatchingContractUpdateOnDependentCast(cast);
                yield return cast;
            }
        }

        /// <summary>
        ///     Anhand eines Änderungsmodells werden alle Zeiten für den besten Mitarbeitervertrag bestimmt
        /// </summary>
        [NotNull]
        private static IEnumerable<Zeitraum> GetPeriodsForBestMatchingContractUpdateOfCast(DataClassWithPeriodChangesModel periodChangesModel)
        {
            // New or deleted records yield their whole current period.
            if (periodChangesModel.IsNew || periodChangesModel.IsDeleted)
                yield return periodChangesModel.PeriodCurrent;
            // Only dirty records go on to yield the ranges by which the period grew.
            if (!periodChangesModel.IsDirty)
                yield break;

            // Example: a start moved from day 10 to day 1 yields days 1 through 9, the days newly
            // covered.
            if (periodChangesModel.StartTakesPlaceEarlier)
                yield return new (periodChangesModel.StartCurrent, periodChangesModel.StartOld!.Value.AddDays(-1));
            // Likewise, an end moved from day 20 to day 25 yields days 21 through 25.
            if (periodChangesModel.EndTakesPlaceLater)
                yield return new (periodChangesModel.EndOld!.Value.AddDays(1), periodChangesModel.EndCurrent);
        }

        /// <summary>
        ///     Aktualisiert bei den Besetzunegn der änderungssätze die beste Vertragszuordnung.
        /// </summary>
        public static IEnumerable<ts_DataCast> PerformBestMatchingContractUpdateOnDependentCast([NotNull] ContractChangesModel contractChangesModel)
        {
            // Treats the contract change model as a period change model and passes its current
            // person number and its single current owner id as the person and group filters.
            return PerformBestMatchingContractUpdateOnDependentCast(contractChangesModel, contractChangesModel.PersNrCurrent, new[] {contractChangesModel.OwnerIdCurrent});
        }

        public static void PerformBestMatchingContractUpdateOnDependentCast([NotNull] ts_DataCast cast)
        {
            // Chooses among all contracts of the cast's own person and replaces any previous
            // assignment, with null when no candidate exists.
            cast.Contract = GetBestMatchingContract(cast.Person.Contracts, cast);
        }

        public static IList<ts_DataContract> GetBestMatchingContracts([NotNull] IList<ts_DataContract> allContracts, [NotNull] ts_DataRole role, DateTime date)
        {
            // Turns the date into a date period and applies the same filtering as the period
            // overload.
            return GetBestMatchingContracts(allContracts, role, DatePeriod.GetDatePeriodFromDateTime(date));
        }

        /// <summary>
        ///     Gibt den zu einer Besetzung besten zuordenbaren Vertrag zurück.
        ///     m_Regeln: 1. ContractId im Cast ist gesetzt und adäquat --> ContractId
        ///     2. ContractDate im Cast ist gesetzt und adäquat --> ContractDateId
        ///     3. Ersten adäquaten aus einer geordneten Liste der passenden Verträge
        ///     4. ersten passenden Vertrag aus allen Verträgen der Person
        ///     5. kein passender Mitarbeitervertrag vorhanden
        /// </summary>
        [CanBeNull]
        private static ts_DataContract GetBestMatchingContract([NotNull] IList<ts_DataContract> allContracts, ts_DataCast cast)
        {
            // Candidates are judged against the cast's role and the date of its activity.
            var contractList =
                GetBestMatchingContracts(allContracts, cast.Role, cast.Activity.Date);

            if (contractList.Count == 0)
                return null;
            // With a single candidate, or no recorded ContractId, the top-ranked candidate wins
            // without looking at the cast's current links.
            if (contractList.Count == 1 || !cast.ContractId.HasValue)
                return contractList[0];

            // Keeps the cast's existing contract if it is still among the candidates.
            var castContract = contractList.FirstOrDefault(n => n.ContractId == cast.ContractId.Value);
            if (castContract != null)
                return castContract;
            // Otherwise falls back to the contract that owns the cast's ContractDate role, when
            // that contract is a candidate.
            if (cast.ContractDate != null)
            {
                var contractDateParent = contractList.FirstOrDefault(n => n.ContractId == cast.ContractDate.ContractRole.ContractId);
                if (contractDateParent != null)
                    return contractDateParent;
            }
            // Neither link matched, so the top-ranked candidate is used. Example: candidates A and
            // B, and a cast pointing to C with no ContractDate, gives A.
            return contractList[0];
        }

        [NotNull]
        public static IList<ts_DataContract> GetBestMatchingContracts([NotNull] IList<ts_DataContract> allContracts, [NotNull] ts_DataRole role, DatePeriod period)
        {
            // Primary contracts rank first; among equals, the lower contract type category and
            // then the later start date come first. A canceled contract, or one not overlapping
            // the period, is dropped whatever its rank.
            var contractList =
                allContracts.Where(n => (!n.IsCanceled) && n.DatePeriod.OverlapsWith(period) && n.OwnerGroup.EqualsGroupOrMainGroup(role.OwnerGroup))
                    .OrderBy(n => n.IsPrimaryContract ? 0 : 1) //Zuerst Hauptarbeitvsvertrag suchen
                    .ThenBy(n => n.ContractType.ContractTypesCategory) //Mitarbeiter vor Honorak
                    .ThenByDescending(n => n.StartDate)
                    .ToList(); //Neuster Vertrag ist der erste

            // An empty array means no candidate; GetBestMatchingContract then returns null.
            if (contractList.Count == 0)
                return Array.Empty<ts_DataContract>();

            // Narrowing step one keeps contracts with an engagement for this exact role during the
            // period, in rank order.
            var withEngagementEqualsRole = contractList.Where(n => n.ContractEngagements.Any(nr=>nr.RoleId==role.RoleId&&nr.DatePeriod.OverlapsWith(period))).ToList();
            if (withEngagementEqualsRole.Count != 0)
                return withEngagementEqualsRole;

            // Step two runs only when step one finds nothing; it keeps engagements for the role's
            // production during the period.
            var withEngagementEqualsRoleOnlyProduction = contractList.Where(n => n.ContractEngagements.Any(nr => nr.ProductionId.HasValue && nr.ProductionId.Value == role.ProductionId && nr.DatePeriod.OverlapsWith(period))).ToList();
            if (withEngagementEqualsRoleOnlyProduction.Count != 0)
                return withEngagementEqualsRoleOnlyProduction;

            // Step three keeps contracts with no engagements at all but with a salary rule active
            // in the period.
            var withoutEngagements = contractList.Where(c=>c.ContractEngagements.Count==0 && c.ContractSalaryRules.Any(cr=>cr.DatePeriod.OverlapsWith(period))).ToList();
            if (withoutEngagements.Count != 0)
                return withoutEngagements;

            // When no step matches, all filtered contracts are returned in rank order, so the
            // result is never empty at this point.
            return contractList;
        }
        [CanBeNull]
        public static ts_DataContractEngagement GetBestMatchingContractRole([NotNull] ts_DataContract contract, ts_DataRole role, DateTime date)
        {
            // Looks first, in stored order, for an engagement valid on the date for the exact
            // role. It then falls back to one for the role's production and returns null if
            // neither exists.
            var nr = contract.ContractEngagements.FirstOrDefault(nr => nr.RoleId == role.RoleId && nr.Period.ContainsDate(date));
            if (nr != null)
                return nr;

            return contract.ContractEngagements.FirstOrDefault(nr => nr.ProductionId.HasValue && nr.ProductionId.Value == role.ProductionId && nr.Period.ContainsDate(date));
        }
    }
}
