/*
 * Plans extra absence days for one performer over a period. Planning is either for a contract,
 * which also supplies the person and department, or for a person alone, in which case each new
 * absence looks up the contract valid on its day. The public CalculateNewAbsences runs each
 * planning parameter in descending priority. Each pass walks the period week by week, compares the
 * absence days already planned with the weekly target, and fills the gap through
 * CreateNewAbsencesForWeek, CreateNewAbsencesForDate and the cast-day or cast-free helpers, which
 * all end in GetNewAbsence. New absences pile up in NewAbsences and count as occupied days for
 * later passes, and Period may be widened in place, so the order of parameters matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataTypes.Enums;
using Jalbeno.DataClasses.Global; // For ts_evt.DataCache

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// Modell für die Planung von Abwesenheiten
    /// </summary>
    public class AbsencePlaningModel : IAbsencePlaningModel
    {

        /// <summary>
        /// Konstruktor für Vertrags-basierte Abwesenheitsplanung
        /// </summary>
        /// <param name="plannedAbsences"></param>
        /// <param name="casts"></param>
        /// <param name="possibleCasts"></param>
        /// <param name="contract"></param>
        /// <param name="period"></param>
        /// <param name="castFormulaTools"></param>
        public AbsencePlaningModel(List<ts_DataPersStatus> plannedAbsences,
                                  List<ts_DataCast> casts, List<PossibleCastDate> possibleCasts,
                                  ts_DataContract contract, Zeitraum period,
                                  CastFormulaTools castFormulaTools, ts_DataDepartment department, List<ts_DataPersStatus> blockingStatuses)
        {
            // Person is read from the contract, so contract must not be null; a null possibleCasts
            // list becomes an empty one, while the other lists are stored as given.
            Casts = casts;
            PossibleCastDates = possibleCasts ?? new List<PossibleCastDate>();
            PlannedAbsences = plannedAbsences;
            Contract = contract;
            Person = contract.Person;
            Period = period;
            NewAbsences = new List<ts_DataPersStatus>();
            CastFormulaTools = castFormulaTools;
            Department = department;
            BlockingStatuses = blockingStatuses;
        }

        /// <summary>
        /// Konstruktor für Personen-basierte Abwesenheitsplanung
        /// </summary>
        /// <param name="plannedAbsences"></param>
        /// <param name="perCasts"></param>
        /// <param name="possibleCasts"></param>
        /// <param name="personal"></param>
        /// <param name="period"></param>
        /// <param name="castFormulaTools"></param>
        public AbsencePlaningModel(List<ts_DataPersStatus> plannedAbsences,
                                  List<ts_DataCast> perCasts, List<PossibleCastDate> possibleCasts,
                                  ts_DataPerson personal, Zeitraum period,
                                  CastFormulaTools castFormulaTools, List<ts_DataPersStatus> blockingStatuses)
        {
            // Contract and Department stay null here, so GetNewAbsence resolves a contract for
            // each day from the person instead.
            Casts = perCasts;
            PossibleCastDates = possibleCasts ?? new List<PossibleCastDate>();
            PlannedAbsences = plannedAbsences;
            Person = personal;
            Period = period;
            NewAbsences = new List<ts_DataPersStatus>();
            CastFormulaTools = castFormulaTools;
            BlockingStatuses = blockingStatuses;
        }

        /// <summary>
        /// Bereits geplante Abwesenheit
        /// </summary>
        public IList<ts_DataPersStatus> PlannedAbsences { get; }

        /// <summary>
        /// Statuses that only mark a day as occupied: CreateNewAbsencesForDate treats them like
        /// existing absences, but they never count toward a week's total.
        /// </summary>
        public IList<ts_DataPersStatus> BlockingStatuses { get;  }

        /// <summary>
        /// Neu hinzugefügt Abwesenheiten, die von der Methode CalculateNewAbsences berechet wurden
        /// </summary>
        public IList<ts_DataPersStatus> NewAbsences { get; set; }

        /// <summary>
        /// Essenseinsätze eines per Vertrag eingeteilten Performers
        /// </summary>
        public IList<ts_DataCast> Casts { get; }

        /// <summary>
        /// Essenzeinsätze eines auf Personenbasierten Performers
        /// </summary>
        public IList<PossibleCastDate> PossibleCastDates { get; }

        /// <summary>
        /// Zeitraum in dem die Abwesenheit berechnet werden sollen
        /// </summary>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// Id des Abwesenheiten zugrunde liegenden Vertrags
        /// </summary>
        public int ContractId => Contract.ContractId;

        /// <summary>
        /// Null when the person-based constructor was used.
        /// </summary>
        private ts_DataContract Contract { get; }

        /// <summary>
        /// Person, welche eingeteilt werden soll
        /// 
        /// </summary>
        public ts_DataPerson Person { get; }

        public CastFormulaTools CastFormulaTools { get; }

        public ts_DataDepartment Department { get; }



        /// <summary>
        /// Higher Priority values run first; because NewAbsences and a widened Period carry over
        /// between passes, a lower-priority parameter sees the days already taken by higher ones.
        /// NewAbsences is not cleared here, so repeated calls add to earlier results.
        /// </summary>
        public void CalculateNewAbsences(AbsenceCalculationSettings parameter, Date fixDate)
        {
            foreach (AbsencePlaningParameter planingParameter in parameter.PlaningParameters.OrderByDescending(n => n.Priority))
            {
                CalculateNewAbsences(planingParameter, fixDate);
            }
        }

        private void CalculateNewAbsences(AbsencePlaningParameter planingParameter, Date fixDate)
        {
            float preValue;

            if ((AbsencePlaningModes)planingParameter.PlaningModeValue == AbsencePlaningModes.None)
                return;

            // Widening replaces Period itself, so it stays widened for every later parameter and
            // call; both ends move only when the end is not already a Sunday.
            if (planingParameter.ExtendPeriodToWholeWeeks)
            {
                if (Period.End.DayOfWeek != DayOfWeek.Sunday)
                {
                    Period = Period.ExtendTo(Period.End.GetNextWeekday(DayOfWeek.Sunday));
                    Period = Period.ExtendTo(Period.Start.GetLastWeekday(DayOfWeek.Monday));
                }
            }

            // numWeeks sizes the count array and bounds the week loop below.
            int numWeeks = Period.GetOverlapWeeks();

            ts_DataAZTypen absenceReason = planingParameter.StatusTyp;
            ts_DataAZTypen optionalAbsenceReason = planingParameter.OptionalStatusTyp;

            // Weeks run Monday to Sunday, starting from the Monday that GetLastWeekday gives for
            // Period.Start; start and end advance seven days per loop pass.
            DateTime start = Period.Start.GetLastWeekday(DayOfWeek.Monday);
            DateTime end = start.AddDays(6);

            // Only the total of these per-week counts is used, for the early exit below.
            float[] plannedWeekAbsences = GetWeekAbsenceCounts(planingParameter.StatusTyp, planingParameter.OptionalStatusTyp, numWeeks, start);

            // Modes up to SimpleMinimum aim for DayCount days a week; higher modes aim for all
            // seven days.
            float planingCount = (AbsencePlaningModes)planingParameter.PlaningModeValue <= AbsencePlaningModes.SimpleMinimum ? planingParameter.DayCount : 7;

            // Modes below SimpleMinimum are judged over the whole period: with DayCount 2 over 4
            // weeks, 8 or more already planned days mean nothing is added, even if single weeks
            // are short.
            if ((AbsencePlaningModes)planingParameter.PlaningModeValue < AbsencePlaningModes.SimpleMinimum &&
                 plannedWeekAbsences.Sum() >= numWeeks * planingParameter.DayCount)
            {
                return;
            }

            // preValue carries the surplus or shortfall from week to week; GetPreValue starts it
            // at zero.
            preValue = GetPreValue(planingParameter);

            for (int i = 0; i < numWeeks; i++)
            {
                Zeitraum currentWeek = new Zeitraum(start, end);

                DateTime? preferredDate = null;

                // The fixed date is only tried in the week that contains it.
                if (currentWeek.ContainsDate(fixDate.ToDateTime()))
                    preferredDate = fixDate.ToDateTime();

                // Counts only days of already planned absences of the two parameter types that
                // fall inside this week; absences created earlier in this run and blocking
                // statuses are not counted.
                float weekAbsenceDays = PlannedAbsences.Where(n => n.StatusTyp == absenceReason || n.StatusTyp == optionalAbsenceReason)
                                                       .Sum(n => (float)n.GetOverlappingDaysByDatePeriod(currentWeek));

                // The last week is clipped to the period end, so the backward walk in
                // CreateNewAbsencesForWeek starts on a day inside Period.
                if (!Period.ContainsDate(end, false) && currentWeek.End > Period.End)
                    currentWeek.End = Period.End;

                // The target is the weekly count plus the carry-over; weeks that already reach it
                // are skipped and leave preValue unchanged.
                if (weekAbsenceDays < planingCount + preValue)
                {
                    CreateNewAbsencesForWeek(currentWeek, ref weekAbsenceDays, planingCount, planingParameter, ref preValue, preferredDate);
                }

                start = start.AddDays(7);
                end = start.AddDays(6);
            }
        }

        /// <summary>
        /// Always yields zero, so each pass starts without carry-over.
        /// </summary>
        private float GetPreValue(AbsencePlaningParameter planingParameter)
        {
            return 0;
        }

        /// <summary>
        /// Fills one week in three steps: days after premieres, then the preferred date, then
        /// remaining days walking back from the week end. weekAbsenceDays grows through the
        /// helpers' ref parameters, and at the end preValue absorbs the difference from
        /// planingCount: with planingCount 2 and 3 days reached, preValue drops by 1, so the next
        /// week needs one day less.
        /// </summary>
        private void CreateNewAbsencesForWeek(Zeitraum currentWeek, ref float weekAbsenceDays, float planingCount, AbsencePlaningParameter parameter, ref float preValue, DateTime? preferredDate)
        {
            DateTime currentDate = currentWeek.End;

            float moral = preValue + planingCount;

            // The week is widened two days back so a premiere on the previous weekend still
            // counts; the same filter is repeated below to collect the matches.
            if (parameter.PlanAfterPremiere &&
                Casts.Any(c => c.Activity.ActivityType.IsPremiere &&
                          currentWeek.ExtendTo(currentWeek.Start.AddDays(-2))
                                     .OverlapsWith(c.Period, PeriodComparisonType.NotEqualDays)))
            {
                var premieres = Casts.Where(c => c.Activity.ActivityType.IsPremiere &&
                                          currentWeek.ExtendTo(currentWeek.Start.AddDays(-2))
                                                     .OverlapsWith(c.Period, PeriodComparisonType.NotEqualDays)).ToArray();

                foreach (var premiere in premieres)
                {
                    // Plans the day after the premiere, moved one day further when GetVal of that
                    // weekday is 0; a date outside the current week is skipped.
                    var toglocalTime = premiere.Start.Date.AddDays(1);

                    if (toglocalTime.DayOfWeek.GetVal() == 0)
                        toglocalTime = toglocalTime.AddDays(1);

                    if (currentWeek.ContainsDate(toglocalTime))
                    {
                        // Only performance-like casts block this date. The limit is the total
                        // before this date plus the number of premieres, not the weekly target, so
                        // premiere days can push the week past it; preValue later offsets that.
                        CreateNewAbsencesForDate(ref weekAbsenceDays, parameter, toglocalTime, weekAbsenceDays + premieres.Length, true, false);
                    }
                }
            }

            // The fixed date leaves PossibleCastDates out but honours all contract casts, and is
            // only tried while the target is still open.
            if (preferredDate != null && weekAbsenceDays < moral)
            {
                CreateNewAbsencesForDate(ref weekAbsenceDays, parameter, preferredDate.Value, moral, ignoreReheasals: false, true);
            }

            // Walks backwards from the week end until the target is reached or the date leaves
            // Period; the walk does not stop at the week's Monday, so a short week can take days
            // from earlier weeks. Dates already holding absences, including ones just created,
            // only receive free half-days.
            while (weekAbsenceDays < moral && Period.ContainsDate(currentDate, false))
            {
                CreateNewAbsencesForDate(ref weekAbsenceDays, parameter, currentDate, moral);

                currentDate = currentDate.AddDays(-1);
            }

            preValue -= (weekAbsenceDays - planingCount);
        }

        /// <summary>
        /// Decides what fits on one date: a date without casts goes to the cast-free rules, and a
        /// date with casts gets at most half-day absences, only when AllowHalfDays is set.
        /// ignoreReheasals limits blocking casts to performance-like activities; ignoreBasicCast
        /// leaves PossibleCastDates out even when UseBasicCast is on.
        /// </summary>
        private void CreateNewAbsencesForDate(ref float weekAbsenceDays, AbsencePlaningParameter parameter,
                                              DateTime currentDate, float weekPlaningCount, bool ignoreReheasals = false, bool ignoreBasicCast = false)
        {
            // Vertraglich eingeteilte Essenzen
            IEnumerable<IAppointment> currentCasts =
                Casts.Where(n => n.Start.Date == currentDate.Date && (!ignoreReheasals || n.Activity.ActivityType.IsLikePerformance));

            // Frisch eingeteilte Essenzen aus der PossibleCastDate
            if (!ignoreBasicCast && parameter.UseBasicCast)
                currentCasts = currentCasts.Union(PossibleCastDates.Where(n => n.Activity?.Start.Date == currentDate.Date && (!ignoreReheasals || n.Activity.ActivityType.IsLikePerformance)).Select(n => n));

            // Planned absences, new absences and blocking statuses on the date all count as
            // occupied, whatever their status type; Union drops entries that appear in more than
            // one list.
            var currentAbsences = PlannedAbsences.Where(p => p.Period.ContainsDate(currentDate))
                                     .Union(NewAbsences.Where(p => p.Period.ContainsDate(currentDate))
                                     .Union(BlockingStatuses.Where(b => b.Period.ContainsDate(currentDate))));

            var castArray = currentCasts as IAppointment[] ?? currentCasts.ToArray();

            if (!castArray.Any())
            {
                CreateCastFreeDayAbsence(ref weekAbsenceDays, weekPlaningCount, parameter, currentAbsences, currentDate);
            }
            else
            {
                if (parameter.AllowHalfDays)
                {
                    CreateCastDayAbsence(ref weekAbsenceDays, parameter, castArray, currentAbsences, currentDate);
                }
            }
        }

        /// <summary>
        /// Splits the day at 14:00. If every cast starts at 14:00 or later and nothing occupies
        /// 00:00 to 14:00, the date gets EarlyStatusTyp; otherwise, if every cast ends by exactly
        /// 14:00 and 14:00 to midnight is free, it gets LateStatusType. A cast from 19:00 to 22:00
        /// yields an early absence, one from 10:00 to 14:00 a late one, and one from 11:00 to 16:00
        /// none.
        /// </summary>
        private void CreateCastDayAbsence(ref float weekAbsenceDays, AbsencePlaningParameter parameter, IEnumerable<IAppointment> currentCasts,
                                          IEnumerable<IAppointment> currentAbsences, DateTime currentDate)
        {
            var castArray = currentCasts as IAppointment[] ?? currentCasts.ToArray();
            var absenceArray = currentAbsences as IAppointment[] ?? currentAbsences.ToArray();

            if (castArray.All(c => c.Start.Hour >= 14) && absenceArray.All(n => n.Period.OverlapsMinutesWith(new Zeitraum(currentDate, new TimeRange(0, 14 * 60))) == 0))
            {
                var statusTyp = parameter.EarlyStatusTyp;

                weekAbsenceDays += GetNewAbsence(currentDate, statusTyp, parameter.StatusStatus);
            }
            else if (castArray.All(c => c.End.Hour < 14 || (c.End.Hour == 14 && c.End.Minute == 0)) && absenceArray.All(n => n.Period.OverlapsMinutesWith(new Zeitraum(currentDate, new TimeRange(14 * 60, 24 * 60))) == 0) )
            {
                var statusTyp = parameter.LateStatusType;

                weekAbsenceDays += GetNewAbsence(currentDate, statusTyp, parameter.StatusStatus);
            }
        }

        /// <summary>
        /// On a date with no absence, AllowHalfDays first adds StatusTyp, then OptionalStatusTyp,
        /// or DayStatusTyp when that is null, follows while the total is below planingCount. A date
        /// that already holds an absence gets only half-days, and only with AllowHalfDays: early if
        /// nothing touches 00:00 to 14:00, late if nothing touches 14:00 to 24:00, each checked
        /// separately.
        /// </summary>
        private void CreateCastFreeDayAbsence(ref float weekAbsenceDays, float planingCount, AbsencePlaningParameter parameter, IEnumerable<IAppointment> currentAbesences, DateTime currentDate)
        {
            var absences = currentAbesences as IAppointment[] ?? currentAbesences.ToArray();
            if (!absences.Any())
            {
                if (parameter.AllowHalfDays)
                {
                    weekAbsenceDays += GetNewAbsence(currentDate, parameter.StatusTyp, parameter.StatusStatus);
                }

                if (weekAbsenceDays < planingCount)
                {
                    weekAbsenceDays += GetNewAbsence(currentDate, parameter.OptionalStatusTyp ?? parameter.DayStatusTyp, parameter.StatusStatus);
                }
            }
            else
            {
                if (parameter.AllowHalfDays)
                {
                    if (absences.All(n => n.Period.OverlapsMinutesWith(new Zeitraum(currentDate, new TimeRange(0, 14 * 60))) == 0))
                    {
                        weekAbsenceDays += GetNewAbsence(currentDate, parameter.EarlyStatusTyp, parameter.StatusStatus);
                    }

                    if (absences.All(n => n.Period.OverlapsMinutesWith(new Zeitraum(currentDate, new TimeRange(14 * 60, 24 * 60))) == 0))
                    {
                        weekAbsenceDays += GetNewAbsence(currentDate, parameter.LateStatusType, parameter.StatusStatus);
                    }
                }
            }
        }

        /// <summary>
        /// A null status type adds nothing and returns 0, so unset optional types of the parameter
        /// are skipped. The new absence covers only currentDate and takes the stored contract, or,
        /// in person-based planning, the person's contract for that day. Its Days value is what the
        /// week counter grows by, and StatusStatus is set only for a non-null value above zero.
        /// </summary>
        private float GetNewAbsence(DateTime currentDate, [CanBeNull] ts_DataAZTypen parameterStatusTyp, eStatusStatus? parameterStatusStatus)
        {
            if (parameterStatusTyp == null)
                return 0;

            var newAbsence = ts_evt.DataCache.GetDataNew<ts_DataPersStatus_C, ts_DataPersStatus>();

            newAbsence.Contract = Contract ?? Person.GetContract(new Zeitraum(currentDate, 1), false);
            newAbsence.Person = Person ?? Contract.Person;
            newAbsence.Start = currentDate;
            newAbsence.End = currentDate;
            newAbsence.StatusTyp = parameterStatusTyp;

            if (parameterStatusStatus != null && parameterStatusStatus > 0)
                newAbsence.StatusStatus = parameterStatusStatus.Value;

            NewAbsences.Add(newAbsence);

            return (float)newAbsence.Days;
        }

        /// <summary>
        /// Each slot sums the full Days of planned absences of either type whose start falls in
        /// that slot's calendar week number, counted up from start's week; an absence running into
        /// the next week counts entirely in its starting week.
        /// </summary>
        private float[] GetWeekAbsenceCounts(ts_DataAZTypen planingParameterStatusTyp, ts_DataAZTypen planingParameterOptionalStatusTyp, int numWeeks, DateTime start)
        {
            float[] weekCounts = new float[numWeeks];

            var week = start.GetKWfromDate();

            for (int i = 0; i < numWeeks; i++)
            {
                weekCounts[i] = PlannedAbsences.Where(n => ( n.StatusTyp == planingParameterStatusTyp || 
                                                           n.StatusTyp == planingParameterOptionalStatusTyp ) &&
                                                          n.Start.GetKWfromDate() == week)
                                               .Sum(n => (float)n.Days);
                week++;
            }

            return weekCounts;
        }
    }
}
