using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    /// <summary>
    /// The balances of the person-status converter. A status's category is the time account of its status type (the
    /// account its days are booked on); canceled and rejected statuses count for nothing. Approved are the confirmed
    /// statuses, requested the unconfirmed ones (inquiry, request, conditional approval).
    /// </summary>
    public class PersStateService : IPersStateService
    {
        /// <summary>
        /// The year is the year-close period of the account containing the status's start (else its calendar year), as
        /// the time-account balances take it (<see cref="DienstplanSummenListe"/>); entitlement and carried forward are
        /// the account's month values of the status's contract (else the person's primary contract) in that year. The
        /// days are those of the given statuses in the year: in total, up to the end of the period and up to the end of
        /// the status.
        /// </summary>
        public PersStatusEntitlement GetStatusEntitlementByStatus(IEnumerable<ts_DataPersStatus> allPersStatus, ts_DataPersStatus persStatus, Zeitraum period)
        {
            var result = new PersStatusEntitlement();
            var account = persStatus.StatusTyp?.TimeAccount;
            var year = new Zeitraum(new DateTime(persStatus.StartDate.Year, 1, 1), new DateTime(persStatus.StartDate.Year, 12, 31));
            var contract = persStatus.Contract ?? persStatus.Person?.GetContract(persStatus.Period, true);
            if (account != null && contract != null)
            {
                var department = contract.GetContractDepartment(persStatus.StartDate)?.WorkArea?.Department;
                var closePeriod = DienstplanSummenListe.YearClosePeriodAt(department, account, persStatus.StartDate);
                if (closePeriod != null)
                    year = closePeriod.PeriodMonth.GetPeriod(account.IsMonthWeekPeriod);
                var sum = new DienstplanSummenListe(department, new[] { contract }, new[] { account }, year).GetSum(contract, account).TimeAccountSum;
                result.AnnualEntitlement = sum.Annual;
                result.AnnualForward = sum.Forward;
            }

            var statuses = SameCategory(allPersStatus, persStatus).ToList();
            var approved = statuses.Where(n => !n.IsUnconfirmed).ToList();
            var requested = statuses.Where(n => n.IsUnconfirmed).ToList();
            result.ApprovedDaysTotal = DaysUntil(approved, year, year.End);
            result.RequestedDaysTotal = DaysUntil(requested, year, year.End);
            result.ApprovedDaysToDate = DaysUntil(approved, year, period.End);
            result.RequestedDaysToDate = DaysUntil(requested, year, period.End);
            result.ApprovedDaysToStatusEnd = DaysUntil(approved, year, persStatus.End);
            return result;
        }

        /// <summary>The days of the given statuses of the person and category (not canceled) up to the end of the day.</summary>
        public double GetScheduledDayUntilByCategory(IEnumerable<ts_DataPersStatus> allPersStatus, ts_DataPersStatus persStatus, DateTime until)
            => SameCategory(allPersStatus, persStatus).Where(n => n.StartDate <= until.Date)
                .Sum(n => n.GetOverlappingDaysByDateTimePeriode(new Zeitraum(n.StartDate, until.Date)));

        private static IEnumerable<ts_DataPersStatus> SameCategory(IEnumerable<ts_DataPersStatus> allPersStatus, ts_DataPersStatus persStatus)
            => allPersStatus.Where(n => n.PersonId == persStatus.PersonId && !n.IsCanceled && n.StatusTyp?.TimeAccountId == persStatus.StatusTyp?.TimeAccountId);

        /// <summary>The statuses' days in the year up to the end of the day (none before the year).</summary>
        private static double DaysUntil(IEnumerable<ts_DataPersStatus> statuses, Zeitraum year, DateTime until)
        {
            var end = until.Date < year.End.Date ? until.Date : year.End.Date;
            if (end < year.Start.Date)
                return 0;
            var span = new Zeitraum(year.Start.Date, end);
            return statuses.Sum(n => n.GetOverlappingDaysByDateTimePeriode(span));
        }
    }
}
