/*
 * Computes per-day bonus and counter values for a time-account report from duty roster entries:
 * night, Saturday, Sunday and holiday minutes, inconvenient-hours totals, shortened rest and sleep
 * time, untimely breaks, shift-count bonuses, and free-day and leave counters. The constructor
 * stores the report context once. Most helpers are static functions of one entry plus a settings
 * object, while instance helpers also read the contract, time account, tariff parameter and
 * accounting period inherited from the base class. Index-based helpers, such as the week check
 * behind the Saturday and Sunday bonuses, treat neighbouring array slots as neighbouring days.
 * Counters passed by ref accumulate across calls, so a day's result depends on the calls made
 * before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Artistic;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Tools.FeierTage;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.Rapport.Formulas;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// Holds report context that is set once in the constructor and offers day-level calculations;
    /// static helpers depend only on their arguments and the global cache, while instance helpers
    /// also use the inherited contract, time account and tariff parameter.
    /// </summary>
    public class RapportFormelZulagenTaeglich : RapportFormeln
    {
        #region Fields

        /// <summary>
        /// When true, UpdateMonthSum adds 1.0 for each day with a positive value instead of the
        /// value itself, so the monthly sum becomes a count of days.
        /// </summary>
        private readonly bool m_numberOfDays;
        /// <summary>
        /// Initialised from the forwardBonusSums constructor argument; unlike the other fields it
        /// is not readonly.
        /// </summary>
        private double m_forwardBonussums;
        private readonly object m_reportColumnSettings;
        private readonly Zeitraum m_visiblePeriod;
        /// <summary>
        /// Debit (planned) roster entries, kept alongside the actual entries that are handed to the
        /// base constructor.
        /// </summary>
        private readonly IDataDienstplanEintrag[] m_datenSoll;
        private readonly IShiftService m_shiftService;
        private readonly IFormulaInformationRepository m_formulaInformationRepository;
        private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;
        /// <summary>
        /// Created per instance in the constructor and used only by GetDailyMinusHours when it
        /// matches holiday predicates.
        /// </summary>
        private readonly HolidayRepository m_holidayRepository;
        /// <summary>
        /// May be null, as the constructor parameter is annotated CanBeNull.
        /// </summary>
        private readonly List<IFeeItem> m_artisticFeeItems;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the account, periods, contract and actual entries to the base class and stores
        /// the remaining arguments unchanged; no argument is validated here.
        /// </summary>
        public RapportFormelZulagenTaeglich(ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod,
            Zeitraum visiblePeriod, ts_DataContract contract, IDataDienstplanEintrag[] daten, IDataDienstplanEintrag[] datenSoll, bool numberOfDays, double forwardBonusSums, object reportColumnSettings,
            IFormulaInformationRepository fis, IShiftService shiftService, IActivityDepartmentInformationService adi, [CanBeNull] List<IFeeItem> artisticFeeItems)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_numberOfDays = numberOfDays;
            m_visiblePeriod = visiblePeriod;
            m_forwardBonussums = forwardBonusSums;
            m_reportColumnSettings = reportColumnSettings;
            m_datenSoll = datenSoll;

            m_shiftService = shiftService;
            m_formulaInformationRepository = fis;
            m_activityDepartmentInformationService = adi;
            m_holidayRepository = new HolidayRepository();
            m_artisticFeeItems = artisticFeeItems;
        }

        #endregion

        #region Methods

        #region private

        /// <summary>
        /// Night minutes from the tariff's BegNachtAz and EndeNachtAz hour values, which
        /// Single2DateTime turns into times on a given date. Two windows are checked so that work
        /// running into the next day is caught. For example, with night 22 to 6 and a shift from
        /// 20:00 to 02:00, the first window (previous day 22:00 to today 06:00) gives 0 and the
        /// second (today 22:00 to tomorrow 06:00) gives 240, so the result is 240.
        /// </summary>
        private static int GetNightMinutes(IDataDienstplanEintrag e, ts_DataPersoParameter parameter)
        {
            // Equal begin and end hours mean that no night window is configured.
            if (parameter.BegNachtAz == parameter.EndeNachtAz)
                return 0;

            Zeitraum abendNacht, morgenNacht;
            // A window inside one calendar day, such as 0 to 6, is checked on the entry's day and
            // on the following day, which catches shifts that run past midnight.
            if (parameter.BegNachtAz < parameter.EndeNachtAz)
            {
                abendNacht = new Zeitraum(
                    ts_Convert.Single2DateTime(parameter.BegNachtAz, e.Date),
                    ts_Convert.Single2DateTime(parameter.EndeNachtAz, e.Date));
                morgenNacht = new Zeitraum(
                    ts_Convert.Single2DateTime(parameter.BegNachtAz, e.Date.AddDays(1)),
                    ts_Convert.Single2DateTime(parameter.EndeNachtAz, e.Date.AddDays(1)));
            }
            else
            {
                // A window crossing midnight, such as 22 to 6, is split into previous evening to
                // this morning and this evening to next morning.
                abendNacht = new Zeitraum(
                    ts_Convert.Single2DateTime(parameter.BegNachtAz, e.Date.AddDays(-1)),
                    ts_Convert.Single2DateTime(parameter.EndeNachtAz, e.Date));
                morgenNacht = new Zeitraum(
                    ts_Convert.Single2DateTime(parameter.BegNachtAz, e.Date),
                    ts_Convert.Single2DateTime(parameter.EndeNachtAz, e.Date.AddDays(1)));
            }

            var night = DutyRosterTools.GetOverlapsMinutes(e, abendNacht) +
                        DutyRosterTools.GetOverlapsMinutes(e, morgenNacht);
            // The two overlaps cannot together exceed the entry's working minutes.
            if (night > e.WorkingMinutes)
                night = e.WorkingMinutes;

            return night;
        }

        /// <summary>
        /// Night minutes for a TimeRange given as offsets from the entry date, where End may pass
        /// one day; for example, 22:00 to 30:00 means 22:00 to 06:00 on the next day. The first
        /// window catches evening work. The second window, from midnight to End minus one day
        /// (00:00 to 06:00 here), catches early-morning work on the entry's own day. Both
        /// GetUntimelyBreak variants call this to decide whether the night bonus applies.
        /// </summary>
        internal static int GetNightMinutes2(IDataDienstplanEintrag e, TimeRange nightTimeRange)
        {
            var zeitraumAbendNacht = new Zeitraum(e.Date + nightTimeRange.Start, e.Date + nightTimeRange.End);
            var actNigth = DutyRosterTools.GetOverlapsMinutes(e, zeitraumAbendNacht);
            if (nightTimeRange.End.TotalDays > 0)
            {
                var zeitraumMorgenNacht = new Zeitraum(e.Date, e.Date + nightTimeRange.End - TimeSpan.FromDays(1));
                actNigth += DutyRosterTools.GetOverlapsMinutes(e, zeitraumMorgenNacht);
            }

            // Breaks are taken off using the contract's break rules for Date2 before the cap is
            // applied, so the result is net of pauses.
            actNigth = ts_DataDutyRoster.SubtractPauseFromWorkingMinutes(actNigth, e.Contract.BrakeRulesByDate(e.Date2), e.HasNoBreak, e.GetWorkShifts());
            if (actNigth > e.WorkingMinutes)
                actNigth = e.WorkingMinutes;

            return actNigth;
        }

        /// <summary>
        /// Sleep-time reduction for the entry at index, chosen by the tariff's calculation rule and
        /// gated by a weekly threshold. forwardWeekCount grows by every raw value, including
        /// negative ones. A value is returned only once the running count passes UntilPerWeek, or
        /// always when UntilPerWeek is 0. For example, with UntilPerWeek 2 and one point per day,
        /// days one and two return 0 and day three returns 1.
        /// </summary>
        private int GetReduceSleep(IDataDienstplanEintrag[] e, int index, ref double forwardWeekCount, ts_DataTimeAccount account)
        {
            var toReduce = 0;
            var sleepSettings = m_zeitkonto.GetTimeAccountTarifSettings<TimeAccountSettings.SleepTimeSettings>(m_contract);
            // The first entry has no previous day to compare with, so both rules are skipped for
            // it.
            if (index == 0 || sleepSettings == null)
                return toReduce;

            switch (sleepSettings.CalculationRule)
            {
                case TimeAccountSettings.SleepTimeCalculationRule.DifferenceBetweenStartAndEnd:
                    toReduce = GetReduceSleepUsingRuleDifferenceBetweenStartAndEnd(e, index, account);
                    break;
                case TimeAccountSettings.SleepTimeCalculationRule.TwentyFourHoursBasedOnLatestShiftStart:
                    toReduce = GetReduceSleepUsingRuleTwentyFourHoursBasedOnLatestShiftStart(e, index, account);
                    break;
                default:
                    // Any calculation rule without a case here throws, so a new enum member needs
                    // its own branch.
                    throw new ArgumentOutOfRangeException();
            }

            forwardWeekCount += toReduce;
            if (forwardWeekCount > sleepSettings.UntilPerWeek || sleepSettings.UntilPerWeek == 0)
                return toReduce;

            return 0;
        }

        /// <summary>
        /// Checks the 24 hours after the latest period start of this entry. Work from this entry
        /// and the following ones is summed within that window, and the shortfall against the
        /// required sleep is 1440 minus worked minutes minus SleepTimeMinutes. For example, with
        /// 900 worked minutes and 660 minutes of sleep required, 1440 − 900 − 660 = −120, so 120
        /// minutes (rounded by RoundMinutesInFullHours when InTime) or a flat 1 is reduced.
        /// </summary>
        private int GetReduceSleepUsingRuleTwentyFourHoursBasedOnLatestShiftStart(IDataDienstplanEintrag[] e, int index, ts_DataTimeAccount account)
        {
            var toReduce = 0;
            var sleepSettings = m_zeitkonto.GetTimeAccountTarifSettings<TimeAccountSettings.SleepTimeSettings>(m_contract);
            // The last entry has no following days to look at, so it yields 0.
            if (index >= e.Length - 1 || sleepSettings == null)
                return toReduce;

            var periods = e[index].GetPeriods();
            if (periods.Count == 0)
                return toReduce;

            // Uses the last element returned by GetPeriods as the latest start.
            var latestStart = periods.Last().Start;
            var checkPeriod = new Zeitraum(latestStart, latestStart.AddHours(24.0));
            var workedInCheckPeriod = 0.0;
            for (var i = index; i < e.Length; i++)
            {
                var entry = e[i];
                if (entry == null)
                    continue;

                var entryStart = entry.GetFirstVon();
                // Stops at the first entry that starts after the window, which assumes the entries
                // are in ascending date order.
                if (entryStart > checkPeriod.End)
                    break;

                if (!entry.HasArbeitszeit())
                    continue;

                // Only the part of each shift that overlaps the 24-hour window counts; shifts
                // without a period are skipped.
                workedInCheckPeriod += entry.GetWorkShifts().Where(s => s.Period.HasValue).Select(s => s.Period.Value.GetOverlapsTimeSpan(checkPeriod).TotalMinutes).Sum();
            }

            var toReduceMinutes = 1440 - Convert.ToInt32(workedInCheckPeriod) - sleepSettings.SleepTimeMinutes;
            if (toReduceMinutes < 0)
                toReduce = sleepSettings.InTime ? (-toReduceMinutes).RoundMinutesInFullHours(sleepSettings.Round) : 1;

            // Minutes of this entry's shifts whose shift type books to the same account are
            // deducted, so the result can become negative; a shift without a shift type yields a
            // null account in the comparison.
            toReduce -= e[index].WorkShifts.Where(n => n.ShiftType?.TimeAccount == account).Sum(n => n.WorkingMinutes);

            return toReduce;
        }

        /// <summary>
        /// Compares the start of this entry with the latest end of the most recent earlier working
        /// entry, looking back at most FreeDays + 1 slots. Each non-null slot stepped over adds a
        /// full day to the required rest. For example, with 660 minutes of sleep required, an end
        /// at 23:00 and a start at 07:00 the next day, the span is 480 and 660 + 0 − 480 = 180
        /// minutes of shortened rest.
        /// </summary>
        private int GetReduceSleepUsingRuleDifferenceBetweenStartAndEnd(IDataDienstplanEintrag[] entries, int index, ts_DataTimeAccount account)
        {
            var toReduce = 0;
            var sleepSettings = m_zeitkonto.GetTimeAccountTarifSettings<TimeAccountSettings.SleepTimeSettings>(m_contract);
            if (index == 0 || sleepSettings == null)
                return toReduce;

            var newStart = entries[index].GetFirstVon();
            if (newStart == null)
                return toReduce;

            // Starts at −1440 so that the immediately preceding entry adds nothing; every further
            // slot adds 1440. With one free day in between, the span grows by 1440 and so does the
            // requirement, which gives the same 180 in the example.
            var prevEndFreeDay = -1440;
            DateTime? prevEnd = null;
            for (var i = index - 1; i >= index - sleepSettings.FreeDays - 1 && i >= 0; i--)
            {
                // Null slots are skipped without adding a day to the requirement.
                if (entries[i] == null)
                    continue;

                prevEndFreeDay += 1440;

                if (!entries[i].HasArbeitszeit())
                    continue;

                prevEnd = entries[i].GetLatestBis();
                break;
            }

            if (prevEnd != null && newStart.HasValue)
            {
                var span = newStart.Value - prevEnd.Value;
                var tmp = sleepSettings.SleepTimeMinutes + prevEndFreeDay - (int)span.TotalMinutes;
                if (tmp > 0)     //Verkürzte Ruhezeit
                    toReduce = sleepSettings.InTime ? tmp.RoundMinutesInFullHours(sleepSettings.Round) : 1;
            }

            // Here the shift's own TimeAccount is compared, whereas the 24-hour rule compares the
            // account of the shift type.
            toReduce -= entries[index].WorkShifts.Where(n => n.TimeAccount == account).Sum(n => n.WorkingMinutes);

            return toReduce;
        }

        /// <summary>
        /// Returns a value only for the pattern where e and previous2 have working time and
        /// previous1 carries the split-free formula. The value is 1, or scaled by e's work
        /// percentage when the setting depends on the work pensum; for example, 80 % gives 0.8. Any
        /// null entry yields 0.
        /// </summary>
        private double GetSoloFree([CanBeNull]IDataDienstplanEintrag e, [CanBeNull]IDataDienstplanEintrag previous1, [CanBeNull]IDataDienstplanEintrag previous2, SingleFreeDaySettings settings)
        {
            if (previous1 == null || previous2 == null || e == null)
                return 0;

            if (e.HasArbeitszeit() && previous1.ContainsFormula(ts_DataTimeAccount.eFormula.Zerlegte_Freistellung) &&
                previous2.HasArbeitszeit())
            {
                if (settings.IsWorkPensumDependent)
                {
                    return 1 * e.WorkPercent / 100.0;
                }

                return 1.0;
            }

            return 0;
        }

        /// <summary>
        /// Sums the untimely-break bonuses of one entry: gap length between shifts, break position
        /// in the day, a flat night bonus, and long stretches without a break. The total is capped
        /// by MaxTotalBonus when that is positive. Shift periods come from GetWorkShifts, and
        /// overlapping periods raise an ArgumentException naming the date and the person's key
        /// name.
        /// </summary>
        internal static double GetUntimelyBreak(IDataDienstplanEintrag e, [CanBeNull]UntimelyBreakSettings settings)
        {
            // Null or empty settings produce no bonus.
            if (settings == null || settings.IsEmpty)
                return 0;

            var retVal = 0.0;
            var periods = e.GetWorkShifts().Where(n => n.Period.HasValue).Select(n => n.Period.Value).ToArray();
            if (periods.Length >= 1)
            {
                // Pairwise check over all periods; each pair is compared in both directions.
                if (periods.Any(period => periods.Any(period2 => period != period2 && period.OverlapsWith(period2))))
                    throw new ArgumentException(string.Format(Perso.Properties.Resources.RapportFormelZulagenTaeglich_GetUntimelyBreak_OverlappingShiftsError, e.Date, e.Contract.Person.KeyName), nameof(e));

                retVal = GetUntimelyBreakByDuration(settings, periods);
                retVal += GetUntimelyBreakByBreakStart(settings, periods);

                // The night bonus is a flat amount, granted once if any net night minute exists
                // rather than per minute.
                retVal += GetNightMinutes2(e, settings.NightRange) > 0 ? settings.BonusNightWork : 0;
            }

            // Outside the length check because an empty period list sums to 0 anyway.
            retVal += GetUntimelyBreakByNoBreak(settings, periods);

            // A MaxTotalBonus of 0 means no cap; for example, bonuses of 3 + 2 with a cap of 4
            // give 4.
            if (retVal > settings.MaxTotalBonus && settings.MaxTotalBonus > 0)
                retVal = settings.MaxTotalBonus;

            return retVal;
        }

        /// <summary>
        /// A second untimely-break calculation that reads e.WorkShifts directly and applies its
        /// gap, break-start and night parts only when there are at least two periods. Its local
        /// functions capture periods and settings, and its break-start rule works on absolute times
        /// anchored on e.Date rather than on times of day. Overlapping periods also throw, with the
        /// entry itself in the message.
        /// </summary>
        internal static double GetMinodexUntimelyBreak(IDataDienstplanEintrag e, [CanBeNull]MinodexUntimelyBreakSettings settings)
        {
            if (settings == null)
                return 0;

            var retVal = 0.0;
            var periods = e.WorkShifts.Where(n => n.Period.HasValue).Select(n => n.Period.Value).ToArray();
            if (periods.Length > 1)
            {
                if (periods.Any(period => periods.Any(period2 => period != period2 && period.OverlapsWith(period2))))
                    throw new ArgumentException(string.Format(Perso.Properties.Resources.RapportFormelZulagenTaeglich_GetUntimelyBreak_OverlappingShiftsError, e), nameof(e));

                retVal = GetBreakByDuration();
                retVal += GetBreakByBreakStart(e.Date);

                retVal += GetNightMinutes2(e, settings.NightRange) > 0 ? settings.BonusNightWork : 0;
            }

            retVal += GetBreakByNoBreak();

            if (retVal > settings.MaxTotalBonus && settings.MaxTotalBonus > 0)
                retVal = settings.MaxTotalBonus;

            return retVal;

            // A gap earns BonusForUntimelyBreakDuration when it is strictly longer than the
            // minimum and strictly shorter than the maximum. For example, with limits of 30 and
            // 180, an end at 12:00 and a next start at 14:00 qualify, while a gap of exactly 30
            // minutes does not. The periods are taken in the order they were returned.
            double GetBreakByDuration()
            {
                // Abstand der Zeiträume testen
                var sum = 0.0;
                var lastPeriod = periods[0];
                for (var i = 1; i < periods.Length; i++)
                {
                    var period = periods[i];
                    if (lastPeriod.End.AddMinutes(settings.UntimelyBreakDurationMinMinutes) < period.Start)
                        if (lastPeriod.End.AddMinutes(settings.UntimelyBreakDurationMaxMinutes) > period.Start)
                            sum += settings.BonusForUntimelyBreakDuration;

                    lastPeriod = period;
                }

                return sum;
            }

            // For each adjacent pair of periods and each break setting, the current period must
            // start inside the setting's start window anchored on the date. Without a minimum
            // duration, a bonus is given when that period does not end inside the end window. With
            // a minimum, a bonus is given when the gap does not touch the end window at all, or
            // touches it for less than the minimum. For example, with an end window of 11:00 to
            // 14:00, a minimum of 30 and a gap from 13:50 to 15:00, the 10 minutes of overlap earn
            // the bonus.
            double GetBreakByBreakStart(DateTime date)
            {
                var sum = 0.0;
                if (periods.Length <= 1)
                    return sum;

                for (var i = 0; i < periods.Length - 1; i++)
                {
                    var currentPeriod = periods[i];
                    var nextPeriod = periods[i + 1];
                    foreach (var breakSetting in settings.UntimelyBreaks)
                    {
                        var startRange = new Zeitraum(date, breakSetting.StartWorkingTimeRangeSettings);
                        var endRange = new Zeitraum(date, breakSetting.EndWorkingTimeRangeSettings);
                        if (!startRange.ContainsDateTime(currentPeriod.Start))
                            continue;

                        if (breakSetting.BreakDurationMinMinutes == 0)
                        {
                            if (!endRange.ContainsDateTime(currentPeriod.End))
                                sum += breakSetting.Bonus;
                        }
                        else
                        {
                            // Pause zwischen den Zeiträumen innerhalb der Pausenzeitspanne
                            var breakInRange = endRange.GetOverlappingPeriod(new Zeitraum(currentPeriod.End, nextPeriod.Start));
                            if (!breakInRange.HasValue)
                            {
                                sum += breakSetting.Bonus;
                            }
                            else if (breakSetting.BreakDurationMinMinutes > 0)
                            {
                                if (breakInRange.Value.GetTimeSpan().TotalMinutes < breakSetting.BreakDurationMinMinutes)
                                    sum += breakSetting.Bonus;
                            }
                        }
                    }
                }

                return sum;
            }

            // Each period that starts at or before NoBreakStartTimeBefore and lasts longer than
            // WorkTimeWithoutBreak minutes adds BonusForNoBreak once; for example, 06:00 to 13:00
            // (420 minutes) with a limit of 360 qualifies.
            double GetBreakByNoBreak()
            {
                if (settings.BonusForNoBreak == 0)
                    return 0;

                return periods
                    .Where(period => period.Start.TimeOfDay <= settings.NoBreakStartTimeBefore)
                    .Where(period => period.GetTimeSpan().TotalMinutes > settings.WorkTimeWithoutBreak)
                    .Sum(period => settings.BonusForNoBreak);
            }
        }

        /// <summary>
        /// Break-position bonus on times of day, for each break setting. At least one shift must
        /// start within the start window. If the setting demands it, the last shift must reach the
        /// end of the break window. The break window must then keep too little uninterrupted free
        /// time. For example, with a window of 11:30 to 13:30 (120 minutes), a minimum of 45 and
        /// shifts 07:00–12:00 and 12:30–17:00, 30 + 60 minutes are covered and the remaining 30 is
        /// below 45, so the bonus is given.
        /// </summary>
        internal static double GetUntimelyBreakByBreakStart(UntimelyBreakSettings settings, Zeitraum[] periods)
        {
            var sum = 0.0;

            // Without any periods no setting can match, so the loop is skipped.
            if (periods.Length == 0)
                return sum;

            // Ungünstig gelegene Pause 
            foreach (var breakSetting in settings.UntimelyBreaks)
            {
                var breakTimeRange = breakSetting.EndWorkingTimeRangeSettings;

                // Zeiträume als Tageszeitspannen abbilden, über Mitternacht gehende Zeiträume verlängern
                var workingPeriods = periods
                    .Select(p => p.Start.TimeOfDay > p.End.TimeOfDay
                        ? new TimeRange(p.Start.TimeOfDay, p.End.TimeOfDay.Add(TimeSpan.FromDays(1)))
                        : new TimeRange(p.Start.TimeOfDay, p.End.TimeOfDay))
                    .OrderBy(r => r.Start)
                    .ToList();

                // Mindestens ein Arbeitszeitraum muss in der Startzeitspanne beginnen
                if (!workingPeriods.All(r => r.StartMinutes < breakSetting.StartWorkingTimeRangeSettings.StartMinutes || r.StartMinutes > breakSetting.StartWorkingTimeRangeSettings.EndMinutes))
                    // Prüfen, ob der letzte Zeitraum bis zum Ende der Pausenzeitspanne geht
                    if (!breakSetting.NoBonusIfEndOfWorkingDayIsInBreakDuration || workingPeriods.Last().EndMinutes >= breakTimeRange.EndMinutes)
                        // Pause am Stück testen
                        if (breakSetting.BreakDurationMinMinutes == 0 && workingPeriods.All(r => r.EndMinutes < breakTimeRange.StartMinutes || r.EndMinutes >= breakTimeRange.EndMinutes))
                        {
                            sum += breakSetting.Bonus;
                        }
                        else
                        {
                            // Verbleibende Pausendauer innerhalb der Pausenzeitspanne berechnen
                            var breakDuration = breakTimeRange.EndMinutes - breakTimeRange.StartMinutes;

                            //Wenn kein Mindestbreak definiert ist, dann mindestens 1 Minute, es muss aber ein Zeitversatz vorhanden sein zwischen Pausevon und PAusebis
                            var breakDurationMinMinutes = breakSetting.BreakDurationMinMinutes == 0 ? 1 : breakSetting.BreakDurationMinMinutes;

                            // Stops early once the remaining break is already below the minimum,
                            // because further overlaps can only lower it.
                            foreach (var actualPeriod in workingPeriods)
                            {
                                // Verbleibende Pause bereits unter der Mindestdauer
                                if (breakDuration < breakDurationMinMinutes)
                                    break;

                                // Only shifts that overlap the break window reduce it; the overlap
                                // is clipped to the window on both sides.
                                if (actualPeriod.EndMinutes > breakTimeRange.StartMinutes &&
                                    actualPeriod.StartMinutes < breakTimeRange.EndMinutes)
                                {
                                    // Überschneidung mit der Pausenzeitspanne abziehen
                                    var breakStart = actualPeriod.StartMinutes > breakTimeRange.StartMinutes
                                        ? actualPeriod.StartMinutes
                                        : breakTimeRange.StartMinutes;
                                    var breakEnd = actualPeriod.EndMinutes < breakTimeRange.EndMinutes
                                        ? actualPeriod.EndMinutes
                                        : breakTimeRange.EndMinutes;
                                    breakDuration -= breakEnd - breakStart;
                                }
                            }

                            // The bonus is given when the free part of the window is shorter than
                            // the required minimum, for example 0 minutes when shifts cover it
                            // completely.
                            if (breakDuration < breakDurationMinMinutes)
                                sum += breakSetting.Bonus;
                        }
            }

            return sum;
        }

        /// <summary>
        /// Each period starting no later than NoBreakStartTimeBefore and longer than
        /// WorkTimeWithoutBreak minutes adds BonusForNoBreak once; a BonusForNoBreak of 0
        /// short-circuits to 0.
        /// </summary>
        private static double GetUntimelyBreakByNoBreak(UntimelyBreakSettings settings, IEnumerable<Zeitraum> periods)
        {
            if (settings.BonusForNoBreak == 0)
                return 0;

            return periods
                .Where(period => period.Start.TimeOfDay <= settings.NoBreakStartTimeBefore)
                .Where(period => period.GetTimeSpan().TotalMinutes > settings.WorkTimeWithoutBreak)
                .Sum(period => settings.BonusForNoBreak);
        }

        /// <summary>
        /// Reads periods[0] unguarded; the only call shown here comes after a check for at least
        /// one period. A gap strictly between the minimum and maximum minutes adds
        /// BonusForUntimelyBreakDuration.
        /// </summary>
        private static double GetUntimelyBreakByDuration(UntimelyBreakSettings settings, Zeitraum[] periods)
        {
            // Abstand der Zeiträume testen
            var retVal = 0.0;
            var lastPeriod = periods[0];
            for (var i = 1; i < periods.Length; i++)
            {
                var period = periods[i];
                if (lastPeriod.End.AddMinutes(settings.UntimelyBreakDurationMinMinutes) < period.Start)
                    if (lastPeriod.End.AddMinutes(settings.UntimelyBreakDurationMaxMinutes) > period.Start)
                        retVal += settings.BonusForUntimelyBreakDuration;

                lastPeriod = period;
            }

            return retVal;
        }

        /// <summary>
        /// Excess of the overall span from first start to last end over the configured span, with
        /// both values truncated to whole minutes. For example, 07:00 to 20:00 is 780 minutes;
        /// against 12 hours (720) this returns 60 when InTime is set, or 1 otherwise. Entries
        /// without working time and null settings give 0.
        /// </summary>
        public static int GetTimeBetweenStartEndOfwork(IDataDienstplanEintrag e, [CanBeNull]TimeBetweenStartEndOfworkSettings settings)
        {
            if (settings == null || !e.HasArbeitszeit())
                return 0;

            var forward = 0;
            var differenceToSettings = (int)GetOverallPeriod(e).GetTimeSpan().TotalMinutes - (int)settings.TimeBetweenStartEndOfwork.TotalMinutes;
            if (differenceToSettings > 0)
            {
                forward = settings.InTime ? differenceToSettings : 1;
            }

            return forward;
        }

        /// <summary>
        /// Returns an empty Zeitraum for entries without working time; the cast of GetOverallPeriod
        /// is reached only when working time exists.
        /// </summary>
        private static Zeitraum GetOverallPeriod(IDataDienstplanEintrag e)
        {
            if (!e.HasArbeitszeit())
                return new Zeitraum();

            return (Zeitraum)e.GetOverallPeriod();
        }

        /// <summary>
        /// Evening part of a night window that crosses midnight, from the begin hour to midnight;
        /// for example, with 22 to 6 on a Saturday it is Saturday 22:00 to Sunday 00:00. An empty
        /// range is returned when there is no night window or the window lies inside one day.
        /// GetSaturdayPeriod uses it to end the Saturday window before night.
        /// </summary>
        public static Zeitraum ZeitraumNachtAbends(DateTime date, ts_DataPersoParameter tariff)
        {
            if (tariff.BegNachtAz == tariff.EndeNachtAz || tariff.EndeNachtAz > tariff.BegNachtAz)
                return new Zeitraum();

            var start = ts_Convert.Single2DateTime(tariff.BegNachtAz, date);
            var end = tariff.BegNachtAz > tariff.EndeNachtAz
                ? date.AddDays(1)
                : ts_Convert.Single2DateTime(tariff.EndeNachtAz, date);

            return new Zeitraum(start, end);
        }

        /// <summary>
        /// Morning part of a night window that lies inside one day, placed on the following date;
        /// for example, 0 to 6 gives next day 00:00 to 06:00. The result is empty when the window
        /// crosses midnight or is not configured.
        /// </summary>
        private Zeitraum ZeitraumNachtMorgens(DateTime date)
        {
            if (m_parameter.BegNachtAz == m_parameter.EndeNachtAz || m_parameter.EndeNachtAz < m_parameter.BegNachtAz)
                return new Zeitraum();

            return new Zeitraum(
                                date.AddDays(1), ts_Convert.Single2DateTime(m_parameter.EndeNachtAz, date.AddDays(1)));
        }

        /// <summary>
        /// Minutes worked on a holiday, as defined by the matching holiday time setting. For
        /// example, with a time range of 06:00 to 22:00 and a shift from 14:00 to 23:00, the range
        /// gives 480 while no next-day minutes exist, so the final check returns 480. Without a
        /// time range, the whole working time counts, or, when the holiday ends at midnight, only
        /// the part before midnight is added. Next-day minutes are included when the holiday starts
        /// at midnight and the next day is also a matching holiday.
        /// </summary>
        internal static int WorkingOnHolydayMinutes(IDataDienstplanEintrag e, [NotNull] HolidaySettings holidaySettings)
        {
            var holidayType = GetHolidayType(e.Feiertag, holidaySettings, out var sundayMatchFailed, out var sundayExtra);
            if (IsNoHoliday(e, holidaySettings, sundayMatchFailed, sundayExtra))
                return 0;

            var forwardMinutes = 0;
            // Looks up the next day's holiday in the global cache so that work after midnight can
            // count toward a following holiday.
            var holidayNextDay = Jalbeno.DataClasses.Global.ts_evt.BasicCache.GetHoliday(e.Date.AddDays(1));
            if (holidaySettings.HolidayStartsOnMidnight && holidayNextDay != null && GetHolidayType(holidayNextDay, holidaySettings, out _, out _) != null)
            {
                // Counts the overlap from midnight at the end of the entry's day up to two days
                // after the next holiday's date.
                forwardMinutes = DutyRosterTools.GetOverlapsMinutes(e, new Zeitraum(e.Date.AddDays(1), holidayNextDay.Date.AddDays(2)));
            }

            var sum = forwardMinutes;
            var timerange = 0;
            if (holidayType?.TimeRange != null)
            {
                timerange = GetTimeValue(e, holidayType.TimeRange, holidaySettings.HolidayEndsOnMidnight);
                if (timerange != 0 && forwardMinutes != 0)
                {
                    // The range and next-day minutes are added together only when the range ends
                    // by midnight; otherwise sum stays at the next-day minutes and the final check
                    // returns the larger of the two values.
                    if ((holidayType.TimeRange.End).TotalHours <= 24)
                    {
                        sum = timerange + forwardMinutes;
                    }
                }
            }

            // null ist feiertagsart "Alle Feiertage" sonst eine definierte Zeit für den +/- Konto
            if (holidayType == null)
                return sum;

            //Arbeitszeit von Beginn des Mitternachtsfeiertages znicht berechnen
            if (holidaySettings.HolidayEndsOnMidnight && holidayType.TimeRange == null)
            {
                // Work is counted only up to midnight: the part overlapping the following day is
                // subtracted. For example, a shift from 20:00 to 04:00 on a holiday with 480
                // working minutes adds 240.
                sum += e.WorkingMinutes - DutyRosterTools.GetOverlapsMinutes(e, new Zeitraum(e.Date.AddDays(1), e.Date.AddDays(2)));
                return sum;
            }

            // Without a time range, the whole working time replaces the next-day minutes collected
            // so far.
            if (timerange == 0 && holidayType.TimeRange == null)
                sum = e.WorkingMinutes;

            if (sum < timerange)
                return timerange;

            return sum;
        }

        /// <summary>
        /// Minutes of the entry inside the setting's range on the entry date, with the end clipped
        /// to midnight when the holiday ends then; for example, 18:00 to 30:00 becomes 18:00 to
        /// 24:00.
        /// </summary>
        private static int GetTimeValue(IDataDienstplanEintrag e, TimeAccountSettings.TimeRangeSettings timeRangeSettings, bool endsOnMidnight)
        {
            var start = e.Date.Add(timeRangeSettings.Start);
            var end = e.Date.Add(timeRangeSettings.End);
            // Endet der Feiertag um Mitternacht, wird nur bis zum Tagesende gezählt
            if (endsOnMidnight)
            {
                if (DateTime.Compare(end, e.Date.AddDays(1)) > 0)
                {
                    end = e.Date.AddDays(1);
                }
            }
            var zeitraum = new Zeitraum(start, end);
            return DutyRosterTools.GetOverlapsMinutes(e, zeitraum, false);
        }

        /// <summary>
        /// Picks the holiday time setting for a holiday. Settings whose '|'-separated codes contain
        /// the holiday's code are preferred; otherwise the settings without a code are used. Among
        /// those, the first one for the holiday's category is returned. When any of them sets
        /// SundayExtra, the chosen setting must also match whether the date is a Sunday; if none
        /// does, sundayMatchFailed is set and null is returned.
        /// </summary>
        [CanBeNull]
        internal static TimeAccountSettings.HolidayTimeSetting GetHolidayType([CanBeNull] IDataHoliday holiday, HolidaySettings holidaySettings, out bool sundayMatchFailed, out bool? sundayExtra)
        {
            sundayExtra = null;
            sundayMatchFailed = false;

            if (holiday == null)
                return null;

            TimeAccountSettings.HolidayTimeSetting retVal;
            List<TimeAccountSettings.HolidayTimeSetting> availableHolidayTimeSettings = null;
            // A lookup returns an empty sequence for a missing key, so both lists exist even when
            // all settings have codes or none do.
            var timeSettings = holidaySettings.HolidayTimesettings.ToLookup(s => !string.IsNullOrWhiteSpace(s.HolidayCode));
            var timeSettingsWithCode = timeSettings[true].ToList();
            var timeSettingsWithoutCode = timeSettings[false].ToList();
            if (!string.IsNullOrWhiteSpace(holiday.Code))
            {
                availableHolidayTimeSettings = timeSettingsWithCode
                    .Where(s => s.HolidayCode.Split('|').Any(c => c.EqualsIC(holiday.Code)))
                    .ToList();
            }
            if ((availableHolidayTimeSettings == null) || (availableHolidayTimeSettings.Count == 0))
            {
                availableHolidayTimeSettings = timeSettingsWithoutCode;
            }

            // dis gibt die möglichkeit an einem standard feiertag den inhalt anderst zu Berechnen je nachdem ob auf einen Sonntag gefallen ist
            if (availableHolidayTimeSettings.Any(s => s.HolidayType == holiday.HolidayCategory && s.SundayExtra != null))
            {
                // For example, a legal holiday on a Monday has isSunday false, so only a setting
                // with SundayExtra false is taken.
                var isSunday = IsMatchingDayType(DayTypes.Sunday, holiday.Date);
                retVal = availableHolidayTimeSettings.FirstOrDefault(s => s.HolidayType == holiday.HolidayCategory && s.SundayExtra == isSunday);
                if (retVal == null)
                {
                    sundayMatchFailed = true;
                }
                else
                {
                    sundayExtra = retVal.SundayExtra;
                }
            }
            else
            {
                retVal = availableHolidayTimeSettings.FirstOrDefault(s => s.HolidayType == holiday.HolidayCategory);
            }
            return retVal;
        }

        /// <summary>
        /// Decides whether an entry is excluded from holiday counting. It is excluded when it has
        /// no working time, or when it has no holiday or no Sunday match and the holiday does not
        /// start at midnight. It is also excluded when its HolidayCount disagrees with PaidOut, or
        /// when the setting's Sunday flag disagrees with the entry's weekday.
        /// </summary>
        private static bool IsNoHoliday(IDataDienstplanEintrag e, HolidaySettings holidaySettings, bool sundayMatchFailed, bool? sundayExtra)
        {
            if (!e.HasArbeitszeit())
                return true;

            // When the holiday starts at midnight, an entry without its own holiday can still
            // count minutes that belong to a holiday on the next day.
            if ((e.Feiertag == null || sundayMatchFailed) && !holidaySettings.HolidayStartsOnMidnight)
                return true;

            // Tag hat nie einen Feiertag angerechnet bekommen der Tag wurde entweder nie bezahlt, oder es wurde bereits bei der Eingabe der Dienstplaneinträge berücksichtigt
            if ((e.HolidayCount == 100 && holidaySettings.PaidOut == false) || (e.HolidayCount != 100 && holidaySettings.PaidOut == true))
                return true;

            // Gesetzliche Sonntagsfeiertage die aber eigentlich auf eine Sonntag Fallen werden nicht als regelmäßige Feiertage gezählt
            if (!sundayMatchFailed && (((sundayExtra == true) && e.Date.DayOfWeek != DayOfWeek.Sunday) || (sundayExtra == false && e.Date.DayOfWeek == DayOfWeek.Sunday)))
                return true;

            return false;
        }

        /// <summary>
        /// Target minutes of an entry; null slots count as 0.
        /// </summary>
        private static int Soll([CanBeNull]IDataDienstplanEintrag e)
        {
            if (e == null)
                return 0;

            return e.TotalWorkingMinutes;
        }

        /// <summary>
        /// Saturday minutes of an entry inside the tariff's Saturday window, capped at working plus
        /// paid-off minutes. For example, with a Saturday start of 13, night from 22 to 6 and night
        /// excluded, the window is 13:00 to 22:00, so a shift from 10:00 to 23:00 gives 540.
        /// </summary>
        public static int GetSaturdayMinutes(IDataDienstplanEintrag e, bool withoutNight, ts_DataPersoParameter tariff)
        {
            var forwardMinutes = 0;
            if (e.Date.DayOfWeek == DayOfWeek.Saturday && e.HasArbeitszeit())
            {
                var saturday = GetSaturdayPeriod(e.Date, withoutNight, tariff);
                if (saturday.IsEmpty)
                    return 0;

                forwardMinutes = DutyRosterTools.GetOverlapsMinutes(e, saturday);
                var actual = e.WorkingMinutes + e.PaidOffWorkingMinutes;
                forwardMinutes = Math.Min(forwardMinutes, actual);
            }

            return forwardMinutes;
        }

        /// <summary>
        /// Saturday minutes under time-account settings. The result is 0 for null settings, for a
        /// null or non-Saturday entry, or when the optional whole-week check does not give the
        /// expected result. Otherwise the minutes are bounded by FromMinutes and ToMinutes through
        /// GetValueInBounds.
        /// </summary>
        public static int GetSaturdayMinutes(IDataDienstplanEintrag[] dutyEntries, int index, [CanBeNull] SaturdayMinutesTimeAccountSettings settings, ts_DataPersoParameter tariff)
        {
            if (settings == null)
                return 0;

            var entry = dutyEntries[index];
            // A null entry makes the null-conditional yield null, which differs from Saturday, so
            // null slots return 0.
            if (entry?.Date.DayOfWeek != DayOfWeek.Saturday)
                return 0;

            if (settings.HasWorkedOnEveryDay.HasValue && !HasWorkedOnEveryDay(dutyEntries, index, settings.NonWorkingTimeAccounts, settings.HasWorkedOnEveryDay.Value))
                return 0;

            return TimeAccountTools.GetValueInBounds(GetSaturdayMinutes(entry, settings.ExcludeNightBonusPeriod, tariff), settings.FromMinutes, settings.ToMinutes);
        }

        /// <summary>
        /// Checks the Monday-to-Sunday block containing dayIndex. All seven days must have working
        /// time and none may contain a non-working account, and the outcome is compared with
        /// expectedValue. Array slots are assumed to be consecutive days. For example, a Saturday
        /// at index 12 needs the Monday at index 7 and the slots 7 to 13. If the week does not fit
        /// in the array, false is returned whatever expectedValue is.
        /// </summary>
        public static bool HasWorkedOnEveryDay(IDataDienstplanEintrag[] dutyEntries, int dayIndex, IList<ts_DataTimeAccount> nonWorkingTimeAccounts, bool expectedValue)
        {
            var startDay = dutyEntries[dayIndex];
            var mondayDate = startDay.Date.GetLastWeekday(DayOfWeek.Monday);
            var mondayIndex = (int)startDay.Date.Subtract(mondayDate).TotalDays;//If the week did not start on monday
            var mondayDutyEntryIndex = dayIndex - mondayIndex;//dayIndex might not be the same as the dutyEntryIndex

            //checking dutyEntry index bounds
            if (mondayDutyEntryIndex < 0 || mondayDutyEntryIndex + 6 >= dutyEntries.Length)
                return false;

            var matching = true;
            for (var i = 0; i < 7; i++)
            {
                var currentDutyEntryIndex = mondayDutyEntryIndex + i;
                var dutyEntry = dutyEntries[currentDutyEntryIndex];
                matching = dutyEntry != null && dutyEntry.HasArbeitszeit();
                if (!matching)
                    break;

                if (nonWorkingTimeAccounts.Any(a => dutyEntry.ContainsTimeAccount(a)))
                {
                    matching = false;
                    break;
                }
            }

            // With expectedValue false, the check succeeds only when at least one day of the week
            // was not fully worked.
            return matching == expectedValue;
        }

        /// <summary>
        /// Saturday window from the tariff's Saturday start hour to midnight, or to the start of
        /// the evening night window when night is excluded. A start hour of 0 gives an empty range.
        /// If night begins before the Saturday start, the end is raised to the start, giving a
        /// zero-length window.
        /// </summary>
        public static Zeitraum GetSaturdayPeriod(DateTime date, bool withoutNight, ts_DataPersoParameter tariff)
        {
            if (tariff.BegSamAz == 0)
                return new Zeitraum();

            var samstag = ts_Convert.Single2DateTime(tariff.BegSamAz, date);
            var nightAbend = ZeitraumNachtAbends(date, tariff);
            DateTime end;
            if (withoutNight && !nightAbend.IsEmpty)
            {
                end = nightAbend.Start;
            }
            else
            {
                end = date.AddDays(1);
            }

            return new Zeitraum(samstag, end > samstag ? end : samstag);
        }

        /// <summary>
        /// Sunday minutes of an entry, capped at working plus paid-off minutes. A Sunday entry is
        /// counted from Sunday 00:00 up to the night start, to a time on Monday, to the end of
        /// Monday, or to midnight, depending on the flags. A Saturday entry, when allowed, counts
        /// only its part on Sunday. Excluding night takes precedence over including Monday hours.
        /// </summary>
        private static int GetSundayMinutes(IDataDienstplanEintrag e, bool withSaturdayEntries, bool withoutNight, bool withMondayHoursOnSunday, TimeSpan maxTimeOnMonday, ts_DataPersoParameter parameter)
        {
            var forwardMinutes = 0;
            if (e.HasArbeitszeit() && (e.Date.DayOfWeek == DayOfWeek.Sunday || (e.Date.DayOfWeek == DayOfWeek.Saturday && withSaturdayEntries)))
            {
                Zeitraum sunday;
                //Tag ist Sonntag
                if (e.Date.DayOfWeek == DayOfWeek.Sunday)
                {
                    // The night start must be a real hour of the day; for example, 22 gives Sunday
                    // 00:00 to 22:00.
                    if (withoutNight && parameter.BegNachtAz > 0 && parameter.BegNachtAz < 24)
                    {
                        // Ende des Zeitraums auf Beginn Nachtbereich am Sonntag
                        sunday = new Zeitraum(e.Date, e.Date.AddHours(parameter.BegNachtAz));
                    }
                    else if (withMondayHoursOnSunday)
                    {
                        if (maxTimeOnMonday.TotalMinutes > 0)
                        {
                            sunday = new Zeitraum(e.Date, e.Date.AddDays(1).Add(maxTimeOnMonday));
                        }
                        else
                        {
                            // Ende des Zeitraums am Ende des Montags
                            sunday = new Zeitraum(e.Date, e.Date.AddDays(2));
                        }
                    }
                    else
                    {
                        sunday = new Zeitraum(e.Date, e.Date.AddDays(1));
                    }
                }
                else
                {
                    if (withoutNight && parameter.BegNachtAz > 0 && parameter.BegNachtAz < 24)
                    {
                        // Anfang des Zeitraums auf Ende Nachtbereich am Sonntag
                        sunday = new Zeitraum(e.Date.AddDays(1).AddHours(parameter.EndeNachtAz), e.Date.AddDays(2));
                    }
                    else
                    {
                        sunday = new Zeitraum(e.Date.AddDays(1), e.Date.AddDays(2));
                    }
                }

                // Bonusstunden nur an den Sonntagsstunden errechnen
                forwardMinutes = DutyRosterTools.GetOverlapsMinutes(e, sunday);
                var actual = e.WorkingMinutes + e.PaidOffWorkingMinutes;
                forwardMinutes = Math.Min(forwardMinutes, actual);
            }
            return forwardMinutes;
        }

        /// <summary>
        /// Sunday minutes under time-account settings. The result is 0 for null settings or
        /// entries, for days other than Sunday unless Saturday entries are included, or when the
        /// optional whole-week check fails. Otherwise the value is bounded by FromMinutes and
        /// ToMinutes; the inherited m_parameter supplies the night hours.
        /// </summary>
        private int GetSundayMinutes([NotNull] IDataDienstplanEintrag[] dutyEntries, int index, [CanBeNull] SundayMinutesTimeAccountSettings settings)
        {
            if (settings == null)
                return 0;

            var entry = dutyEntries[index];
            if (entry == null)
                return 0;

            if (entry.Date.DayOfWeek != DayOfWeek.Sunday)
            {
                if (!settings.IncludeSundayMinutesOfSaturdayEntries || entry.Date.DayOfWeek != DayOfWeek.Saturday)
                    return 0;
            }

            if (settings.HasWorkedOnEveryDay.HasValue && !HasWorkedOnEveryDay(dutyEntries, index, settings.NonWorkingTimeAccounts, settings.HasWorkedOnEveryDay.Value))
                return 0;

            return TimeAccountTools.GetValueInBounds(GetSundayMinutes(entry, settings.IncludeSundayMinutesOfSaturdayEntries, settings.ExcludeNightBonusPeriod, settings.IncludeMondayMinutesOfSundayEntries, (TimeSpan)settings.MaxTimeOnMonday, m_parameter),
                settings.FromMinutes, settings.ToMinutes);
        }

        /// <summary>
        /// Bonus-time minutes of one entry. Only shifts passing the setting's account filters
        /// count, plus stand-by times parsed from the notes when enabled. All shifts must lie
        /// within the presence window. The overlap of each fitting shift with the bonus window is
        /// counted under the per-shift minimum rule. The daily total is capped, checked against the
        /// per-day minimum and scaled by PercentOfWorkingMinutes; for example, 120 bonus minutes at
        /// 25 % give 30.
        /// </summary>
        public static double GetTimeBonus([NotNull] IDataDienstplanEintrag e, [CanBeNull] BonusTimeSettings bts)
        {
            var forward = 0.0;
            if (bts == null)
                return forward;

            var workingMinutes = 0;

            var periods = e.GetWorkShifts()
                .Where(s => s.Period.HasValue && IsTimeAccountFilterMatching(bts.TimeAccountFilters, (a, b) => s.TimeAccount == a))
                .Select(s => s.Period.Value).ToList();

            if (bts.WithStandByDuties)
            {
                List<Zeitraum> shiftTimesFromNotes = StandByDutyReportFormula.ParseDutyEntryNotesForShiftTimes(e).ToList();
                // Stand-by minutes are also added to the cap applied further down, so parsed note
                // times can be credited in full.
                workingMinutes = shiftTimesFromNotes.Sum(n => (int)n.GetTimeSpan().TotalMinutes);

                periods.AddRange(shiftTimesFromNotes);
            }

            if (periods.Count == 0)
                return forward;

            var presentime = new Zeitraum(e.Date + bts.PresentTime.Start, e.Date + bts.PresentTime.End);
            var shiftsTimespan = new Zeitraum(periods.Min(n => n.Start), periods.Max(n => n.End));
            // If the shifts together reach outside the presence window, the whole day earns
            // nothing.
            if (!presentime.ContainsPeriod(shiftsTimespan))
                return forward;

            var fittingPeriods = periods.Where(n => presentime.ContainsPeriod(n)).ToList();
            var bonustime = new Zeitraum(e.Date + bts.BonusTime.Start, e.Date + bts.BonusTime.End);
            foreach (var n in fittingPeriods)
            {
                var minutes = bonustime.OverlapsMinutesWith(n);
                // A shift counts when it meets the minimum, or stays below it when that rule is
                // inverted, or starts inside the bonus window when this is always granted.
                if (!bts.IsBelowRequiredMinBonusMinutes && minutes >= bts.RequiredMinBonusMinutes
                    || bts.IsBelowRequiredMinBonusMinutes && minutes < bts.RequiredMinBonusMinutes
                        || bts.GrantAlwaysIfShiftStartsInBonusTime && bonustime.ContainsDateTime(n.Start))
                    forward += minutes;
            }

            // A bonus window that ends past midnight is also laid over the previous day, which
            // catches early-morning work. For example, with 20:00 to 30:00, a shift from 04:00 to
            // 12:00 overlaps yesterday's window by 120 minutes; this part skips the per-shift
            // minimum.
            if (bts.BonusTime.End.Days > 0)
            {
                var ausgleichsZeitraum = new Zeitraum(e.Date.AddDays(-1) + bts.BonusTime.Start, e.Date.AddDays(-1) + bts.BonusTime.End);

                foreach (var n in fittingPeriods)
                    forward += ausgleichsZeitraum.OverlapsMinutesWith(n);
            }

            // Nochmals sicherstellen, dass auf keinen Fall mehr Minuten übergeben werden, als der Bereich hergibt!
            if (forward > e.TotalWorkingMinutesWithPaidOffWorkingMinutes + workingMinutes)
                forward = e.TotalWorkingMinutesWithPaidOffWorkingMinutes + workingMinutes;

            // The per-day minimum works like the per-shift one, including the inverted "below"
            // form, before the percentage is applied.
            if ((!bts.IsBelowRequiredMinBonusMinutesPerDay && forward >= bts.RequiredMinBonusMinutesPerDay)
                || (bts.IsBelowRequiredMinBonusMinutesPerDay && forward < bts.RequiredMinBonusMinutesPerDay))
                return forward * bts.PercentOfWorkingMinutes / 100.0;

            return 0;
        }

        /// <summary>
        /// Counts worked Sundays in forward, but only those inside the period, and returns 1 once
        /// the count exceeds WorkSundaysInPeriod. For example, with a limit of 2, the first two
        /// Sundays give 0 and the third gives 1. A Sunday outside the period does not raise the
        /// count but still returns 1 once it has been exceeded.
        /// </summary>
        private static int GetWorkAtSundayBonus(IDataDienstplanEintrag e, WorkAtSundayBonusSettings settings, bool isInPeriod, ref double forward)
        {
            if (settings != null)
            {
                if (e.Date.DayOfWeek == DayOfWeek.Sunday && e.HasArbeitszeit())
                {
                    if (isInPeriod)
                        forward++;

                    if (settings.WorkSundaysInPeriod < forward)
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Shift-count bonus for one day. With ActivityTypes set, cast shifts of those types are
        /// counted and the activity of the last cast shift is attached; otherwise all work shifts
        /// are counted. CountShifts returns the count itself. Otherwise the day needs at least
        /// ShiftsPerDay shifts and earns Multiplier, or MultiplierExtraBonus once the qualifying
        /// in-period days exceed ExtraBonusFrom. For example, with 3, the fourth such day gets the
        /// extra value.
        /// </summary>
        public static List<CostUnitValue> GetShiftsPerDayBonus(IDataDienstplanEintrag e, ShiftsPerDayBonusSettings bts, bool isInPeriod, ref double forward)
        {
            ts_DataActivity relevantActivity = null;
            int count;

            if (bts.ActivityTypes != null)
            {
                // Without cast shifts there is nothing to match against the activity types.
                if (e.CastShift == null)
                    return new List<CostUnitValue>(0);

                var casts = e.GetCastShifts();
                count = casts.Count(n => bts.ActivityTypes.Contains(n.Activity.ActivityType));

                if (count > 0)
                    relevantActivity = casts.Last().Activity;
            }
            else
            {
                count = e.CountWorkShifts;
            }

            if (count == 0)
                return new List<CostUnitValue>(0);

            if (bts.CountShifts)
                return new List<CostUnitValue> { new CostUnitValue(count, new Zeitraum(e.Date)) { Activity = relevantActivity } };

            if (count < bts.ShiftsPerDay)
                return new List<CostUnitValue>(0);

            if (isInPeriod)
                forward++;

            if (bts.ExtraBonusFrom > 0 && bts.ExtraBonusFrom < forward)
                return new List<CostUnitValue> { new CostUnitValue(bts.MultiplierExtraBonus, new Zeitraum(e.Date)) { Activity = relevantActivity } };

            return new List<CostUnitValue> { new CostUnitValue(bts.Multiplier, new Zeitraum(e.Date)) { Activity = relevantActivity } };
        }

        /// <summary>
        /// Inconvenient-hours minutes of one entry, rounded to whole hours. On legal or church
        /// holidays, present minutes count twice. On other days, Sunday minutes before night,
        /// Saturday minutes before night and night minutes are added together.
        /// </summary>
        internal static int GetInkonvenien(IDataDienstplanEintrag e, ts_DataPersoParameter parameter)
        {
            var forward = 0;
            if (!e.HasArbeitszeit())
                return forward;

            // An gesetzlichen und kirchlichen Feiertagen zählt die Anwesenheitszeit doppelt
            if (e.Feiertag != null && (e.Feiertag.HolidayCategory == ts_FeiertagArt.Gesetzlicher_Feiertag || e.Feiertag.HolidayCategory == ts_FeiertagArt.Kirchlicher_Feiertag))
            {
                forward = e.GetPresentWorkingMinutes() * 2;
            }
            else
            {
                // Ist es kein Feiertag, werden Sonntags-, Samstags- und Nachtzeit addiert
                forward = GetSundayMinutes(e, false, true, false, TimeSpan.Zero, parameter) + GetSaturdayMinutes(e, true, parameter) + GetNightMinutes(e, parameter);
            }

            // Restminuten über 15 werden auf die nächste volle Stunde aufgerundet, sonst abgerundet
            if (forward % 60 > 15)
            {
                forward = (forward - (forward % 60)) + 60;
            }
            else if (forward % 60 > 0)
            {
                forward = forward - (forward % 60);
            }

            return forward;
        }

        /// <summary>
        /// Gibt anhand der gesetzten TimeAccountSettings.RestPeriodSetting den eingegebenen Wert zurück, wenn die Differenz zweier aufeinanderfolgenden Dienstpläne, die definierten Minuten nicht einhaltet.
        /// </summary>
        private List<CostUnitValue> GetRestPeriod(IDataDienstplanEintrag e, RestPeriodSettings freeSettings)
        {
            // Holds at most one value for each gap that is too short; without cast shifts each gap
            // is checked, and with cast shifts each grouped activity is compared with the later
            // ones.
            var values = new List<CostUnitValue>(2);
            if (freeSettings == null)
                return values;

            if (e.CastShift == null)
            {
                var shifts = e.GetWorkShifts().Where(n => n.Period.HasValue).Select(n => n.Period.Value).ToList();

                // At least two shifts are needed for a gap; consecutive periods are compared in
                // the order GetWorkShifts returns them.
                if (shifts.Count() <= 1)
                    return values;
                var lastShift = shifts[0];
                foreach (var period in shifts.Skip(1))
                {
                    var rastPeriodMinutes = (int)(period.Start - lastShift.End).TotalMinutes;
                    // Any rest rule whose minimum exceeds the gap is enough; for example, an end
                    // at 12:00 and a start at 12:30 against a 60-minute rule add a value noting
                    // 12:00 and the 30-minute gap.
                    if (freeSettings.RestPeriods.Any(n => rastPeriodMinutes < n.RestPeriodMinutes))
                    {
                        values.Add(new CostUnitValue(1.0, new Zeitraum(e.Date))
                        {
                            Note = string.Format(Perso.Properties.Resources.RapportFormelZulagenTaeglich_GetRestPeriod_NoteFormat, lastShift.End, rastPeriodMinutes.ToHourString())
                        });
                    }

                    lastShift = period;
                }
            }
            else
            {
                // Cast shifts are merged per parent activity (or per own activity when there is no
                // parent), keeping the order in which the groups first appear.
                var castPeridos = e.GetCastShifts().GroupBy(n => n.Activity.ParentActivityId ?? n.Activity.ActivityId).Select(n => new CastShiftByParent(n)).ToList();
                if (castPeridos.Count <= 1)
                    return values;

                // A day counts as a multi-performance day when more than one group has a
                // performance activity; rules can require or exclude this.
                var isMultiPerformanceDay = castPeridos.Count(n => n.Activity.ActivityType.IsPerformance) > 1;

                for (var i = 0; i < castPeridos.Count; i++)
                {
                    var lastCast = castPeridos[i];
                    foreach (var cast in castPeridos.Skip(i + 1))
                    {
                        var rastPeriodMinutes = (int)(cast.Period.Start - lastCast.Period.End).TotalMinutes;

                        // A rule applies when the gap is shorter than its minimum, its optional
                        // multi-performance flag matches, and the earlier and later activity types
                        // are in its optional type lists.
                        if (freeSettings.RestPeriods.Any(n =>
                        {
                            if (rastPeriodMinutes < n.RestPeriodMinutes)
                            {
                                if (!n.IsMultiPerformanceDay.HasValue || n.IsMultiPerformanceDay.Value == isMultiPerformanceDay)
                                {
                                    if (n.ActivityTypes1 == null || n.ActivityTypes1.Contains(lastCast.Activity.ActivityType))
                                    {
                                        if (n.ActivityTypes2 == null || n.ActivityTypes2.Contains(cast.Activity.ActivityType))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                            return false;
                        }))
                        {
                            values.Add(new CostUnitValue(cast.Activity, 1.0));
                            // Each earlier group produces at most one value, carrying the activity
                            // of the first later group that breaks a rule.
                            break;
                        }
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Adds one 1.0 value for each shift starting inside the bonus range on the entry date.
        /// Cast shifts take priority and carry their activity, while work shifts carry the day as
        /// their period. Null settings or entries give an empty list.
        /// </summary>
        public List<CostUnitValue> GetBonusByShiftStart(IDataDienstplanEintrag e, DateTime date, BonusByShiftStartSettings settings)
        {
            var retVal = new List<CostUnitValue>(2);
            if (settings == null || e == null)
                return retVal;

            var timeRange = new Zeitraum(e.Date + settings.BonusRangeStart, e.Date + settings.BonusRangeEnd);
            if (e.CastShift != null)
            {
                foreach (var n in e.GetCastShifts().Where(n => timeRange.ContainsDateTime(n.Start.Value)))
                {
                    retVal.Add(new CostUnitValue(n.Activity, 1.0));
                }
            }
            else
            {
                foreach (var n in e.GetWorkShifts().Where(n => n.Period.HasValue && timeRange.ContainsDateTime(n.Period.Value.Start)))
                {
                    retVal.Add(new CostUnitValue(1.0, new Zeitraum(e.Date)));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Free-day credit for one date, counted only inside the inherited accounting period.
        /// Contracts that count absence by request give −1 for an artistic absence that carries the
        /// split-free formula. Otherwise a credit comes from the weekday rule or from the entry's
        /// day-off credit, and the entry's DayOffCount is subtracted.
        /// </summary>
        private double GetFreeDay(IDataDienstplanEintrag e, DateTime date)
        {
            var forward = 0.0;
            if (!m_AbrZeitraum.ContainsDate(date))
                return forward;

            var tmp = m_contract.GetFreeDaysPerWeek(Date.FromDateTime(date));

            if (m_contract.CountAbsenceByRequest)
            {
                if (e?.ArtisticAbsentWorkShift == null)
                    return forward;

                var wasFreeDutyRosterEntry = e.ContainsFormula(ts_DataTimeAccount.eFormula.Zerlegte_Freistellung, false);
                return forward + (wasFreeDutyRosterEntry ? -1 : 0);
            }

            var cycle = m_contract.GetContractPersoWorkingCycle(date);
            if (cycle?.IsUsingDayOffCreditsFromDutyRosterEntries != true)
            {
                // With no free days per week there is no credit, and DayOffCount is not subtracted
                // either.
                if (tmp == 0)
                {
                    return 0;
                }
                // DayOfWeek counts Sunday as 0 and Saturday as 6, so the last weekdays earn the
                // credit. For example, with 2 free days, Saturday (6 + 2 = 8) and Sunday earn 1,
                // while Friday (5 + 2 = 7) does not; with 1 free day only Sunday earns it.
                if (((tmp + (Int32)date.DayOfWeek > 7) || ((date.DayOfWeek == 0) && (tmp > 0))))
                {
                    forward += Convert.ToSingle(1);
                }
            }
            else
            {
                if (e != null)
                    forward += e.DayOffCredit;
            }

            if (e != null)
                forward -= e.DayOffCount;

            return forward;
        }

        /// <summary>
        /// Value of one entry for a time account. It is built from the shift service's days or
        /// minutes plus weighted amounts debited from the other configured accounts, and is negated
        /// for credit accounts. On the first day of a month, the configured CreditValue is added,
        /// even when the entry is null. For example, a CreditValue of 2 at 80 % with work-percent
        /// scaling adds 1.6.
        /// </summary>
        private double GetZeitkontoValue(IDataDienstplanEintrag e, [NotNull] ts_DataTimeAccount timeAccount, DateTime date, bool? inDays = null)
        {
            var forward = 0.0;
            var settings = timeAccount.GetTimeAccountTarifSettings<EveryDayCountingTimeAccountSettings>(m_contract);

            if (e != null)
            {
                forward = m_shiftService.GetCalculatableDaysOrMinutes(e, timeAccount, settings != null && settings.AddDaysByWorkPercent, inDays);
                if (settings != null)
                {
                    // Other accounts are converted in days when this account is kept in days, and
                    // then multiplied by DebitFactorforOtherAccounts.
                    forward += e.WorkShifts
                        .Where(n => n.ShiftType != null && settings.DebitOtherAccountHashSet.Contains(n.ShiftType.TimeAccount))
                        .Sum(n => m_shiftService.GetCalculatableDaysOrMinutes(e, n.ShiftType.TimeAccount, settings.AddDaysByWorkPercent, timeAccount.Unit == ts_DataTimeAccount.zkEinheit.Tage) * settings.DebitFactorforOtherAccounts);
                }

                if (timeAccount.IsCredit)
                    forward *= -1;// negativ machen
            }
            if (date.Day == 1 && settings != null)
                forward += settings.CreditValue * (settings.AddDaysByWorkPercent ? m_contract.WorkingPercentByDate(date) / 100.0 : 1);

            return forward;
        }

        /// <summary>
        /// Returns the entry's HolidayCount, except for 100, which gives 0.
        /// </summary>
        private static double GetHoliday(IDataDienstplanEintrag e, ts_DataTimeAccount timeAccount, DateTime date)
        {
            if (e.HolidayCount != 100)
                return e.HolidayCount;
            return 0.0;
        }

        /// <summary>
        /// Gives 1 when the entry falls on a holiday and books the bank-holiday account. Otherwise
        /// it sums GetZeitkontoValue over every account using the earned-or-taken leave formula; a
        /// null entry then contributes only the first-of-month credits.
        /// </summary>
        private double GetLeaveHoliday(IDataDienstplanEintrag e, ts_DataTimeAccount timeAccount, DateTime date)
        {
            var bankHoliday = ts_DataTimeAccount_C.GetBankHoliday();
            if (e?.Feiertag != null && bankHoliday != null && e.ContainsTimeAccount(bankHoliday))
                return 1;
            return Jalbeno.DataClasses.Global.ts_evt.BasicCache.GetTimeAccountsByFormula(ts_DataTimeAccount.eFormula.Verdiente_oder_genommene_Urlaubstage).Sum(n => GetZeitkontoValue(e, n, date));
        }

        /// <summary>
        /// Day or hour counter for an account. The settings come from the tariff, and a null result
        /// gives 0. Complete-weekend counting is handled separately. Otherwise a non-empty weekday
        /// list must contain the entry's weekday before the account rules are applied.
        /// </summary>
        public static double GetTBZ(IDataDienstplanEintrag e, ts_DataTimeAccount timeAccount, ts_DataPersoParameter tariff, [CanBeNull] IDataDienstplanEintrag dayBefore = null)
        {
            var settings = (TimeAccountSettings.CountingDaysAndHoursSettings)tariff.GetTimeAccountTarifSettings(timeAccount);
            if (settings == null)
                return 0.0;

            if (settings.OnCompleteWeekend)
            {
                return GetCompleteWeekendValue(e, timeAccount, dayBefore, settings);
            }

            if (settings.DaysOfWeek.Count > 0)
            {
                if (!settings.DaysOfWeek.Contains(e.Date.DayOfWeek))
                    return 0;
            }

            return GetTBZAccountRules(e, timeAccount, settings);
        }

        /// <summary>
        /// Counts only on a Sunday whose Saturday entry is given, and only when both days have a
        /// non-zero value. Day counters add both values, for example 1 + 1 = 2 at full work
        /// percentage, while hour counters return 1 for the weekend.
        /// </summary>
        private static double GetCompleteWeekendValue(IDataDienstplanEintrag e, ts_DataTimeAccount timeAccount, IDataDienstplanEintrag dayBefore, TimeAccountSettings.CountingDaysAndHoursSettings settings)
        {
            if (e.Date.DayOfWeek == DayOfWeek.Sunday && dayBefore != null)
            {
                //Soll-Wert Wochenende nur wenn samstagsDienstplaneintrag schon vorher ein Sollwert vorhanden war
                var valueDayBefore = GetTBZAccountRules(dayBefore, timeAccount, settings);
                if (valueDayBefore != 0)
                {
                    var value = GetTBZAccountRules(e, timeAccount, settings);
                    if (value != 0)
                    {
                        //Stundenzähler sollen nicht addiert werden
                        return timeAccount.Unit != ts_DataTimeAccount.zkEinheit.Stunden ? value + valueDayBefore : 1.0;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Value of a counted day: the work percentage divided by 100 for day accounts, or total
        /// working plus paid-off minutes otherwise. It applies when the entry has working time on
        /// an account that requires it, books an account that does not, or is a free day and free
        /// days count. Credit accounts are negated and get WeeklyDebitValue added on Mondays; for
        /// example, −0.5 + 5 gives 4.5.
        /// </summary>
        private static double GetTBZAccountRules(IDataDienstplanEintrag e, ts_DataTimeAccount timeAccount, TimeAccountSettings.CountingDaysAndHoursSettings settings)
        {
            var accounts = settings.GetAccountsRequiringWorkingTime();
            var countEvery = settings.GetAccountsNotRequiringWorkingTime();
            var retVal = 0.0;

            if (e.HasArbeitszeit() && accounts.Any(a => e.ContainsTimeAccount(a.Account)))
            {
                retVal = (timeAccount.Unit == ts_DataTimeAccount.zkEinheit.Tage) ? 1.0 * e.WorkPercent / 100.0 : e.TotalWorkingMinutesWithPaidOffWorkingMinutes;
            }
            else if (countEvery.Any(n => e.ContainsTimeAccount(n.Account, n.EveryDayCount)) || (settings.CountFreeDays && e.IsFree))
            {
                retVal = (timeAccount.Unit == ts_DataTimeAccount.zkEinheit.Tage) ? 1.0 * e.WorkPercent / 100.0 : e.TotalWorkingMinutesWithPaidOffWorkingMinutes;
            }

            if (timeAccount.IsCredit)
            {
                retVal *= -1;
                if (settings.WeeklyDebitValue > 0)
                    if (e.Date.DayOfWeek == DayOfWeek.Monday)
                        retVal += settings.WeeklyDebitValue;
            }

            return retVal;
        }

        /// <summary>
        /// Negated target minutes of the entry. A working entry that books none of the listed
        /// presence accounts gives 0, while entries without working time are always negated.
        /// </summary>
        private double GetYearDebitMinutes([NotNull] IDataDienstplanEintrag entry, [CanBeNull] YearDebitSettings settings)
        {
            if (settings != null)
            {
                var presenceTimeAccounts = settings.PresenceTimeAccounts;
                if (entry.HasArbeitszeit() && presenceTimeAccounts.Count > 0)
                    if (presenceTimeAccounts.All(a => !entry.ContainsTimeAccount(a)))
                        return 0;
            }

            return entry.TotalWorkingMinutes * -1;
        }

        /// <summary>
        /// Adds the day's values to the monthly sum, or 1.0 in day-count mode when the day's value
        /// is positive; a non-positive day in that mode still falls through and adds its values.
        /// </summary>
        private void UpdateMonthSum(int i)
        {
            if (m_ZulageProTag[i] == null)
                return;

            if (m_numberOfDays && m_ZulageProTag[i].Value > 0)
            {
                m_ZulageMoSumme.AddValue(1.0);
                return;
            }

            m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);
        }

        /// <summary>
        /// For each setting with work-time predicates, sums the entry's overlap with the predicates
        /// that match the date's holiday conditions and whether the next day was worked. A positive
        /// result adds either the minutes or 1.0, so each setting adds at most one value.
        /// </summary>
        private List<CostUnitValue> GetDailyMinusHours([CanBeNull]IDataDienstplanEintrag entry, IDataDienstplanEintrag nextDayEntry, [CanBeNull] HoursByDayTypeSettings settings)
        {
            var values = new List<CostUnitValue>(2);
            if (settings == null || entry == null)
                return values;

            var date = entry.Date;
            foreach (var setting in settings.HoursByDayTypeSettingList)
            {
                if (setting.WorkTimePredicates == null || !setting.WorkTimePredicates.Any())
                    continue;
                var minutes = setting.WorkTimePredicates
                    .Where(p => p.MatchesHolidayPredicates(date, m_holidayRepository) && p.MatchesWorkedOnNextDayPredicate(nextDayEntry))
                    .ToList()
                    .Sum(p => DutyRosterTools.GetOverlapsMinutes(entry, p, false, setting));

                if (minutes <= 0)
                    continue;

                if (settings.InMinutes)
                {
                    values.Add(new CostUnitValue(minutes, new Zeitraum(date)));
                }
                else
                {
                    values.Add(new CostUnitValue(1.0, new Zeitraum(date)));
                }
            }

            return values;
        }

        /// <summary>
        /// The Holiday type matches any date the global cache marks as a holiday; otherwise the
        /// weekday decides. Week covers Monday to Friday only, while Saturday and Sunday match just
        /// their own type, so Holiday on an ordinary day gives false.
        /// </summary>
        public static bool IsMatchingDayType(TimeAccountSettings.DayTypes dayType, DateTime date)
        {
            if (dayType == DayTypes.Holiday)
            {
                if (Jalbeno.DataClasses.Global.ts_evt.BasicCache.IsHoliday(date))
                    return true;
            }

            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return dayType == DayTypes.Sunday;
                case DayOfWeek.Monday:
                    return dayType == DayTypes.Week || dayType == DayTypes.Monday;
                case DayOfWeek.Tuesday:
                    return dayType == DayTypes.Week || dayType == DayTypes.Tuesday;
                case DayOfWeek.Wednesday:
                    return dayType == DayTypes.Week || dayType == DayTypes.Wednesday;
                case DayOfWeek.Thursday:
                    return dayType == DayTypes.Week || dayType == DayTypes.Thursday;
                case DayOfWeek.Friday:
                    return dayType == DayTypes.Week || dayType == DayTypes.Friday;
                case DayOfWeek.Saturday:
                    return dayType == DayTypes.Saturday;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Change between debit and actual for day i; null inputs give 0. A free debit day that was
        /// actually worked under a planned status yields the change value for its working minutes.
        /// Otherwise the minimum-free-days rule is applied to the week's list of planned working
        /// days and can yield the same change value.
        /// </summary>
        private static int GetDebitActualFreeDayChange([CanBeNull]IDataDienstplanEintrag[] actualEntries, [CanBeNull]IDataDienstplanEintrag debitEntry, int i, [CanBeNull]DebitActualTimeAccountSettings settings)
        {
            if (actualEntries == null || debitEntry == null || settings == null)
                return 0;

            var currentActualEntry = actualEntries[i];

            // Wenn der SollEinsatz frei ist und der IstEinsatz einen Arbeitszeiteintrag hat
            // gibt es direkt einen minus Stundeneneintrag der im nächsten Schritt addiert wird
            if (debitEntry.IsFree && currentActualEntry.HasArbeitszeit()
                                  && currentActualEntry.Status == ts_DataDutyRoster.PlanningStatus.Plan)
            {
                return DebitActualTimeAccountTools.GetDebitActualChangeValue(currentActualEntry.WorkingMinutes, settings);
            }

            // Wenn der SollEinsatz nicht Frei ist und es keinen Stundeneintrag gibt
            // (vorher keiner vorhanden war, wahrscheinlich Datum eingabe geändert wurde)
            // soll aber ein Freitag laut MinEinträgen pro Woche (bis zum Ende der Woche) errechnet werden
            if (DebitActualTimeAccountTools.GetDebitActualFreeDayChangeByMinCountFreeDay(actualEntries.Select(e => e != null && e.HasArbeitszeit()
                                                                                       && e.Status == ts_DataDutyRoster.PlanningStatus.Plan).ToList(),
                i, settings, currentActualEntry.Date))

                return DebitActualTimeAccountTools.GetDebitActualChangeValue(currentActualEntry.WorkingMinutes, settings);


            return 0;
        }

        #endregion private

        #endregion Methods

        /// <summary>
        /// Merges a group of cast shifts into one span from the earliest start to the latest end,
        /// represented by the first performance activity or else the first activity; groups from
        /// GroupBy are never empty, so First always has an element.
        /// </summary>
        private class CastShiftByParent
        {
            public CastShiftByParent(IEnumerable<CastShift> cast)
            {
                Period = new Zeitraum(cast.Min(n => n.Start), cast.Max(n => n.End));
                Activity = cast.FirstOrDefault(n => n.Activity.ActivityType.IsPerformance)?.Activity ?? cast.First().Activity;
            }

            public ts_DataActivity Activity { get; }

            public Zeitraum Period { get; }
        }
    }
}
