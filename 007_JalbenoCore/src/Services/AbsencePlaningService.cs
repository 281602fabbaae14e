/*
 * Builds one absence planning model per person and runs each model's absence calculation, starting
 * either from a list of contracts or directly from persons. Both public methods first load all
 * data for the whole group in a few bulk queries: casts over a slightly widened period, statuses
 * whose types appear in the planning parameters, unavailable statuses and, when requested,
 * possible cast dates from the master variant. The results are grouped into per-person lookups,
 * and each model receives only its person's slice. A single CastFormulaTools instance is passed to
 * every model created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Services
{
    public class AbsencePlaningService : IAbsencePlaningService
    {
        /// <summary>
        /// Created once in the constructor and handed to every model, so all models of one service
        /// instance share it.
        /// </summary>
        private CastFormulaTools m_castFormulaTools;

        public AbsencePlaningService()
        {
            m_castFormulaTools = new CastFormulaTools(new ActivityDepartmentInformationService(new ProductionDepartmentInformationService()));
        }

        /// <summary>
        /// Returns one model per distinct person among the contracts, not one per contract. The
        /// ordering in the loop below decides which contract each person's model uses.
        /// </summary>
        public IList<IAbsencePlaningModel> CalculateAbsenceModelsByContract(List<ts_DataContract> contracts, Zeitraum period, Date fixDate, AbsenceCalculationSettings parameter, ts_DataDepartment department)
        {
            List<IAbsencePlaningModel> models = new List<IAbsencePlaningModel>();

            // Cast data is read from two days before the period start onward, as produced by
            // ExtendTo, so models also see casts just before the period.
            Zeitraum castPeriod = period.ExtendTo(period.Start.AddDays(-2));

            var persons = contracts.Select(n => n.Person).Distinct().ToList();
            var dispositions = new CastFilter() { Persons = persons, Period = castPeriod };
            // Grouping before ToDictionary guarantees unique keys. Here casts are keyed by
            // PersonId, while the person-based method keys them by the person object.
            var prevCastByPersons = new ts_DataCast_C(ts_evt.aktConnection, dispositions).GroupBy(n => n.PersonId).ToDictionary(n => n.Key, n => n.ToList());

            // Status types are taken from both StatusTyp and OptionalStatusTyp of the planning
            // parameters, with nulls dropped and duplicates removed. The period is widened to
            // whole weeks, from the first day of the start week to the last day of the end week.
            var persStatusFilter = new PersStatusFilter()
            {
                PersAbsenceReasons = parameter.PlaningParameters.Where(n => n.StatusTyp != null).Select(n => n.StatusTyp).Union(
                parameter.PlaningParameters.Where(n => n.OptionalStatusTyp != null).Select(n => n.OptionalStatusTyp)).Distinct(),
                Period = new Zeitraum(period.Start.GetFirstDayInWeek(), period.End.GetLastDayInWeek()),
                Persons = persons
            };

            var prevPersStatusByPersons = new ts_DataPersStatus_C(ts_evt.aktConnection, persStatusFilter).GroupBy(n => n.Person)
                .ToDictionary(n => n.Key, n => n.ToList());

            // Unavailable statuses over the same whole-week range, fetched separately from the
            // reason-filtered statuses above.
            var blockingPersStatusByPersons = GetBlockingPersStatus(period, contracts.Select(n => n.Person).Distinct().ToList());
            var postCast = new List<PossibleCastDate>();
            // Possible cast dates are queried only if at least one planning parameter sets
            // UseBasicCast; otherwise every model gets an empty list.
            if (parameter.PlaningParameters.Any(n => n.UseBasicCast))
            {
                postCast = GetPossibleCastDates(persons.ToArray(), castPeriod).ToList();
            }
            var processedContracts = new HashSet<int>();

            // Contracts are visited by descending contract type category, and only the first
            // contract seen per PersonId is used. For example, a person with contracts of category
            // 1 and 3 is modelled with the category 3 contract.
            foreach (ts_DataContract contract in contracts.OrderByDescending(n => n.ContractType.ContractTypesCategory))
            {
                if (!processedContracts.Contains(contract.PersonId))
                {
                    processedContracts.Add(contract.PersonId);

                    // Persons missing from a lookup fall back to empty lists, so the model never
                    // receives null for these inputs.
                    if (!prevPersStatusByPersons.TryGetValue(contract.Person, out var statusPrevPerso))
                    {
                        statusPrevPerso = new List<ts_DataPersStatus>();
                    }

                    if (!prevCastByPersons.TryGetValue(contract.PersonId, out var castPrevPerso))
                    {
                        castPrevPerso = new List<ts_DataCast>();
                    }

                    if (!blockingPersStatusByPersons.TryGetValue(contract.Person, out var blockingStatusPerso))
                    {
                        blockingStatusPerso = new List<ts_DataPersStatus>();
                    }

                    AbsencePlaningModel model = new AbsencePlaningModel(
                        statusPrevPerso,
                        castPrevPerso,
                        postCast.Where(n => n.Person == contract.Person).ToList(),
                        contract,
                        period,
                        m_castFormulaTools,
                        department,
                        blockingStatusPerso
                    );
                    // The calculation runs right away, so the returned models already hold their
                    // new absences.
                    model.CalculateNewAbsences(parameter, fixDate);
                    models.Add(model);
                }
            }

            return models;
        }

        /// <summary>
        /// Groups statuses with AvailableStatus.Unavailable by person for the whole weeks covering
        /// the period. Persons without such statuses get no key.
        /// </summary>
        private static Dictionary<ts_DataPerson, List<ts_DataPersStatus>> GetBlockingPersStatus(Zeitraum period, IEnumerable<ts_DataPerson> persons)
        {
            var persStatusfilter = new PersStatusFilter()
            {
                AvailableStatus = AvailableStatus.Unavailable,
                Period = new Zeitraum(period.Start.GetFirstDayInWeek(), period.End.GetLastDayInWeek()),
                Persons = persons
            };

            return new ts_DataPersStatus_C(ts_evt.aktConnection, persStatusfilter).GroupBy(n => n.Person)
                .ToDictionary(n => n.Key, n => n.ToList());
        }

        public IList<IAbsencePlaningModel> CalculateAbsenceModelsByPerson(IEnumerable<ts_DataPerson> persons, Zeitraum period, DateTime fixDate, AbsenceCalculationSettings settings)
        {
            List<IAbsencePlaningModel> models = new List<IAbsencePlaningModel>();
            // Materialises the sequence once, reusing it directly when it already is an array,
            // because it is read by several queries and by the loop.
            var persArr = persons as ts_DataPerson[] ?? persons.ToArray();

            Zeitraum castPeriod = period.ExtendTo(period.Start.AddDays(-2));

            var dispositions = new CastFilter() { Persons = persArr, Period = castPeriod };
            var prevCastByPersons = new ts_DataCast_C(ts_evt.aktConnection, dispositions).GroupBy(n => n.Person).ToDictionary(n => n.Key, n => n.ToList());

            var persStatusFilter = new PersStatusFilter()
            {
                PersAbsenceReasons = settings.PlaningParameters.Where(n => n.StatusTyp != null).Select(n => n.StatusTyp).Union(
                settings.PlaningParameters.Where(n => n.OptionalStatusTyp != null).Select(n => n.OptionalStatusTyp)).Distinct(),
                Period = new Zeitraum(period.Start.GetFirstDayInWeek(), period.End.GetLastDayInWeek()),
                Persons = persArr
            };

            var prevPersStatusByPersons = new ts_DataPersStatus_C(ts_evt.aktConnection, persStatusFilter).GroupBy(n => n.Person)
                .ToDictionary(n => n.Key, n => n.ToList());

            var postCast = new List<PossibleCastDate>();
            if (settings.PlaningParameters.Any(n => n.UseBasicCast))
            {
                postCast = GetPossibleCastDates(persArr, castPeriod).ToList();
            }

            var blockingPersStatusByPersons = GetBlockingPersStatus(period, persArr);

            // Unlike the contract method, there is no deduplication here, so a person listed twice
            // yields two models.
            foreach (ts_DataPerson personal in persArr)
            {
                if (!prevPersStatusByPersons.TryGetValue(personal, out var statusPrevPerso))
                {
                    statusPrevPerso = new List<ts_DataPersStatus>();
                }

                if (!prevCastByPersons.TryGetValue(personal, out var castPrevPerso))
                {
                    castPrevPerso = new List<ts_DataCast>();
                }

                if (!blockingPersStatusByPersons.TryGetValue(personal, out var blockingStatusPerso))
                {
                    blockingStatusPerso = new List<ts_DataPersStatus>();
                }

                // This constructor takes the person instead of a contract, and no department.
                AbsencePlaningModel model = new AbsencePlaningModel(
                                statusPrevPerso,
                                castPrevPerso,
                                postCast.Where(n => n.Person == personal).ToList(),
                                personal,
                                period,
                                m_castFormulaTools,
                                blockingStatusPerso
                            );
                // The DateTime fix date is converted to Date for the model.
                model.CalculateNewAbsences(settings, Date.FromDateTime(fixDate));
                models.Add(model);
            }

            return models;
        }

        private IList<PossibleCastDate> GetPossibleCastDates(ts_DataPerson[] personals, Zeitraum castperiod)
        {
            // Possible cast dates are computed against the master variant only, with activityTypes
            // passed as null and DispoTools.FirstStudyCastRank as the last argument.
            return PossibleCastDates.GetPossibleCastDate(personals, castperiod, activityTypes: null, variants: new[] { ts_DataVariant_C.GetMasterVariant() }, DispoTools.FirstStudyCastRank).ToList();
        }
    }
}
