/*
 * Computes, for one month and a set of departments, how much of a time account's balance each
 * contract moves into another time account. LoadData builds one TimeAccountTransferDataModel per
 * contract from that month's report matrices, and LoadTransfer then overlays the transfer figures
 * already stored as month values. Setting TransferTimeAccount reruns LoadTransfer, so the models
 * always reflect the selected target account. SaveTimeAccount writes or updates a single manual
 * month value. DoVirtualMonthClose runs month closes for departments that lag behind the month,
 * but only when at most MaxMonth months would be covered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Rapport;
using Date = Jalbeno.Framework.Tools.Date;
using PeriodTypens = Jalbeno.DataClasses.Perso.PeriodTypens;

namespace Jalbeno.Perso.Management
{
    public class TimeAccountManager
    {
        private readonly IList<ts_DataDepartment> m_departments;
        private readonly ts_DataTimeAccount m_timeAccount;
        private ts_DataTimeAccount m_transferTimeAccount;
        private readonly YearMonth m_yearMonth;
        private readonly PeriodMonth m_closePeriod;
        private readonly List<TimeAccountTransferDataModel> m_data;
        readonly IFormulaInformationRepository m_formulaInformationRepository;
        readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;
        readonly IShiftService m_shiftService;

        public bool IsEditable { get; }

        /// <summary>
        /// True when the close period is not completed, or when this month is its end month and no
        /// completed period follows it; in either case the current user also needs write rights on
        /// the department's owner group.
        /// </summary>
        private bool IsPeriodEditable([NotNull] ts_DataYearClosePeriod close)
        {
            return (close.CloseState != ts_DataYearClosePeriod.CloseStateTypes.Completed ||
                    (m_yearMonth == close.BisYearMonth
                     && (close.NextPeriod == null || close.NextPeriod.CloseState != ts_DataYearClosePeriod.CloseStateTypes.Completed)))
                   && ts_DataTimeAccountMonthValue_C.CanCurrentUserWrite(close.Department.OwnerGroup);
        }

        public bool IsLastMonthOfPeriod
        {
            get
            {
                return m_closePeriod.End == m_yearMonth;
            }
        }

        /// <summary>
        /// Upper limit on the months a virtual close may span; TooManyMonthesToClose and
        /// DoVirtualMonthClose both compare against it.
        /// </summary>
        const int MaxMonth = 12;

        [NotNull]
        public ts_DataTimeAccount TimeAccount => this.m_timeAccount;

        [CanBeNull]
        public ts_DataTimeAccount TransferTimeAccount
        {
            get => this.m_transferTimeAccount;
            // Assigning the account reloads the transfer values of every model at once, so
            // assigning null also clears the figures for the previous target.
            set
            {
                this.m_transferTimeAccount = value;
                this.LoadTransfer();
            }
        }

        public YearMonth Month => this.m_yearMonth;

        [NotNull]
        public List<TimeAccountTransferDataModel> Data => this.m_data;

        public bool HasNoPeriod => this.m_closePeriod.IsEmpty;

        void LoadTransfer()
        {
            // With no models there is nothing to match, so no month values are queried.
            if(this.Data.Count > 0)
            {
                var dba = ts_evt.aktConnection;

                var dDataCur = new TimeAccountFilter
                               {
                                   Contracts = this.Data.Select(n => n.Contract),
                                   TimeAccounts = [this.m_timeAccount],
                                   PeriodMonth = [new PeriodTypens { Type = [ts_DataTimeAccountMonthValue.eZmType.Solde], PeriodMonth = new PeriodMonth(this.m_yearMonth, 1) }]
                               };

                // Solde entries of the main account for this month, grouped per contract so that
                // each model can look up its own entries.
                var dDict = new ts_DataTimeAccountMonthValue_C(dba, dDataCur).GroupBy(n => n.ContractId).ToDictionary(n => n.Key, n => n.ToList());

                if(this.m_transferTimeAccount != null)
                {
                    var dba2 = ts_evt.aktConnection;

                    // The other side of a transfer is read from the following month, as
                    // Consumption entries on the target account.
                    var dDataTransfer = new TimeAccountFilter
                                        {
                                            Contracts = this.Data.Select(n => n.Contract),
                                            TimeAccounts = [this.m_transferTimeAccount],
                                            PeriodMonth = [new PeriodTypens { Type = [ts_DataTimeAccountMonthValue.eZmType.Consumption], PeriodMonth = new PeriodMonth(this.m_yearMonth.AddMonths(1), 1) }]
                                        };

                    var dTransferDict = new ts_DataTimeAccountMonthValue_C(dba2, dDataTransfer).GroupBy(n => n.ContractId).ToDictionary(n => n.Key, n => n.ToList());

                    foreach(var dDataModel in this.Data)
                    {
                        // Values are reset first so that a contract with no stored entries shows
                        // zero rather than a figure left from the previously selected account.
                        dDataModel.InitOtherAccountValue(0);
                        dDataModel.InitTransferToResult(0);
                        dDataModel.InitOtherTransferToResults(0);

                        if(dTransferDict.TryGetValue(dDataModel.Contract.ContractId, out var dosList))
                        {
                            // Only consumption that came from the main account counts; entries
                            // sourced from other accounts on the target are ignored.
                            dDataModel.InitOtherAccountValue(dosList.Where(n => n.FromDifferentTimeAccount == this.m_timeAccount).Sum(n => n.DataValue));
                            dDataModel.UnitTransferAccount = this.m_transferTimeAccount.Unit;
                        }

                        if(dDict.TryGetValue(dDataModel.Contract.ContractId, out var vosList))
                        {
                            // Stored Solde entries are summed and negated, so entries of -8 and -2
                            // aimed at the selected account show a transfer of 10; entries aimed
                            // elsewhere go to the other-transfers total.
                            dDataModel.InitTransferToResult(vosList.Where(n => n.ToDifferentTimeAccount == this.TransferTimeAccount).Sum(n => n.DataValue) * -1);
                            dDataModel.InitOtherTransferToResults(vosList.Where(n => n.ToDifferentTimeAccount != this.TransferTimeAccount).Sum(n => n.DataValue) * -1);
                            dDataModel.UnitTransferAccount = this.m_transferTimeAccount.Unit;
                        }
                    }
                }
                else
                {
                    foreach(var dDataModel in this.Data)
                    {
                        dDataModel.InitOtherAccountValue(0);
                        dDataModel.InitTransferToResult(0);
                        // With no target, TransferTimeAccount is null, so every Solde entry that
                        // names some target account counts as another transfer, and entries
                        // without a target are left out.
                        dDataModel.InitOtherTransferToResults(dDict.TryGetValue(dDataModel.Contract.ContractId, out var vars) ? vars.Where(n => n.ToDifferentTimeAccount != this.TransferTimeAccount).Sum(n => n.DataValue) * -1 : 0);
                    }
                }
            }
        }

        public bool HasChanges => this.Data.Any(n => n.IsDirty);

        private void SaveTimeAccount(List<ts_DataTimeAccountMonthValue> Arbeitszeit, ts_DataContract contract, YearMonth month, double value, ts_DataTimeAccount account,
                                     ts_DataTimeAccount? toDifferentAccount, ts_DataTimeAccount? fromDifferentAccount,
                                     ts_DataTimeAccountMonthValue.eZmType type)
        {
            // An existing entry must match month, account, type and both the source and target
            // accounts.
            var monthValue = Arbeitszeit.FirstOrDefault(n =>
                n.YearMonth == month && n.TimeAccount == account && n.ZmType == type && n.FromDifferentTimeAccount == fromDifferentAccount && n.ToDifferentTimeAccount == toDifferentAccount
            );

            // A record is created only for a non-zero value; a zero with no record writes nothing,
            // while a zero on an existing record overwrites it with 0.
            if(monthValue == null && value != 0)
            {
                monthValue = ts_evt.DataCache.GetDataNew<ts_DataTimeAccountMonthValue_C, ts_DataTimeAccountMonthValue>();

                monthValue.YearMonth = month;

                monthValue.Contract = contract;

                monthValue.TimeAccount = account;

                monthValue.ZmType = type;

                // Solde records carry the target account, Gutschrift and Consumption records carry
                // the source account, and any other type gets neither.
                if( type == ts_DataTimeAccountMonthValue.eZmType.Solde )
                {
                    monthValue.ToDifferentTimeAccount = toDifferentAccount;
                }
                else if( type.EqualsAny(ts_DataTimeAccountMonthValue.eZmType.Gutschrift,
                                        ts_DataTimeAccountMonthValue.eZmType.Consumption) )
                {
                    monthValue.FromDifferentTimeAccount = fromDifferentAccount;
                }
            }

            if(monthValue != null)
            {
                // Every saved value, new or existing, is flagged as manual before it is stored.
                monthValue.IsManualEntry = true;

                monthValue.DataValue = value;

                monthValue.Save();
            }
        }

        private List<TimeAccountTransferDataModel> LoadData()
        {
            // The report matrices are built once for the month, and each contract below looks up
            // its own matrix in this dictionary.
            var rapporte = GetRapportMatricesForMonth();

            var dFilter = new ContractFilter
                          {
                              Period = this.m_yearMonth.GetZeitraum(false),
                              Departments = this.m_departments,
                              PreLoadingData = ContractFilter.PreLoading.WithCostAccountingGroupsAndAssets
                          };

            // Contracts of the given departments that fall within the month, loaded together with
            // cost accounting groups and assets.
            var contracts = new ts_DataContract_C(ts_evt.aktConnection, dFilter);

            contracts.LoadPersonen();

            // Rows are sorted by the sort key of each contract's department in this month.
            return new List<TimeAccountTransferDataModel>(
                contracts.OrderBy(n => n.GetContractDepartment(m_yearMonth.GetDatePeriod(false))?.SortKey)
                         .Select(contract => CreateAccountTransferDataModelByRapportMatrix(contract, rapporte.GetOrDefault(contract))));
        }

        TimeAccountTransferDataModel CreateAccountTransferDataModelByRapportMatrix(ts_DataContract contract, RapportMatrix matrix)
        {
            // The first report column whose effective time account is the managed account supplies
            // the figures for this contract.
            var c = matrix.Spalten.FirstOrDefault(n => n.EffectivTimeAccount == m_timeAccount);

            // A contract with no such column still gets a row, with every value set to zero.
            if( c == null )
            {
                return EmptyTransferModel(contract, matrix);
            }

            var index = GetIndexOfRapportColumn(matrix, c);

            var result = matrix.CalculateColumnValue(index);

            var forward = matrix.GetForward(index);

            if( result == null )
            {
                return EmptyTransferModel(contract, matrix);
            }

            // The input value adds the amount carried forward to the column input, so an input of
            // 5 with a forward of 3 gives 8.
            var model = new TimeAccountTransferDataModel(contract, Date.FromDateTime(matrix.VisiblePeriod.Start), result.ColumnInputValue + forward, result.PayOutAfterFactorValue, result.PayOutBeforeFactorValue, result.ColumnOutputValue, result.OutgoingTransferToValue, 0d, c.Factor, result.OtherTimeAccountValue);
            return model;
        }

        private static TimeAccountTransferDataModel EmptyTransferModel(ts_DataContract contract, RapportMatrix matrix)
        {
            return new TimeAccountTransferDataModel(contract, Date.FromDateTime(matrix.VisiblePeriod.Start), 0, 0, 0, 0, 0, 0, 0, 0);
        }

        int GetIndexOfRapportColumn(RapportMatrix matrix, ts_DataRapportColumn sourceColumn)
        {
            // The search is linear and compares RapportColumnId values, returning -1 when no
            // column matches.
            for(var c = 0;c < matrix.Spalten.Length;c++)
            {
                if(matrix.Spalten[c].RapportColumnId == sourceColumn.RapportColumnId)
                {
                    return c;
                }
            }

            return -1;
        }

        public bool TooManyMonthesToClose
        {
            get
            {
                // A null period means no department lags behind the month, so there is nothing to
                // close.
                var period = ClosurePeriod();

                if(period != null)
                {
                    if(period.Value.GetTotalMonth() > MaxMonth)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public ts_DataTimeAccount DefaultTransferTimeAccount { get; set; }

        /// <summary>
        /// A department counts as open when its MAYearMonth lies before the managed month.
        /// </summary>
        List<ts_DataDepartment> OpenDepartments() => this.m_departments.Where(n => n.MAYearMonth < this.m_yearMonth).ToList();

        private PeriodMonth? ClosurePeriod(List<ts_DataDepartment> open = null)
        {
            open ??= OpenDepartments();

            // The period runs from the earliest MAYearMonth among the open departments up to the
            // managed month, and it is null when the list is empty.
            return open.Count == 0 ? null : new PeriodMonth(open.Min(n => n.MAYearMonth), this.m_yearMonth);
        }

        private void DoVirtualMonthClose()
        {
            var openDepartments = OpenDepartments();

            var closePeriod = ClosurePeriod(openDepartments);

            if(closePeriod == null)
            {
                return;
            }

            // Spans over MaxMonth are skipped without any message; TooManyMonthesToClose lets
            // callers detect this case beforehand.
            if(closePeriod.Value.GetTotalMonth() > MaxMonth)
            {
                return;
            }

            // Months are closed one after another, each with its own report manager for the
            // contracts of the open departments in that month.
            foreach(var month in closePeriod.Value.GetMonthList())
            {
                var manager = new MonatsabschlussManager(
                    new RapportManager(new ReportPeriod(month), RapportManager.GetContractsByDepartments(openDepartments, month),
                        m_formulaInformationRepository, m_activityDepartmentInformationService, m_shiftService)
                    , month);

                // Departments already closed through the end of this month are left out, so each
                // department is closed only for the months it still lacks.
                manager.DoAbschluss(openDepartments.Where(n => n.MonthClosedUntil < month.LastDay).ToList(), true);
            }
        }

        Dictionary<ts_DataContract, RapportMatrix> GetRapportMatricesForMonth()
        {
            var dRapportManager = new RapportManager
                           (
                            new ReportPeriod(this.m_yearMonth),
                            RapportManager.GetContractsByDepartments(this.m_departments, this.m_yearMonth),
                            this.m_formulaInformationRepository,
                            this.m_activityDepartmentInformationService,
                            this.m_shiftService
                           );

            // Reports are keyed by contract, so two reports for the same contract would make
            // ToDictionary throw.
            return dRapportManager.Rapporte.ToDictionary(n => n.Contract);
        }

        private bool IsMatchingClosePeriod(ts_DataYearClosePeriod n)
        {
            // A period matches only if it has the account's year close type and contains the
            // managed month.
            if(n.YearCloseType == this.m_timeAccount.YearCloseType)
            {
                return n.PeriodMonth.Contains(this.m_yearMonth);
            }

            return false;
        }

        private bool IsOtherClosePeriod(ts_DataYearClosePeriod n) => n.PeriodMonth != this.m_closePeriod;
    }
}
