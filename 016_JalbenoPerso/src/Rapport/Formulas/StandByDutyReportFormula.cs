/*
 * Computes stand-by duty hours from the notes on a roster entry's work shifts. Each note is split
 * at '/', and every part that ts_DateTime.ParseTimeRange accepts becomes a time range on the
 * entry's date. CalculateValue splits these ranges with SplitByDay, adds the positive hours each
 * matching work-item predicate from the settings yields, and then applies the minimum and maximum
 * limits. The constructor also creates a HolidayRepository and stores the number-of-days flag for
 * the instance.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.Rapport.Formulas
{
    public class StandByDutyReportFormula : RapportFormeln
    {
        private readonly IHolidayRepository m_holidayRepository;
        private bool m_numberOfDays;

        public StandByDutyReportFormula([NotNull] ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, [NotNull] ts_DataContract contract, [NotNull] IDataDienstplanEintrag[] daten, bool numberofDays = false)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_holidayRepository = new HolidayRepository();
            m_numberOfDays = numberofDays;
        }

        public static double CalculateValue(IDataDienstplanEintrag dutyRosterEntry, [CanBeNull] IDataDienstplanEintrag nextDayDutyRosterEntry, StandByDutySettings settings, IHolidayRepository holidayRepository)
        {
            var shiftTimes = settings.WorkItemPredicates;
            var zeitraumList = ParseDutyEntryNotesForShiftTimes(dutyRosterEntry)
                .SelectMany(p => p.SplitByDay()).ToList();

            double minHours = settings.MinStandbyMinutes / 60.0;
            double maxHours = settings.MaxStandbyMinutes / 60.0;

            // Every range is tested against every predicate, so a range matched by two predicates
            // adds hours from both.
            double _value = 0.0;
            foreach (var zeitraum in zeitraumList)
            {
                foreach (var workTimePredicate in shiftTimes)
                {
                    // The holiday test uses the start of each split range and is skipped for
                    // predicates that need no holiday check; the next-day test gets the following
                    // day's entry, which may be null.
                    if (!workTimePredicate.IsHolidayCheckRequired || workTimePredicate.MatchesHolidayPredicates(zeitraum.Start, holidayRepository))
                    {
                        if (workTimePredicate.MatchesWorkedOnNextDayPredicate(nextDayDutyRosterEntry))
                        {
                            var hours = workTimePredicate.GetHours(zeitraum);

                            if (hours > 0)
                            {
                                _value += hours;
                            }
                        }
                    }
                }
            }

            // With MinStandbyMinutes 120, a total of exactly 2 hours returns 0, because the
            // minimum must be exceeded. MaxStandbyMinutes 0 sets no upper limit, but with 600 a
            // total of 10.5 hours returns 0 rather than 10.
            if ((_value <= minHours) || (maxHours > 0 && _value > maxHours))
            {
                return 0;
            }

            return _value;
        }

        public static IEnumerable<Zeitraum> ParseDutyEntryNotesForShiftTimes(IDataDienstplanEintrag dutyRosterEntry)
        {
            if (dutyRosterEntry == null)
                return Enumerable.Empty<Zeitraum>();
            // A null entry yields no ranges, and every shift note is parsed against the entry's
            // own date.
            return dutyRosterEntry.WorkShifts.SelectMany(n => ParseShiftTimes(dutyRosterEntry.Date, n.Note));
        }

        private static IEnumerable<Zeitraum> ParseShiftTimes(DateTime day, string timeAsText)
        {
            if (String.IsNullOrEmpty(timeAsText))
                return Enumerable.Empty<Zeitraum>();
            // Parts for which ParseTimeRange returns null are dropped, so one unreadable part does
            // not stop the others from yielding ranges.
            return timeAsText
                .Split('/')
                .Select(textPart => new { text = textPart, shiftValue = ts_DateTime.ParseTimeRange(textPart) })
                .Where(a => a.shiftValue != null)
                .Select(a => new Zeitraum(day, a.shiftValue.Item1, a.shiftValue.Item2));
        }
    }
}
