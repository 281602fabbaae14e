/*
 * Turns one duty day's shifts into a count of services, units of MinutesAsService working minutes,
 * under the contract's WorkingTimeServicesSettings. GetWorkingTimeServices first filters the day
 * by stage and holiday rules, then counts shifts on the working account, merging shifts that
 * follow too closely and collecting leftover minutes. The count is then scaled by a holiday
 * factor, topped up from carried-forward minutes, and returned as services, remaining minutes or a
 * fee. m_forwardBonussums carries minutes from one call to the next, so results depend on calling
 * the days in order.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using System.Collections.Generic;
using System.Linq;
using System;
using Jalbeno.Perso.FormulaInformation;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// 2600
    /// </summary>
    internal class RapportFormelWorkingTimeServices : RapportFormeln
    {
        /// <summary>
        /// Minutes carried between calls, seeded by the constructor; while a forward account is set
        /// it keeps only the part below MinutesAsService.
        /// </summary>
        private double m_forwardBonussums = 0.0; 
        
        [CanBeNull]
        private readonly WorkingTimeServicesSettings m_settings;

        #region Formel #2600
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="zeitkonto"></param>
        /// <param name="period"></param>
        /// <param name="exactAccountingPeriod"></param>
        /// <param name="contract"></param>
        /// <param name="daten"></param>
        /// <param name="forwardBonussums"></param>
        public RapportFormelWorkingTimeServices(ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, ts_DataContract contract, IDataDienstplanEintrag[] daten, double forwardBonussums) : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_AbrZeitraum = exactAccountingPeriod;
            m_forwardBonussums = forwardBonussums;
            m_settings = m_zeitkonto.GetTimeAccountTarifSettings<WorkingTimeServicesSettings>(m_contract);
        }

        /// <summary>
        /// resolve the service.
        /// </summary>
        /// <param name="dpe"></param>
        /// <returns></returns>
        [CanBeNull]
        public RapportEntry GetWorkingTimeServices(IDataDienstplanEintrag dpe)
        {
            if (dpe == null || m_settings == null)
            {
                return null;
            }

            var services = 0.0;
            var restminutes = 0;

            // Sorting by start lets the gap check compare each shift with the previous counted
            // one; shifts without a period have a null key and sort first.
            var shifts = dpe.GetWorkShifts().Where(n => n.TimeAccount != null).OrderBy(w => w.Period?.Start).ToArray();

            if (!IsStagesServicePossible(dpe))
            {
                return null;
            }

            if (!IsHolidayServicePossible(dpe))
            {
                return null;
            }

            IShift lastRelevantShift = null;
            for (int i = 0; i < shifts.Length; ++i)
            {
                if (shifts[i].TimeAccount == null)
                {
                    continue;
                }

                // Only working-time shifts on the configured working account are measured in
                // minutes; shifts on other accounts listed in CountAccountAsServiceIds add one
                // service each when they have minutes.
                if (shifts[i].TimeAccount.TimeAccountId == m_settings.WorkingTimeAccountId && shifts[i].IsWorkingTime)
                {
                    // A shift starting less than MinutesBetweenSeparateShifts after the last
                    // counted shift ends adds its minutes to the rest instead of a service, and
                    // lastRelevantShift stays unchanged: previous end 12:00, gap 60, start 12:30
                    // gives 13:00 > 12:30, merged.
                    if (ShiftGapToShort(lastRelevantShift, shifts, i, ref restminutes))
                    {
                        continue;
                    }

                    // Per-day mode: each shift is one service and minutes above MinutesAsService
                    // go to the rest, e.g. 540 minutes with 480 gives one service and 60 rest.
                    if (m_settings.CountOverlapingMinutesPerDayAsService)
                    {
                        if (shifts[i].WorkingMinutes - m_settings.MinutesAsService > 0)
                        {
                            restminutes += shifts[i].WorkingMinutes - m_settings.MinutesAsService;
                        }

                        ++services;
                    }
                    else
                    {
                        // Integer division: 1000 minutes with 480 gives 2 services and 40 rest. A
                        // shorter shift counts as one whole service unless NoBaseServices is set,
                        // in which case all its minutes go to the rest.
                        var currentServices = shifts[i].WorkingMinutes / m_settings.MinutesAsService;
                        if (currentServices == 0 && !m_settings.NoBaseServices)
                        {
                            ++services;
                        }
                        else
                        {
                            services += currentServices;
                            restminutes += shifts[i].WorkingMinutes % m_settings.MinutesAsService;

                            // Any rest, including minutes from earlier shifts, is rounded up to
                            // one more service and cleared.
                            if (m_settings.CountOverlappingMinutesPerShiftAsService && restminutes > 0)
                            {
                                ++services;
                                restminutes = 0;
                            }
                        }
                    }

                    lastRelevantShift = shifts[i];
                }
                else
                {
                    if (shifts[i].WorkingMinutes > 0 &&
                        m_settings.CountAccountAsServiceIds.Contains(shifts[i].TimeAccount.TimeAccountId))
                    {
                        ++services;
                    }
                }

               
            }

            // With NoBaseServices set, a day with zero services still goes on, so its rest minutes
            // can be reported or carried.
            if (services == 0.0 && !m_settings.NoBaseServices)
            {
                return null;
            }

            // With fewer than two services the part of the rest below MinutesAsService becomes one
            // more service: rest 60 with 480 adds one and leaves 0; rest 500 adds one and leaves
            // 480.
            if (m_settings.CountOverlapingMinutesPerDayAsService && services < 2)
            {
                var extraServices = restminutes % m_settings.MinutesAsService;
                services += (extraServices > 0 ? 1 : 0);
                restminutes -= extraServices;
            }


            // Factor 1.5 turns 1 service into 1.5 and 45 rest minutes into 68, rounding half away
            // from zero.
            services = ApplyHolidayFactor(dpe, services, ref restminutes);

            // Rest minutes join the carry and whole multiples become services: carry 400 plus rest
            // 100 with 480 adds one service and keeps 20. restminutes itself is left as it was.
            if (m_settings.WorkingForwardTimeAccountId != 0)
            {
                m_forwardBonussums += restminutes;
                services += (int)(m_forwardBonussums / m_settings.MinutesAsService);
                m_forwardBonussums %= m_settings.MinutesAsService;
            }

            if (m_settings.DailyRemainingMinutes)
            {
                return new RapportEntry(restminutes, dpe.Date, m_zeitkonto.IsMinute);
            }

            // The day's result then survives only in the carry.
            if (m_settings.ForwardMinutes)
            {
                return null;
            }

            RapportEntry entry = null;
            // Services become money through the day's service rate and are booked on the first
            // cost unit of working time; without such a unit the multiplied value still goes into
            // the plain entry below.
            if (m_settings.CalculateFee && services != 0)
            {
                services *= SalaryOfDayFormulaInformation.GetServiceRateOfContract(dpe);

                ts_DataCostUnit costUnit = dpe.CostUnitWorkingTime.FirstOrDefault(n => n.CostUnit != null)?.CostUnit;
                List<CostUnitValue> costUnitValues = new List<CostUnitValue>
                {
                    new CostUnitValue(costUnit, services, new Zeitraum(dpe.Date, dpe.Date), null)
                };

                if (costUnit != null)
                {
                    entry = new RapportEntry(costUnitValues, m_zeitkonto.IsMinute);
                }
            }

            if (entry == null)
            {
                entry = new RapportEntry(services, dpe.Date, m_zeitkonto.IsMinute);
            }

            if (m_settings.WorkingForwardTimeAccountId != 0)
            {
                // The caption pairs the service value with the carried balance in hours, formatted
                // with two decimals.
                entry.SpezialCaption = services.ToString().AddWithBrackets(ts_Convert.Minutes2Hour((int)m_forwardBonussums).ToString("N2"));
            }

            return entry;
        }

        /// <summary>
        /// An empty or missing stage list allows every day; otherwise the day must be a DutyDay
        /// whose cast has an activity stage in the list.
        /// </summary>
        private bool IsStagesServicePossible(IDataDienstplanEintrag dpe)
        {
            var stageList = m_settings?.StageList;
            if (stageList != null && stageList.Count > 0)
            {
                var stages = (dpe as DutyDay)?.Cast.Select(n => n.Activity.Stage);

                if (stages == null)
                    return false;

                if (!stageList.Intersect(stages).Any())
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsHolidayServicePossible(IDataDienstplanEintrag dpe)
        {
            // Holiday rules compare the day's holiday category with HolidaySettings; an unknown
            // HolidayBehaviour throws.
            switch (m_settings.HolidayBehaviour)
            {
                case HolidayBehaviour.Ignore:
                    return true;
                case HolidayBehaviour.OnlyIncludedHolidaysAreAllowed:
                    return dpe?.Feiertag != null && m_settings.HolidaySettings.Select(n => n.HolidayCategory).Contains(dpe.Feiertag.HolidayCategory);
                case HolidayBehaviour.OnlyIncludedHolidaysAreNotAllowed:
                    return dpe?.Feiertag == null || !m_settings.HolidaySettings.Select(n => n.HolidayCategory).Contains(dpe.Feiertag.HolidayCategory);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        private bool ShiftGapToShort(IShift relevantShift, IShift[] shifts, int i, ref int minutes)
        {
            if (relevantShift != null && relevantShift.Period.HasValue && shifts[i].Period.HasValue && relevantShift.Period.Value.End.AddMinutes(m_settings.MinutesBetweenSeparateShifts) > shifts[i].Period.Value.Start)
            {
                minutes += shifts[i].WorkingMinutes;
                return true;
            }
            return false;
        }

        private double ApplyHolidayFactor(IDataDienstplanEintrag dpe, double services,ref int minutes)
        {
            if (m_settings.HolidaySettings.Count > 0 && dpe.Feiertag != null)
            {
                // Only the first setting for the category is used.
                var holidaySettings = m_settings.HolidaySettings.FirstOrDefault(n => n.HolidayCategory == dpe.Feiertag.HolidayCategory);
                if (holidaySettings != null)
                {
                    services = Math.Round(services * holidaySettings.Factor, 2, MidpointRounding.AwayFromZero);
                    minutes = (int)Math.Round((minutes * holidaySettings.Factor), 0, MidpointRounding.AwayFromZero);
                }
            }

            return services;
        }
        #endregion Formel #2600
    }
}
