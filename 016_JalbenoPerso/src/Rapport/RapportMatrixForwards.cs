/*
 * Builds report matrices for contracts up to a given date and answers carry-over (forward) queries
 * for time accounts and report columns from them. The static factory groups contracts by their
 * department's month value and picks a report period per group. It runs a RapportManager per group
 * and keys the resulting matrices by contract. Lookups find the matching column in that contract's
 * matrix and add up its forward parts. A contract with no matrix yields 0.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Perso.Print;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using DevExpress.Data.Extensions;
using System.Linq;
using System;

namespace Jalbeno.Perso.Rapport
{
    public class RapportMatrixForwards : IRapportForwards
    {
        /// <summary>
        /// Matrices keyed by contract; filled once in the constructor and only read afterwards.
        /// </summary>
        private readonly IDictionary<ts_DataContract, RapportMatrix> m_rm;

        private readonly IFormulaInformationRepository m_formulaInformationRepository;
        private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;

        private RapportMatrixForwards(IList<RapportMatrix> rm, IFormulaInformationRepository formulaInformationRepository, IActivityDepartmentInformationService activityDepartmentInformationService)
        {
            m_formulaInformationRepository = formulaInformationRepository;
            m_activityDepartmentInformationService = activityDepartmentInformationService;
            // ToDictionary throws if two matrices carry the same contract.
            m_rm = rm.ToDictionary(n => n.Contract, n => n);
        }

        public static RapportMatrixForwards GetRepportForwards([NotNull] IList<ts_DataContract> contracts, DateTime until,
                                                               IFormulaInformationRepository formulaInformationRepository,
                                                               IActivityDepartmentInformationService activityDepartmentInformationService,
                                                               IShiftService shiftService)
        {
            var month = new YearMonth(until);
            IList<RapportMatrix> rm = new List<RapportMatrix>(contracts.Count);
            // Artistic contracts are excluded, and groups with a null month key or a key in year
            // 1900 are dropped, so those contracts get no matrix and their forwards return 0.
            foreach (var group in
                contracts.Where(n => !n.OwnerGroup.IsArtistic)
                    .GroupBy(n => n.GetContractDepartment(month.GetDatePeriod(false))?.WorkArea.Department.MAYearMonth)
                    .Where(n => n.Key.HasValue && n.Key.Value.Year != 1900))
            {
                // If the department month is two months before the month of until, month2 lies one
                // month before it and the period runs from month2's first day to until; if the
                // department month is one month before or later, month2 is not earlier and the
                // period starts on the first day of until's month.
                var month2 = group.Key.Value.AddMonths(1);
                ReportPeriod rp;
                if (month2 < month)
                {
                    rp = new ReportPeriod(month2, new Zeitraum(month2.FirstDay, until));
                }
                else
                {
                    rp = new ReportPeriod(month, new Zeitraum(month.FirstDay, until));
                }
                var rapportManager = new RapportManager(rp, group.ToList(), formulaInformationRepository,
                    activityDepartmentInformationService, shiftService, default(RapportPrintSettings));
                rm.AddRange(rapportManager.Rapporte);
            }

            return new RapportMatrixForwards(rm, formulaInformationRepository, activityDepartmentInformationService);
        }

        [CanBeNull]
        public object GetCalculationInfoForwards(ts_DataContractDepartment contract, ts_DataTimeAccount account)
        {
            return null;
        }

        public double GetForward(ts_DataContractDepartment contract, ts_DataTimeAccount account)
        {
            RapportMatrix rm;
            if (m_rm.TryGetValue(contract.Contract, out rm))
            {
                // Aggregate accounts are composed from their component accounts' forwards instead
                // of being read from a single column.
                if (account.Formula == ts_DataTimeAccount.eFormula.Aggregat)
                {
                    return GetAggregatAccountForward(contract, account, rm.VisiblePeriod.Start);
                }
                // The column is matched by comparing each column's time account with == against
                // the requested account.
                var i = rm.Spalten.FindIndex(n => n.TimeAccount == account);
                return GetForward(contract, i);
            }
            return 0;
        }

        private double GetAggregatAccountForward(ts_DataContractDepartment contract, ts_DataTimeAccount account, DateTime dateForContractWorkingTime)
        {
            // Throws InvalidCastException if an aggregate account carries settings of another
            // type.
            var s = (AggregatAccountsSettings)account.Settings;
            double forward = 0;
            foreach (var item in s.AggregatAccount)
            {
                // Entries without an account contribute nothing.
                if (item.Account != null)
                {
                    // Calls the public GetForward, so nested aggregate accounts resolve
                    // recursively, each weighted via the contract's working minutes on the
                    // matrix's visible start date.
                    forward += AggregatAccountsSettings.GetValue(item,
                        contract.Contract.WorkingMinutesByDate(dateForContractWorkingTime, true),
                        GetForward(contract, item.Account));
                }
            }

            return forward;
        }

        public double GetForward(ts_DataContractDepartment contract, ts_DataRapportColumn col)
        {
            RapportMatrix rm;
            if (m_rm.TryGetValue(contract.Contract, out rm))
            {
                var i = rm.Spalten.FindIndex(n => n == col);
                return GetForward(contract, i);
            }
            return 0;
        }

        private double GetForward(ts_DataContractDepartment contract, int col)
        {
            RapportMatrix rm;
            if (m_rm.TryGetValue(contract.Contract, out rm))
            {
                // The forward is the matrix's own forward plus the column's available value plus
                // any stored month values of type Forward.
                var forward = rm.GetForward(col)
                              + rm.GetColumnAvailableValue(col);
                var values = rm.GetTimeAccountValues(col);
                // Values may be null; the null-conditional chain then yields null, which counts as
                // 0 below, and an empty sequence sums to 0.
                var oldForward = values?.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.Forward).Sum(n => n.DataValue);
                return forward + (oldForward ?? 0);
            }
            return 0;
        }
    }
}
