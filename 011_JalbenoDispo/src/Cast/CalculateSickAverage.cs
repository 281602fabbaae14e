/*
 * Computes a per-contract figure from cast records over a period: the contract's own casts, plus a
 * share of its work area's casts split across the colleagues counted there. Calculate loads the
 * other contracts in the same work areas, the personnel statuses and the casts for the whole set.
 * It then passes them to CalculateAverage, which fills the result dictionary in place in two
 * passes. GetGroupFunction picks each cast's bucket key for the count type, and GetCountFunction
 * turns each bucket of casts into a number.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast;

public class CalculateSickAverage
{
    /// <summary>
    /// Returns one entry per given contract. The list must hold no duplicate contracts, because
    /// ToDictionary throws on duplicate keys.
    /// </summary>
    public static Dictionary<ts_DataContract, double> Calculate(CastCountType castCountType, DatePeriod period, IList<ts_DataContract> contracts)
    {
        var resDictionary = contracts.ToDictionary(n => n, _ => 0d);
        // With no contracts there are no work areas to load, so the all-zero result is returned
        // before any database access.
        if (contracts.Count == 0) return resDictionary;

        var tsDba = ts_evt.aktConnection;

        // Loads every contract in the given contracts' work areas during the period, apart from
        // the given ones, so the department headcount can include colleagues.
        var contractFilter = new ContractFilter
        {
            Period = period.ToDate_DateTimePeriod(),
            Workareas = contracts.Select(n => n.GetContractDepartment(period)?.WorkArea).Where(n => n != null).Distinct(),
            ContractTypeTypes = new [] { ts_DataContractType.ts_ContractTypesCategory.all },
            ExcludeContractIds = contracts.JoinIdString(n => n.ContractId),
            PreLoadingData = ContractFilter.PreLoading.Activity,
        };
        var contractsFiltered = new ts_DataContract_C(tsDba, contractFilter);

        // Casts and statuses are loaded for colleagues and given contracts alike, so both sets are
        // merged.
        var allContracts = contractsFiltered.Union(contracts).ToList();

        var persStatusFilter = new PersStatusFilter
        {
            Period = period.ToDate_DateTimePeriod(),
            Contracts = allContracts
        };
        var persStatus = new ts_DataPersStatus_C(ts_evt.aktConnection, persStatusFilter);

        ts_evt.DataCache.AddRangeDataClass<ts_DataContract>(contractsFiltered);

        var castPersStatusFilter = new CastFilter
        {
            Period = period.ToDate_DateTimePeriod(),
            Contracts = allContracts,
            PreloadActivities = true
        };
        var castList = new ts_DataCast_C(ts_evt.aktConnection, castPersStatusFilter);

        CalculateAverage(castCountType, period, persStatus, castList, allContracts, resDictionary);

        return resDictionary;
    }

    private static void CalculateAverage(CastCountType castCountType, DatePeriod period, IList<ts_DataPersStatus> status, IList<ts_DataCast> castList, IEnumerable<ts_DataContract> allContracts, Dictionary<ts_DataContract, double> resDictionary)
    {
        // Every bucket key across all casts. For ActivityCount types each cast yields a new
        // object, so each cast becomes its own bucket.
        var allCountGroups = castList.Select(n => GetGroupFunction(castCountType, n)).Distinct().ToList();

        // Headcount source: only contracts of the "all" category, keyed by work area. Contracts
        // without a work area are dropped.
        var contractedDepartments = allContracts.Where(n => n.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.all)
            .GroupBy(n => n.GetContractDepartment(period)?.WorkArea)
            .Where(n => n.Key != null)
            .ToDictionary(n => n.Key!, n => n.ToList());

        var statusPerPerioden = status.GroupBy(n => n.Contract.GetContractDepartment(period)?.WorkArea)
                                     .Where(n => n.Key != null)
                                     .ToDictionary(n => n.Key!, n => n.ToList())!;

        var groupedByDepartment = new Dictionary<ts_DataWorkArea, Dictionary<object, double>>();
        foreach (var departmentList in castList.GroupBy(
                     n => n.Contract?.GetContractDepartment(period)?.WorkArea)
                     .Where(n => n.Key != null)!)
        {
            // Seeds every bucket with 0 so that the lookup departmentGroups[countGroup] in the
            // second pass cannot miss a key.
            var groupedCasts = allCountGroups.ToDictionary(n => n, _ => 0d);

            // First pass: totals each employee's buckets and adds them to the department totals.
            // Only contracts in resDictionary receive their own total.
            foreach (var employeeGroupedCasts in departmentList.GroupBy(n => n.Contract))
            {
                double totalCount = 0;
                foreach (var kvp in employeeGroupedCasts.GroupBy(n => GetGroupFunction(castCountType, n))
                                                         .Select(n => Tuple.Create((object)n.Key, GetCountFunction(castCountType, n))))
                {
                    groupedCasts[kvp.Item1] = groupedCasts.GetValueOrDefault(kvp.Item1) + kvp.Item2;
                    totalCount += kvp.Item2;
                }
                if (resDictionary.ContainsKey(employeeGroupedCasts.Key))
                    resDictionary[employeeGroupedCasts.Key] += totalCount;
            }
            groupedByDepartment[departmentList.Key!] = groupedCasts;
        }

        // Second pass: each status of a requested contract takes a share of every department
        // bucket whose period overlaps the status period.
        foreach (var persStatus in status.Where(n => resDictionary.ContainsKey(n.Contract)))
        {
            // Wenn Abgang innerhalb der Period - wird nur der Zeitraum bis zum Abgang berücksichtigt
            var periodToSum = period.GetOverlappingPeriod(persStatus.Period);
            var persStatusContractDepartment = persStatus.Contract.GetContractDepartment(period)?.WorkArea;
            if (persStatusContractDepartment == null || periodToSum == null) continue;
            foreach (var countGroup in allCountGroups)
            {
                Zeitraum aPeriod;
                // Only activity buckets and time-window buckets have a period. Buckets of any
                // other kind are skipped.
                if (countGroup is ts_DataActivity activity)
                    aPeriod = activity.Period;
                else if (countGroup is Zeitraum groupPeriod)
                    aPeriod = groupPeriod;
                else
                    continue;
                if (!periodToSum.Value.OverlapsWith(aPeriod, PeriodComparisonType.OverlapsOrContainsIncludingBoundaries))
                    continue;

                // Anzahl der Kollegen pro Tag
                if (contractedDepartments.TryGetValue(persStatusContractDepartment, out var department))
                {
                    // Number of contracts in the department whose period contains the bucket's
                    // period, with the right border included.
                    var contractedDepartmentCount = department.Count(n => n.Period.ContainsPeriod(aPeriod, PeriodComparisonType.RightBorderIncluded));
                    var countToSplit = groupedByDepartment.TryGetValue(persStatusContractDepartment, out var departmentGroups) ? departmentGroups[countGroup] : 0d;
                    var statusList = statusPerPerioden[persStatusContractDepartment];
                    // Other statuses in the department that overlap the bucket, plus one for the
                    // current status.
                    var countOfContractEnd = statusList.Count(n => n.Period.ContainsPeriod(aPeriod, PeriodComparisonType.OverlapsOrContainsIncludingBoundaries) && n != persStatus) + 1;
                    // Equal counts would make the divisor zero, so the bucket is skipped.
                    if (contractedDepartmentCount == countOfContractEnd)
                        continue;
                    // Example: a headcount of 5 and 2 overlapping statuses give a divisor of 3, so
                    // a bucket total of 6 adds 2 to this contract.
                    var spilttedCount = countToSplit / (contractedDepartmentCount - countOfContractEnd);

                    resDictionary[persStatus.Contract] += spilttedCount;
                }
            }
        }
    }

    /// <summary>
    /// Returns the key that casts are grouped by, so grouping depends on the returned type's
    /// equality.
    /// </summary>
    public static object GetGroupFunction(CastCountType castCountType, ts_DataCast cast) =>
        castCountType switch
        {
            CastCountType.Abandonment or
            CastCountType.CreditTimeActivityCount or
            CastCountType.CreditActivityTimePerHour => cast.Activity!,

            CastCountType.AbandonmentBefore or CastCountType.AbandonmentTime => 
                cast.Activity!.StartTime.Hour > 14 ? 
                    new Zeitraum(cast.Activity.Date.AddHours(14), cast.Activity.Date.AddDays(1)) : 
                    new Zeitraum(cast.Activity.Date, cast.Activity.Date.AddHours(14)),

            CastCountType.Handling or CastCountType.HandlingCallCount or CastCountType.NormalizedHandlingCallCount => 
                cast.Activity!.Date2.ToDateTimePeriod(),

            CastCountType.ActivityCount or CastCountType.SuccessfulActivityCount => new object(),
            _ => throw new ArgumentOutOfRangeException(nameof(castCountType), castCountType, null)
        };

    /// <summary>
    /// Turns one bucket of casts into a number. Abandonment counts the casts. The credit and
    /// abandonment-time types take the largest CreditableValue, with a null value counting as 1, so
    /// values 2, null and 3 give 3. The Handling types give 1 per bucket whatever its size. The
    /// ActivityCount types give 0.
    /// </summary>
    public static double GetCountFunction(CastCountType castCountType, IEnumerable<ts_DataCast> cast) =>
        castCountType switch
        {
            CastCountType.Abandonment => cast.Count(),

            CastCountType.AbandonmentBefore or
            CastCountType.AbandonmentTime or
            CastCountType.CreditTimeActivityCount or
            CastCountType.CreditActivityTimePerHour => cast.Max(n => n.CreditableValue ?? 1),

            CastCountType.Handling or
            CastCountType.NormalizedHandlingCallCount or
            CastCountType.HandlingCallCount => 1,

            CastCountType.ActivityCount or CastCountType.SuccessfulActivityCount => 0,
            _ => throw new ArgumentOutOfRangeException(nameof(castCountType), castCountType, null)
        };
}
