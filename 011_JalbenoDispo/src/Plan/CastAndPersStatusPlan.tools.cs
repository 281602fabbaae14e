/*
 * Builds the converters that feed a cast footer and a personnel-status footer from one
 * CastAndPersStatusData group. Each converter gets a name prefix, a case-insensitive table of key
 * prefixes that map to factory methods, and a set of fields computed from the group's data. Each
 * factory inspects the group's GroupingKey. A null group yields an unbound converter of the
 * matching kind, and a key of another type yields an EmptyConverter. GetContractLimit repeats the
 * contract choice made in GetContraConverter, so the two must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;
using Jalbeno.Core;
using ActivityCastData = Jalbeno.Dispo.Plan.ActivityCastData;

namespace Jalbeno.Dispo.Plan
{
    public static class CastAndPersStatusPlanTools
    {
        /// <summary>
        /// The key table uses OrdinalIgnoreCase, so "keyperson." here and "keyPerson." in the cast
        /// footer resolve the same way. The one list field receives the status entries together
        /// with the group period after GetDateTimePeriod has adjusted it.
        /// </summary>
        public static IConverter<CastAndPersStatusData> GetPersStatusFooterConverter(CastAndPersStatusData castAndPersStatusData)
        {
            return new DynamicConverter<CastAndPersStatusData>(
                castAndPersStatusData,
                "persStatusFooter.",
                new Dictionary<string, Func<CastAndPersStatusData, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {"keyperson.", GetPersonConverter},
                    {"keyperiod.", GetPeriodConverter},
                    {"keyContract.", GetContraConverter}
                },
                new[]
                {
                    new PersStatusListConverterField<CastAndPersStatusData>(
                        "persStatusList",
                        data => data.PersStatus,
                        data => GetDateTimePeriod(data.Period))
                });
        }

        /// <summary>
        /// A period whose end falls exactly at 00:00 is extended by one day, so an end of 00:00 on
        /// some day becomes 00:00 on the next day. An end such as 18:30 is returned unchanged.
        /// </summary>
        private static Zeitraum GetDateTimePeriod(Zeitraum period)
        {
            if (period.End.TimeOfDay == TimeSpan.Zero)
            {
                return period.ExtendTo(period.End.AddDays(1));
            }

            return period;
        }

        public static IConverter<CastAndPersStatusData> GetCastFooterConverter(CastAndPersStatusData castAndPersStatusData)
        {
            // Each activity list is deduplicated with Distinct, because several cast entries can
            // share one activity. PerformanceoverLimitCount is the season count minus
            // GetContractLimit. For example, 12 performances against a limit of 10 give 2, while 8
            // against 10 give -2. The working and cast time sums add minutes and divide by 60, so
            // 90 and 45 minutes give 2.25. WorkingDays counts distinct activity dates. FeeSum
            // treats null Fees as 0, and FeeActivityCount counts entries with at least one
            // positive fee.
            return new DynamicConverter<CastAndPersStatusData>(
                castAndPersStatusData,
                "castFooter.",
                new Dictionary<string, Func<CastAndPersStatusData, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {"keyActivity.", GetActivityConverter},
                    {"keyPerson.", GetPersonConverter},
                    {"keyProduction.", GetProductionConverter},
                    {"keyPeriod.", GetPeriodConverter},
                    {"keyContract.", GetContraConverter}
                },
                new IConverterField[]
                {
                    new DynamicCastConverterField<CastAndPersStatusData>(
                        (data, sett) => data.ActivityCastData.Where(n => n.Cast != null).SelectMany(acd => acd.Cast),
                        data => null,
                        "cast", string.Empty),
                    new DynamicActivityConverterField<CastAndPersStatusData>(
                        "activities", 
                        c => c.ActivityCastData.Select(a => a.Activity).Distinct()),
                    new DynamicActivityConverterField<CastAndPersStatusData>(
                        "creditableActivities", 
                        c => c.ActivityCastData.Where(n => n.IsCreditable).Select(a => a.Activity).Distinct()),
                    new DynamicActivityConverterField<CastAndPersStatusData>(
                        "NotCreditableActivities", 
                        c => c.ActivityCastData.Where(n => !n.IsCreditable).Select(a => a.Activity).Distinct()),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "PerformanceFromSeasonStartCount", 
                        c => c.CountPerformanceFromSeasonStart),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "PerformanceoverLimitCount", 
                        c => c.CountPerformanceFromSeasonStart - GetContractLimit(c)),
                    new CastAndPersStatusPlan.FeeSumConverterField(),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "workingTimeHoursSum", 
                        data => data.ActivityCastData.Sum(acd => acd.WorkingTime.GetTimeSpan().TotalMinutes) / 60,
                        defaultNumberFormat: "N2"),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "castTimeHoursSum", 
                        data => data.ActivityCastData.Sum(acd => acd.CastTime.GetTimeSpan().TotalMinutes) / 60,
                        defaultNumberFormat: "N2"),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "SetupTimeAfterEndHoursSum", 
                        data => data.ActivityCastData.Sum(acd => acd.SetupTimeAfterEnd) / 60),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "WorkingDays", 
                        data => data.ActivityCastData.Select(n => n.Activity.Date).Distinct().Count()),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "SetupTimeBeforeStartHoursSum", 
                        data => data.ActivityCastData.Sum(acd => acd.SetupTimeBeforeStart) / 60),
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "FeeSum", 
                        data => data.ActivityCastData.Sum(acd => acd.Fees?.Sum(f=> f.Fee) ?? 0), defaultNumberFormat: "N2"){Obsolete = new ObsoleteAttribute("Use Fees")},
                    new DynamicNumberConverterField<CastAndPersStatusData>(
                        "FeeActivityCount", 
                        data => data.ActivityCastData.Sum(acd => acd.Fees != null && acd.Fees.Any(f => f.Fee > 0) ? 1 : 0)){Obsolete = new ObsoleteAttribute("Use Fees")}
                });
        }

        /// <summary>
        /// Returns a ContractConverter only when the key is a person who has a matching contract.
        /// Otherwise it returns an EmptyConverter, or an unbound ContractConverter when the group
        /// is null.
        /// </summary>
        private static IConverter GetContraConverter([CanBeNull] CastAndPersStatusData group)
        {
            if (group == null)
            {
                return new ContractConverter();
            }

            var person = group.GroupingKey as ts_DataPerson;
            if (person == null)
            {
                return new EmptyConverter();
            }

            // Keeps contracts that overlap the group period and whose owner group is not in the
            // Staff module. The highest ContractTypesCategory wins, and ties go to the first in
            // enumeration order. GetContractLimit must keep this same filter.
            var contract = person.Contracts.Where(n => group.Period.OverlapsWith(n.Period) && n.OwnerGroup.Modul != ts_Module.Staff).OrderByDescending(n => n.ContractType.ContractTypesCategory).FirstOrDefault();

            if (contract == null)
            {
                return new EmptyConverter();
            }

            return new ContractConverter(contract, group.Period);
        }

        /// <summary>
        /// Returns 0 for a null group, a non-person key or no matching contract. In those cases the
        /// over-limit count equals the full performance count.
        /// </summary>
        private static int GetContractLimit(CastAndPersStatusData group)
        {
            if (group == null)
            {
                return 0;
            }

            var person = group.GroupingKey as ts_DataPerson;
            if (person == null)
            {
                return 0;
            }

            // This is the same contract choice as in GetContraConverter, so the limit comes from
            // the contract that the keyContract fields show.
            var contract = person.Contracts.Where(n => group.Period.OverlapsWith(n.Period) && n.OwnerGroup.Modul != ts_Module.Staff).OrderByDescending(n => n.ContractType.ContractTypesCategory).FirstOrDefault();

            if (contract == null)
            {
                return 0;
            }

            // Adds NumberUnpaid over Paid salary rules whose effective period overlaps the group
            // period. Rules with 5 and 3 give a limit of 8, and no matching rule gives 0.
            return contract.ContractSalaryRules.Where(n => n.CostType == MaturityCostType.Paid && n.EffectivPeriod.OverlapsWith(group.Period)).Sum(n => n.NumberUnpaid);
        }

        /// <summary>
        /// Binds the contact converter to the person key. An unbound ContactConverter is returned
        /// for a null group.
        /// </summary>
        private static IConverter GetPersonConverter(CastAndPersStatusData group)
        {
            if (group == null)
            {
                return new ContactConverter();
            }

            var person = group.GroupingKey as ts_DataPerson;
            if (person == null)
            {
                return new EmptyConverter();
            }

            return new ContactConverter(person);
        }

        /// <summary>
        /// Binds the activity converter to the activity key. The unbound converter covers a null
        /// group, and EmptyConverter covers any other key type.
        /// </summary>
        private static IConverter GetActivityConverter(CastAndPersStatusData group)
        {
            if (group == null)
            {
                return new ActivityConverter();
            }

            var activity = group.GroupingKey as ts_DataActivity;
            if (activity == null)
            {
                return new EmptyConverter();
            }

            return new ActivityConverter(activity);
        }
        
        /// <summary>
        /// Binds the production converter to the production key.
        /// </summary>
        private static IConverter GetProductionConverter(CastAndPersStatusData group)
        {
            if (group == null)
            {
                return new ProductionConverter();
            }

            var production = group.GroupingKey as ts_DataProduction;
            if (production == null)
            {
                return new EmptyConverter();
            }

            // Unlike the person and activity converters, this one also receives the group period.
            return new ProductionConverter(production, group.Period);
        }

        /// <summary>
        /// Period keys must be DateTime values. Any other key type produces an EmptyConverter.
        /// </summary>
        private static IConverter GetPeriodConverter(CastAndPersStatusData group)
        {
            if (group == null)
            {
                // With no group there is no date, so a default Zeitraum is used.
                return new PeriodConverter(default);
            }

            if (group.GroupingKey is not DateTime date)
            {
                return new EmptyConverter();
            }

            // The key date is wrapped in a Zeitraum built from that single date.
            return new PeriodConverter(new Zeitraum(date));
        }
    }
}
