/*
 * Computes the fee items owed to cast members for one period: per-performance and per-rehearsal
 * fees from the salary rules of contracts and engagements, production and role bonuses, limit
 * bonuses, monthly salaries, lump sums, maturities, expected rehearsal fees and, on request,
 * travel costs. A constructor fixes the period and works out the seasons that overlap it; the
 * public filter properties must then be set before the first load. LoadContractsAndPersons loads
 * the contracts once and calls LoadCast, which loads every cast of those seasons and indexes it by
 * contract id; the cast, monthly and production fee methods all read these shared lists and each
 * caches its own result. The ExistingFee set of cast ids is shared state: cast bonus items fill
 * it, and the cast filters and fee-rule methods then skip those casts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using System.Runtime.CompilerServices;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Contract;
using Jalbeno.Core;
using Jalbeno.Core.Artistic;
using Jalbeno.Core.Forms.Plan;

namespace Jalbeno.Dispo.Cast {
    /// <summary>
    ///     Loads all fee items for each cast and contract
    /// </summary>
    public partial class CastFeeManager {
        #region private members
        //Should be filled by Controller
        private readonly Zeitraum m_period;
        /// <summary>
        /// Owner groups whose contracts are queried: the current user's groups with Show permission
        /// on contracts, narrowed to the groups passed in when any are given. Only the first
        /// constructor sets it.
        /// </summary>
        private readonly IEnumerable<ts_DataOwnerGroup> m_groups;

        /// <summary>
        /// Cached result of GetProductionFees; it stays null until the first call, and later calls
        /// return the same list.
        /// </summary>
        private IList<FeeProductionItems> m_feeProductionList;
        /// <summary>
        /// Cached result of GetMonthlyFees, valid only for the argument recorded in
        /// m_monthlyFeeOnlyProduction.
        /// </summary>
        private IList<IFeeItem> m_monthlyFeeList;
        private bool m_monthlyFeeOnlyProduction;
        /// <summary>
        /// Cached result of GetCastFees; it can also be replaced by the merged list from
        /// CalculateRehearsalsCompensatedByPerformance.
        /// </summary>
        private IList<FeeCastItems> m_feeItems;
        /// <summary>
        /// Loaded contracts. A non-null value tells LoadContractsAndPersons that loading has
        /// already happened, so the load runs only once per instance.
        /// </summary>
        private IList<ts_DataContract> m_contract;
        /// <summary>
        /// Every cast of the overlapping seasons, not only of the period. When it is set through
        /// CompleteCast before loading, LoadCast skips the cast query.
        /// </summary>
        private IList<ts_DataCast> m_completeCast;
        /// <summary>
        /// Casts of m_completeCast grouped by contract id; it is built at the end of LoadCast and
        /// read by GetCastFees and GetFirstPerformancePayDate.
        /// </summary>
        private Dictionary<int, List<ts_DataCast>> m_castDictionary;
        /// <summary>
        /// Seasons overlapping the period, ordered by start. When it is empty, no cast fees are
        /// computed and no casts are queried.
        /// </summary>
        private readonly IList<Zeitraum> m_periodsOfSeasons = new List<Zeitraum>();
        /// <summary>
        /// Lazily built from ProductionsFilter on the first production check, so changing that
        /// filter afterwards has no effect on this instance.
        /// </summary>
        private HashSet<int> m_productionIds;
        /// <summary>
        /// Lazily built from GenreFilter on the first genre check; later changes to the filter are
        /// not picked up.
        /// </summary>
        private HashSet<int> m_genreIds;
        /// <summary>
        /// Tells whether an activity is pay-liable for a department. GetCastFees fills it with the
        /// activities of all loaded casts before GetCreditableCast asks it.
        /// </summary>
        private readonly ActivityDepartmentInformationService m_activityDepartmentService;
        #endregion
        #region Ctor
        /// <summary>
        ///     Ctor should be called from Controller
        /// </summary>
        /// <param name="period"></param>
        /// <param name="groups"></param>
        public CastFeeManager(Zeitraum period, [CanBeNull] IEnumerable<ts_DataOwnerGroup> groups) {
            // The Where and Select are deferred, so the user's groups are read whenever m_groups
            // is enumerated, which happens during the contract query.
            var allowedGroups = ts_evt.Security.User.UserGroups.Where(n =>
                    n.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract &&
                    ((ContractDataPermissions)n.OptionsFlag).HasFlag(ContractDataPermissions.Show))
                .Select(n => n.OwnerGroup);
            // A null argument means all allowed groups. Intersect keeps only groups in both lists,
            // so groups passed in without Show permission are dropped.
            m_groups = groups == null ? allowedGroups : allowedGroups.Intersect(groups);
            // Standard Costs
            MaturityCostTypeFilter = new HashSet<MaturityCostType>(((MaturityCostType[])Enum.GetValues(typeof(MaturityCostType))).Except(new[] { MaturityCostType.OvernightStay, MaturityCostType.TravelCosts }));
            // The default filter set just above leaves out overnight stays and travel costs, so
            // ContainsMaturityCostType rejects those types unless the property is changed.
            m_period = period;
            // InitSeasonPeriods reads m_period, so the period has to be assigned first.
            InitSeasonPeriods();
            m_activityDepartmentService = new ActivityDepartmentInformationService(new ProductionDepartmentInformationService());
        }

        /// <summary>
        ///     Ctor should be called from Controller
        /// </summary>
        /// <param name="period"></param>
        /// <param name="contracts"></param>
        public CastFeeManager(Zeitraum period, IList<ts_DataContract> contracts) {
            // With contracts given directly, LoadContractsAndPersons filters and completes this
            // list instead of querying. m_groups and MaturityCostTypeFilter stay null here, so
            // every cost type passes ContainsMaturityCostType unless the filter is set afterwards.
            ContractsFilter = contracts;
            m_period = period;
            InitSeasonPeriods();
            m_activityDepartmentService = new ActivityDepartmentInformationService(new ProductionDepartmentInformationService());
        }
        #endregion
        #region Properties
        /// <summary>
        /// Exposes the department service that GetCastFees fills, so callers can reuse the loaded
        /// activity data.
        /// </summary>
        public ActivityDepartmentInformationService ActivityDepartmentInformationService => m_activityDepartmentService;

        /// <summary>
        /// Cast ids whose fee is already covered. IsInCast, AddRuleFee and AddSoliFee skip these
        /// casts, and GetCastBonusFeeItems adds the casts of bonuses that replace the contract fee.
        /// </summary>
        public HashSet<int> ExistingFee { get; set; }

        /// <summary>
        /// Passed unchanged to the cast query in LoadCast.
        /// </summary>
        public EngageCause EngageCause { get; set; }

        /// <summary>
        /// A null value means no cast status check; IsInCast combines this filter with
        /// CastContractDateStatusFilter.
        /// </summary>
        public HashSet<ts_DataCastStatus> CastStatusFilter { get; set; }

        public HashSet<ts_DataPersContractDateStatus> CastContractDateStatusFilter { get; set; }

        /// <summary>
        /// These filters go unchanged into the contract query of LoadContractsAndPersons; they are
        /// not applied when contracts come from the second constructor.
        /// </summary>
        public IEnumerable<ts_DataContractType.ts_ContractTypesCategory> ContractTypeTypesFilter { get; set; }

        public IEnumerable<ts_DataContractType> ContractTypesFilter { get; set; }

        public IEnumerable<ts_DataContractApprovalStatus> ContractStatusFilter { get; set; }

        public IEnumerable<ts_DataPerson> PersonsFilter { get; set; }

        /// <summary>
        /// Set only by the second constructor. When it is non-null, its contracts replace the
        /// database query.
        /// </summary>
        private IList<ts_DataContract> ContractsFilter { get; set; }

        public IEnumerable<ts_DataGenre> GenreFilter { get; set; }

        /// <summary>
        /// When true, GetProductionFees first adds paid travel steps of the engagements as
        /// production fee items.
        /// </summary>
        public bool WithTravelStepCosts { get; set; }

        /// <summary>
        /// A null value accepts every production; otherwise production ids are compared through
        /// m_productionIds.
        /// </summary>
        public IEnumerable<ts_DataProduction> ProductionsFilter { get; set; }

        /// <summary>
        /// Role types an engagement or cast must have; engagements without a role still pass
        /// ContainsRoleGroup.
        /// </summary>
        public HashSet<ts_DataRoleType> ActorTeamFilter { get; set; }

        /// <summary>
        /// A null value disables the cost center check. Otherwise ContainsCostCenter compares each
        /// contract's cost center as of today's date.
        /// </summary>
        [CanBeNull]
        public HashSet<ts_DataCostCenter> CostCenterFilter { get; set; }

        /// <summary>
        /// Only used when CostCenterFilter is set: contracts with no effective cost center are then
        /// kept as well.
        /// </summary>
        public bool PositionsWithoutCostCenters { get; set; }

        /// <summary>
        /// ByRehearsalCountFromContract makes GetProductionFees add a fee for the contract's paid
        /// rehearsal count. ByCast limits the cast query to performances, and GetCastFees then
        /// folds rehearsal items into performances.
        /// </summary>
        public RehearsalCalculation RehearsalCalculationMode { get; set; }

        public bool PreLoadContractDetails { get; set; }

        /// <summary>
        /// In AddLimitBonusFee, the unpaid performances are emitted as zero-value items instead of
        /// being skipped.
        /// </summary>
        public bool ShowZeroFeeCast { get; set; }

        public IEnumerable<ts_DataRole> RolesFilter { get; set; }

        /// <summary>
        /// When false, every salary rule marked calculatory is ignored by all fee methods.
        /// </summary>
        public bool AddCalculationItems { get; set; }

        /// <summary>
        /// Setting this before the first load makes LoadCast use the given casts instead of
        /// querying them.
        /// </summary>
        public IList<ts_DataCast> CompleteCast {
            get => m_completeCast;
            set => m_completeCast = value;
        }

        /// <summary>
        /// Needs LoadContractsAndPersons to have run, because m_contract is null before that.
        /// Returns engagements that overlap the period by days and pass the production, genre and
        /// role type filters.
        /// </summary>
        public IList<ts_DataContractEngagement> ContractRole => ContractRoleFilter(m_contract.SelectMany(n => n.ContractEngagements.Where(n2 => n2.Period.OverlapsWith(m_period, PeriodComparisonType.Days)))).ToList();

        public IList<ts_DataContract> Contracts => m_contract;
        #endregion
        #region Ctor usage
        /// <summary>
        /// When true, GetCastFees adds the stored cast bonuses of the period and records the casts
        /// whose fee they replace.
        /// </summary>
        public bool WithBonusFees { get; set; } = true;

        /// <summary>
        /// Passed as WithCover to the cast query, so cover casts are loaded only when it is set.
        /// </summary>
        public bool WithCoverFees { get; set; } = true;
        /// <summary>
        /// Loads data from DataBase.
        /// </summary>
        public void LoadContractsAndPersons() {
            // The load runs once; filter properties changed after the first call do not reload the
            // contracts.
            if (m_contract != null) {
                return;
            }

            // For a given contract list, only the cost center filter is applied here; engagements
            // with their roles and the salary rules are then loaded for the kept contracts.
            if (ContractsFilter != null) {
                m_contract = ContractsFilter.Where(ContainsCostCenter).ToList();
                m_contract.LoadContractRole().LoadRollen();
                m_contract.LoadSalaryRules();
            }
            else {
                // Period, owner groups and the public filters narrow the query. Engagements,
                // salary rules and cost centers are preloaded because every fee method reads them.
                var filter = new ContractFilter {
                    Period = m_period,            
                    OwnerGroups = m_groups,
                    ContractTypeTypes = ContractTypeTypesFilter,
                    ContractTypes = ContractTypesFilter,
                    Persons = PersonsFilter,
                    Roles = RolesFilter,
                    ContractStatus = ContractStatusFilter,
                    PreLoadingData = ContractFilter.PreLoading.ContractEngagements | ContractFilter.PreLoading.SalaryRules | ContractFilter.PreLoading.CostCenter
                };
                var contractData = new ts_DataContract_C(ts_evt.aktConnection, filter);
                contractData.LoadPersoContract(false);
                var persons = contractData.LoadPersonen(PersonPreload.Everything);
                // Persons go into the shared data cache so later lookups by id find them without
                // another query.
                ts_evt.DataCache.AddRangeDataClass(persons);

                // works reference loading engagement for rehearsal counters
                ((ts_DataContractEngagement_C)contractData.GetPreLoadedData(ContractFilter.PreLoading.ContractEngagements)).LoadRollen();
                m_contract = contractData;

                // ContainsCostCenter already accepts every contract when the filter is null; this
                // check only avoids copying the list.
                if (CostCenterFilter != null) {
                    m_contract = m_contract.Where(ContainsCostCenter).ToList();
                }
            }

            // LoadCast also reads m_contract for the best-matching step, so the field must be
            // assigned before this call.
            LoadCast(m_contract);
        }

        /// <summary>
        /// True when there is no cost center filter. Otherwise true either when
        /// PositionsWithoutCostCenters is set and the contract has no cost center today, or when
        /// today's cost center is in the filter; &amp;&amp; binds tighter than ||. Example: with
        /// the flag false, a contract without a cost center is rejected.
        /// </summary>
        private bool ContainsCostCenter(ts_DataContract contract) {
            if (CostCenterFilter == null) {
                return true;
            }

            return PositionsWithoutCostCenters
                   && contract.GetEffectiveCostCenter(Date.Today) == null
                   || contract.GetEffectiveCostCenter(Date.Today) != null && CostCenterFilter.Contains(contract.GetEffectiveCostCenter(Date.Today));
        }

        /// <summary>
        /// Turns paid travel steps into production fee items. Engagements overlapping the period
        /// are grouped by contract, travel steps are loaded for those contracts in one pass, and
        /// each qualifying step becomes an item on the time account for overnight stays or travel
        /// costs of the contract's module; steps with no such account produce nothing.
        /// </summary>
        private void AddTravelCosts(List<ts_DataContractEngagement> engagements) {
            // Date-only form of the period, so a step counts when its start day lies inside,
            // whatever its start time.
            var period = DatePeriod.GetDatePeriodFromDateTimePeriod(m_period);

            var grouped = engagements
                    .Where(e => e.Period.OverlapsWith(m_period, PeriodComparisonType.Days))
                    .GroupBy(n => n.Contract)
                ;
            // Reuses the grouping when it is already an array, so it is enumerated only once.
            var filteredGroup = grouped as IGrouping<ts_DataContract, ts_DataContractEngagement>[] ?? grouped.ToArray();
            var travelDataContractDataCache = new ts_DataTravel_C(ts_evt.aktConnection, filteredGroup.Select(n => n.Key).ToList());
            // Must run before the loop, because the loop reads contract.Key.Travels and their
            // steps.
            travelDataContractDataCache.LoadTravelSteps();

            foreach (var contract in filteredGroup) {
                // Only steps that start in the period, are marked as paid by the traveler and have
                // a nonzero total cost.
                foreach (var step in contract.Key.Travels.SelectMany(n => n.TravelSteps).Where(n2 => period.ContainsDate(n2.Period.Start) && n2.PayedByTravelerStatus == PayedByTravelerStatus.Payed && n2.TotalCosts != 0)) {
                    var type = DataClasses.TimeAccountSettings.FeeAndSalarySettings.GetTimeAccountByMaturityCostType(step.StepType.IsOvernightStay ? MaturityCostType.OvernightStay : MaturityCostType.TravelCosts, contract.Key.OwnerGroup.Modul);
                    if (type != null) {
                        // The item is tied to the first engagement of the contract's group, even
                        // when the contract has several.
                        m_feeProductionList.Add(new FeeProductionItems(
                            step.Period.Start.ToDateTime(), contract.Key, contract.First(), type, (double)step.TotalCosts
                            ));
                    }
                }
            }

        }

        /// <summary>
        /// Builds three kinds of items per engagement: maturities dated in the period, lump-sum
        /// salary rules, and an expected rehearsal fee. Contract-based items are only added when no
        /// maturity uses the same account. The result is cached, so filters changed later are
        /// ignored.
        /// </summary>
        public IList<FeeProductionItems> GetProductionFees() {
            if (m_feeProductionList != null) {
                return m_feeProductionList;
            }

            LoadContractsAndPersons();
            m_feeProductionList = new List<FeeProductionItems>();

            // All engagements of the loaded contracts that pass the production, genre and role
            // type filters, regardless of period; maturities are narrowed by date further down.
            var allContractRole = ContractRoleFilter(m_contract.SelectMany(n => n.ContractEngagements)).ToList();
            if (WithTravelStepCosts) {
                AddTravelCosts(allContractRole);
            }

            var engagementMaturity = new ts_DataContractDateMaturity_C(ts_evt.aktConnection, allContractRole);
            engagementMaturity.LoadContractDate();

            // Keeps maturities with a nonzero amount, a dated and not canceled contract date,
            // keyed by engagement id so each engagement can look up its own.
            var maturitiesCache = engagementMaturity.Where(n => n.Amount != 0 && n.ContractDate.IsCanceled == false && n.ContractDate.Start.HasValue).ToLookup(n => n.ContractEngagementId);

            foreach (var engagement in allContractRole) {
                // newFeeItems holds all maturities of the engagement, including those outside the
                // period; AddFee compares against this full list.
                var newFeeItems = maturitiesCache[engagement.ContractEngagementId].Where(m => m.ContractDate.Start.HasValue).Select(m => new FeeProductionItems(m.ContractDate.Start.Value.Date, engagement.Contract, engagement, m) { Name = m.Description, Role = m.ContractDate.Role, IsCalculatory = m.ContractDate.IsCostingDate }).ToList();
                // Only maturities dated inside the period become output items.
                m_feeProductionList.AddRange(newFeeItems.Where(n => m_period.ContainsDate(@n.Date, false)));

                // If the engagement has performances but the returned date is outside the period,
                // the lump-sum and rehearsal fees are not due in this period and the engagement is
                // skipped.
                var performancePayDate = GetFirstPerformancePayDate(engagement);
                if (performancePayDate != null) {
                    if (m_period.ContainsDate(performancePayDate.Value, false) == false) {
                        continue;
                    }
                }

                // Lump-sum and rehearsal fees are only considered for engagements that overlap the
                // period by days.
                if (engagement.Period.OverlapsWith(m_period, PeriodComparisonType.Days)) {
                    // Keeps rules that carry a salary, pass the calculatory setting, are billed as
                    // lump sum and have an accepted cost type.
                    foreach (var csr in engagement.ContractSalaryRules.Where(n => {
                        if (n.HasSalary) {
                            if (AddCalculationItems || n.IsCalculatory == false) {
                                if (n.SalaryPro.Value == ts_DataContractEngagement.eVAbrechnung.LumpSum) {// Performance
                                    return ContainsMaturityCostType(n.CostType);
                                }
                            }
                        }

                        return false;
                    })) {
                        // A lump sum is paid at the first performance; without performances, at
                        // the first of the rule, engagement or contract end dates that falls in
                        // the period. With no such date, nothing is added.
                        var payDate = performancePayDate ?? GetContractOrSalaryDate(csr, m_period);
                        if (payDate.HasValue) {
                            AddFee(newFeeItems, payDate.Value, engagement, csr.SalaryValue.Value, csr.Account, csr.IsCalculatory);

                        }
                    }

                    // The rehearsal fee is based on the paid rehearsal count stored on the
                    // engagement and uses every accepted non-lump-sum rule.
                    if (RehearsalCalculationMode == RehearsalCalculation.ByRehearsalCountFromContract && engagement.ProbenAnzahlBezahlt != 0) {

                        var check = engagement.ContractSalaryRules.Where(n => {
                            if (AddCalculationItems || n.IsCalculatory == false)
                            {
                                if (ContainsMaturityCostType(n.CostType)) {
                                    return !(n.SalaryPro.HasValue && n.SalaryPro.Value == ts_DataContractEngagement.eVAbrechnung.LumpSum);
                                }
                            }

                            return false;
                        }).ToList();
                        var (fee, account, feeDate) = CalculateExpectedRehearsalFee(check, engagement.ProbenAnzahlBezahlt, m_period);
                        // A first performance date overrides the date the rehearsal calculation
                        // returned.
                        var payDate = performancePayDate ?? feeDate;
                        if (fee > 0 && payDate.HasValue) {
                            // The item counts as calculatory when any of the rules taken into
                            // account is calculatory.
                            AddFee(newFeeItems, payDate.Value, engagement, fee, account, check.Any(n => n.IsCalculatory));
                        }
                    }
                }
            }

            return m_feeProductionList;
        }

        /// <summary>
        /// Adds a contract-based fee unless its value is zero or the engagement has a maturity on
        /// the same account anywhere in time. Example: a lump sum on an account that also has a
        /// maturity outside the period is still not added.
        /// </summary>
        private void AddFee([NotNull] List<FeeProductionItems> feeFromMaturities, DateTime payDate, [NotNull] ts_DataContractEngagement contract, double value, ts_DataTimeAccount account, bool isCalculatory) {
            if (value == 0) {
                return;
            }
            if (feeFromMaturities.All(n => n.Account != account)) // don't add fee from contract if fee maturity exists
            {
                m_feeProductionList.Add(new FeeProductionItems(payDate, contract.Contract, contract, account, value) { Role = contract.Role, IsCalculatory = isCalculatory });
            }
        }

        /// <summary>
        /// Gets date of first performance in engagement period
        /// </summary>
        /// <param name="contractEngagement"></param>
        /// <returns>date of first performance</returns>
        private DateTime? GetFirstPerformancePayDate(ts_DataContractEngagement contractEngagement) {
            // Contracts of category Redner get no performance date, so their lump sums fall back
            // to an end date.
            if (contractEngagement.Contract.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Redner) {
                return null;
            }

            List<ts_DataCast> contractPerformances;
            if (m_castDictionary.TryGetValue(contractEngagement.ContractId, out var casts)) {
                // Casts of the contract that belong to this engagement (same role or production,
                // date inside the engagement) and are performances, in start order.
                contractPerformances = casts.Where(n => GetContractRoleCast(contractEngagement, n) && n.Activity.ActivityType.IsPerformance).OrderBy(n => n.Start).ToList();
            }
            else {
                contractPerformances = new List<ts_DataCast>(0);
            }

            var firstPerformance = contractPerformances.FirstOrDefault();
            if (firstPerformance != null) {
                // The first performance date counts only when it lies inside the period.
                if (m_period.ContainsDate(firstPerformance.Activity.Date, false)) {
                    return firstPerformance.Activity.Date;
                }
            }

            if (contractPerformances.Count > 0) {
                // Marks that performances exist but the first one is not in this period;
                // GetProductionFees tests this date against the period like any other.
                return ts_DateTime.BaseDatePeriod.Start;
            }

            return null;
        }

        /// <summary>
        /// Picks the first end date that is set, in the order salary rule, engagement, contract,
        /// and returns it only if it lies in the period. A later source is never tried when an
        /// earlier one is set but falls outside.
        /// </summary>
        private static DateTime? GetContractOrSalaryDate(ts_DataContractSalaryRules salaryRules, Zeitraum period) {
            DateTime? endDate;
            var engagement = salaryRules.ContractEngagement;
            if (salaryRules.EndDate is { } salaryDate) {
                endDate = salaryDate;
            }
            else if (engagement.EndDate is { } engagementEndDate) {
                endDate = engagementEndDate;
            }
            else if (engagement.Contract.EndDate is { } contractEndDate) {
                endDate = contractEndDate;
            }
            else {
                return null;
            }

            if (period.ContainsDate(endDate.Value, false)) {
                return endDate;
            }

            return null;
        }

        public IEnumerable<FeeProductionItems> GetMonthlyProductionFees() {
            // GetMonthlyFees(true) skips contract-level rules and creates only FeeProductionItems,
            // so this type filter only narrows the static type.
            return GetMonthlyFees(true).Where(n => n is FeeProductionItems).Cast<FeeProductionItems>();
        }

        /// <summary>
        ///     Gets monthly fee
        /// </summary>
        /// <param name="onlyProduction">if only production contract, pass true.</param>
        /// <returns>IList of all fees</returns>
        public IList<IFeeItem> GetMonthlyFees(bool onlyProduction) {
            // The cache is reused only for the same argument; a different argument rebuilds the
            // list and replaces the cached one.
            if (m_monthlyFeeList != null && m_monthlyFeeOnlyProduction == onlyProduction) {
                return m_monthlyFeeList;
            }

            LoadContractsAndPersons();
            m_monthlyFeeList = new List<IFeeItem>();
            m_monthlyFeeOnlyProduction = onlyProduction;

            // With onlyProduction true, contracts of category Production are left out and only
            // engagement rules are used below; with false, every contract is taken.
            foreach (var contract in m_contract.Where(n => onlyProduction == false || n.ContractType.ContractTypesCategory != ts_DataContractType.ts_ContractTypesCategory.Production)) {
                // Add contract monthly fees
                var overlappingPeriod = m_period.GetOverlappingPeriod(contract.Period);
                if (overlappingPeriod != null) {
                    if (onlyProduction == false) {
                        // One item per month touched by the overlap, dated on the first of the
                        // month, with the full monthly value. Example: an overlap spanning two
                        // months gives two items for each matching rule.
                        foreach (var month in overlappingPeriod.Value.Month) {
                            foreach (var csr in contract.ContractSalaryRules.Where(n => FilterMonthlySalary(month, n))) {
                                m_monthlyFeeList.Add(new FeeItem(month.GetFirstDate(), contract, csr.Account, csr.SalaryValue.Value) { IsCalculatory = csr.IsCalculatory });
                            }
                        }
                    }

                    // Engagement rules are walked over the months of the contract overlap;
                    // FilterMonthlySalary then checks each rule's own effective period against the
                    // month.
                    foreach (var engagement in contract.ContractEngagements) {
                        foreach (var month in overlappingPeriod.Value.Month) {
                            foreach (var csr in engagement.ContractSalaryRules.Where(n => FilterMonthlySalary(month, n))) {
                                m_monthlyFeeList.Add(new FeeProductionItems(month.GetFirstDate(), contract, engagement, csr.Account, csr.SalaryValue.Value) { Role = engagement.Role, IsCalculatory = csr.IsCalculatory });
                            }
                        }
                    }
                }
            }

            return m_monthlyFeeList;
        }

        /// <summary>
        /// Return true if a monthly salary rule applies to the month
        /// </summary>
        /// <param name="month"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        private bool FilterMonthlySalary(YearMonth month, ts_DataContractSalaryRules n) {
            // True only for a rule with a billing type and a value, billed monthly, whose
            // effective period overlaps the month by days, that passes the calculatory setting and
            // has an accepted cost type.
            if (n.SalaryPro.HasValue) {
                if (n.EffectivPeriod.OverlapsWith(month.GetZeitraum(), PeriodComparisonType.Days)) {
                    if (AddCalculationItems || n.IsCalculatory == false) {
                        if (n.SalaryValue.HasValue) {
                            if (n.SalaryPro.Value == ts_DataContractEngagement.eVAbrechnung.Monthly) {
                                return ContainsMaturityCostType(n.CostType);
                            }
                        }
                    }
                }
            }

            return false;
        }

        private IEnumerable<ts_DataContractEngagement> ContractRoleFilter(IEnumerable<ts_DataContractEngagement> contracts) => contracts.Where(CheckContractRoleFilter);

        /// <summary>
        /// An engagement must pass the production, genre and role type checks together.
        /// </summary>
        private bool CheckContractRoleFilter(ts_DataContractEngagement contract) {
            return ContainsProduction(contract) && ContainsGenre(contract) && ContainsRoleGroup(contract);
        }

        private bool ContainsRoleGroup(ts_DataContractEngagement contractRoles) {
            if (ActorTeamFilter == null) {
                return true;
            }

            // Engagements without a role always pass; otherwise the role's type must be in the
            // set.
            return contractRoles.RoleId == null || ActorTeamFilter.Contains(contractRoles.Role.RoleType);
        }

        /// <summary>
        /// Accepts the engagement when either its own production or its role's production passes.
        /// An engagement with neither is rejected even when no production filter is set.
        /// </summary>
        private bool ContainsProduction(ts_DataContractEngagement contract) {
            if (contract.ProductionId.HasValue && ContainsProduction(contract.ProductionId.Value)) {
                return true;
            }

            if (contract.Role != null && ContainsProduction(contract.Role.ProductionId)) {
                return true;
            }

            return false;
        }

        private bool ContainsGenre(ts_DataContractEngagement contract) {
            if (GenreFilter == null) {
                return true;
            }

            // Checks the genre of the engagement's production, then the genre of its role's
            // production.
            if (contract.Production != null && ContainsGenre(contract.Production.GenreId)) {
                return true;
            }

            if (contract.Role != null && ContainsGenre(contract.Role.Production.GenreId)) {
                return true;
            }

            return false;
        }

        private bool ContainsProduction(int productionId) {
            if (ProductionsFilter == null) {
                return true;
            }

            if (m_productionIds == null) {
                // Each filter production contributes all of its ProductionIds, so one selected
                // production can match several ids.
                m_productionIds = new HashSet<int>(ProductionsFilter.SelectMany(n => n.ProductionIds));
            }
            return m_productionIds.Contains(productionId);
        }

        private bool ContainsGenre(int genreId) {
            if (GenreFilter == null) {
                return true;
            }

            if (m_genreIds == null) {
                m_genreIds = new HashSet<int>(GenreFilter.Select(n => n.GenreId));
            }

            return m_genreIds.Contains(genreId);
        }

        /// <summary>
        ///     Cast things! Including filter.
        /// </summary>
        /// <returns>IEnumerable of fee items</returns>
        public IEnumerable<IFeeItem> GetAllFees() {
            // Cast fees come first; monthly fees are taken with onlyProduction true and then
            // production fees. Union drops items that compare equal.
            return GetCastFees().Union(GetMonthlyFees(true)).Union(GetProductionFees());
        }

        /// <summary>
        /// Use this if you only need the casts. This will save a lot of resources :)
        /// </summary>
        /// <returns></returns>
        public IList<FeeCastItems> GetCastFees() {
            // With no overlapping season, an empty list is cached and returned without loading
            // anything.
            if (m_feeItems != null || m_periodsOfSeasons.Count == 0) {
                return m_feeItems ?? (m_feeItems = new List<FeeCastItems>());
            }

            LoadContractsAndPersons();

            m_feeItems = new List<FeeCastItems>();
            // Must come before the loop, because GetCreditableCast asks this service about the
            // activities of the casts.
            m_activityDepartmentService.FillData(m_completeCast.Select(c => c.Activity).Distinct().ToList());

            // Contracts of category Redner get no cast fees; the rest must overlap the period by
            // days.
            foreach (var contract in m_contract.Where(n => n.ContractType.ContractTypesCategory != ts_DataContractType.ts_ContractTypesCategory.Redner && n.Period.OverlapsWith(m_period, PeriodComparisonType.Days)))
            {

                if (m_castDictionary.TryGetValue(contract.ContractId, out var contractCasts)) {
                    // These casts span the whole seasons, which the counting bonuses need. Casts
                    // outside the production or genre filter, with a fee in ExistingFee or
                    // rejected by the status filters are dropped.
                    var complete = contractCasts.Where(IsInCast).OrderBy(n => n.Activity.Date).ToList();

                    if (WithBonusFees) {
                        // Only casts in the period are given bonus items. This also adds the
                        // replaced casts to ExistingFee, which AddRuleFee and AddSoliFee check
                        // below, so the order of these calls matters.
                        m_feeItems.AddRange(GetCastBonusFeeItems(complete.Where(n => m_period.ContainsDate(n.Activity.Date, false))));
                    }

                    // A deferred query; it is evaluated again at each use below, each time against
                    // the current state of ExistingFee.
                    var fakeComplete = complete.Where(GetCreditableCast);

                    m_feeItems.AddRange(AddProductionAndRoleBonus(contract, fakeComplete));

                    // With engagements, each engagement's rules are applied to the casts matching
                    // that engagement. Without engagements, the contract's own rules apply to all
                    // creditable casts.
                    if (contract.ContractEngagements.Count > 0) {
                        foreach (var contractRole in contract.ContractEngagements.Where(CheckContractRoleFilter)) {
                            m_feeItems.AddRange(AddSoliFee(fakeComplete.Where(n => GetContractRoleCast(contractRole, n)), contractRole.ContractSalaryRules, contractRole));
                        }
                    }
                    else {
                        m_feeItems.AddRange(AddSoliFee(fakeComplete, contract.ContractSalaryRules, contract));
                    }

                    // Limit bonuses exist only for Production contracts. They count from all
                    // creditable casts of the contract, so the status filters and ExistingFee do
                    // not change the counting.
                    if (contract.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Production) {
                        m_feeItems.AddRange(AddLimitBonusFee(contract, contractCasts.Where(GetCreditableCast)));
                    }
                }
            }

            if (RehearsalCalculationMode == RehearsalCalculation.ByCast) {
                // Only in ByCast mode are rehearsal items folded into the performance items of the
                // same engagement.
                m_feeItems = CalculateRehearsalsCompensatedByPerformance(m_feeItems).ToList();
            }

            return m_feeItems;
        }

        /// <summary>
        /// Filter function
        /// </summary>
        private static bool GenderFilter(bool? isMale, ts_DataBodyMeasure.tsGender filterBy) {
            // GenderErgaenzung accepts every person; otherwise an unknown gender never matches and
            // male or female must equal the stored flag.
            if (filterBy == ts_DataBodyMeasure.tsGender.GenderErgaenzung) {
                return true;
            }

            if (isMale == null) {
                return false;
            }

            return filterBy == ts_DataBodyMeasure.tsGender.Male && isMale == true || filterBy == ts_DataBodyMeasure.tsGender.Female && isMale == false;
        }

        /// <summary>
        /// Production bonuses count qualifying activities per production from a historical count
        /// onward; role bonuses pay per cast in the period. Casts are grouped by production and
        /// then by role, and each bonus kind is filtered by contract type, gender, department and
        /// fee rule settings.
        /// </summary>
        private List<FeeCastItems> AddProductionAndRoleBonus(ts_DataContract contract, IEnumerable<ts_DataCast> casts) {
            var feeItems = new List<FeeCastItems>();
            foreach (var productionBonusCasts in casts.GroupBy(n => n.Role.Production)) {
                foreach (var productionBonus in productionBonusCasts.Key.Bonus.Where(n => n.FeeRuleSettings.CheckContractTypesRule(contract.ContractType) && GenderFilter(contract.Person.DataAnrede.IsMale, n.IsMale))) {
                    var historyCount = 0;
                    if (productionBonus.FromCount > 0) {
                        // The history count is asked only for bonuses with a threshold. It covers
                        // this contract and production with the date one day before the first
                        // season starts, so activities counted by the loop below are not counted
                        // twice.
                        historyCount = ts_DataCast_C.GetCastCountByContractAndProduction(contract, new Date(m_periodsOfSeasons.First().Start.AddDays(-1)), productionBonusCasts.Key, productionBonus.FeeRuleSettings.ActivityTypes);
                    }

                    // Each activity counts once, however many casts it has. Its department must
                    // match the contract's department at the activity date, and the activities are
                    // taken in start order.
                    foreach (var activity in productionBonusCasts.GroupBy(n => n.Activity).Where(n => contract.GetContractDepartment(n.Key.Date2) != null
                && productionBonus.DepartmentId == contract.GetContractDepartment(n.Key.Date2)?.WorkArea?.DepartmentId
                && productionBonus.FeeRuleSettings.CheckRules(n.Key, contract.ContractType))
                        .OrderBy(a => a.Key.Start)) {
                        historyCount++;

                        // Pays from the activity after the threshold. Example: FromCount 10 with a
                        // history of 8 pays from the third qualifying activity, but only when that
                        // activity lies in the period.
                        if (historyCount > productionBonus.FromCount) {
                            if (m_period.ContainsDate(activity.Key.Date, false)) {
                                feeItems.Add(new FeeCastItems(contract, productionBonus.Bonus, activity.Key, activity.ToList()) {
                                    BonusFixValue = productionBonus.FixBonusValue
                                });
                            }
                        }
                    }
                }

                // Add role bonus
                foreach (var roleBonus in productionBonusCasts.GroupBy(n => n.Role)) {
                    // Each bonus of each role is applied separately to that role's casts in the
                    // period.
                    foreach (var bonus in roleBonus.Key.Bonus) {

                        var filteredCast = roleBonus.Where(n => m_period.ContainsDate(n.Activity.Date, false) && bonus.FeeRuleSettings.CheckRules(n.Activity, contract.ContractType));

                        foreach (var cast in filteredCast) {
                            // A bonus set to OnlyBonus produces no item at all in this loop; the
                            // other settings add a salary part, a bonus item, or both.
                            if (bonus.IsCalculationOrSalary != ts_DataRoleBonus.CalculationOrSalary.OnlyBonus) {
                                // The salary part needs a salary level and a fee-and-salary
                                // account that covers the activity type; the salary level data
                                // valid on the activity date is used.
                                if (bonus.SalaryLevel != null && AccountContainsActivityType(bonus.TimeAccount, cast.Activity.ActivityType)) {
                                    var salaryData = bonus.SalaryLevel.GetSalaryLevelDataByDate(cast.Activity.Date);
                                    if (salaryData != null) {
                                        var fee = 0.0;
                                        // Duration minutes are passed lazily, so they are only
                                        // computed for fee rules that have a minimum duration.
                                        var feeRule = GetFeeRule(salaryData, cast.Activity.Date2, cast.Activity.ActivityType, cast.IsCover, () => GetMinutes(salaryData.FeeRuleSettings.UseMaskTimes, cast));

                                        if (feeRule?.Fee > 0) {
                                            fee = feeRule.Fee;
                                        }

                                        if (feeRule?.HourlyRate > 0) {
                                            // The hourly parts use the cast's minutes, with the
                                            // mask offsets when the settings ask for them,
                                            // converted to hours and rounded to two decimals away
                                            // from zero.
                                            fee += Math.Round(feeRule.HourlyRate * GetMinutes(salaryData.FeeRuleSettings.UseMaskTimes, cast).MinutesToHour(), 2, MidpointRounding.AwayFromZero);
                                        }

                                        if (salaryData.HourlyRate != 0) {
                                            fee += Math.Round(salaryData.HourlyRate * GetMinutes(salaryData.FeeRuleSettings.UseMaskTimes, cast).MinutesToHour(), 2, MidpointRounding.AwayFromZero);
                                        }

                                        // A fixed bonus value is added to the salary part only
                                        // when no separate bonus item will carry it. Example: a
                                        // fee rule of 50 plus a BonusValue of 10 gives 60.
                                        if (bonus.Bonus == null) {
                                            if (bonus.BonusValue.HasValue) {
                                                fee += bonus.BonusValue.Value;
                                            }
                                        }

                                        if (fee != 0) {
                                            feeItems.Add(new FeeCastItems(contract, roleBonus.Key, cast.Period, fee, new[] { cast }, bonus.TimeAccount));
                                        }
                                    }
                                }

                                // When the bonus is linked, a separate bonus item is created, with
                                // BonusValue as its fixed value if one is set.
                                if (bonus.Bonus != null) {
                                    var bonusItem = new FeeCastItems(contract, bonus.Bonus, cast.Activity, new[] { cast });
                                    if (bonus.BonusValue.HasValue) {
                                        bonusItem.BonusFixValue = bonus.BonusValue.Value;
                                    }

                                    feeItems.Add(bonusItem);
                                }
                            }
                        }
                    }
                }
            }

            return feeItems;
        }

        private bool AccountContainsActivityType(ts_DataTimeAccount account, ts_DataActivityType type) {
            // Only fee-and-salary accounts qualify. A null activity type list in their settings
            // accepts every type.
            if (account.Formula != ts_DataTimeAccount.eFormula.Payroll_FeeAndSalaryCalculation) {
                return false;
            }

            return account.Settings is DataClasses.TimeAccountSettings.FeeAndSalarySettings fs && (fs.ActivityTypes == null || fs.ActivityTypes.Contains(type));
        }

        /// <summary>
        /// The time is truncated to whole minutes, with or without the mask offsets.
        /// </summary>
        private static int GetMinutes(bool useMaskTimes, ts_DataCast activityCast) => (int)(useMaskTimes ? activityCast.PeriodWithOffsets : activityCast.Period).GetTimeSpan().TotalMinutes;

        private IList<FeeCastItems> GetCastBonusFeeItems(IEnumerable<ts_DataCast> cast) {
            // Stored bonuses of casts that overlap the period, have a contract and belong to an
            // accepted production; the bonus account must pass the cost type filter.
            var existingBonusCasts = cast
                .Where(n => n.Period.OverlapsWith(m_period, PeriodComparisonType.Days) && n.Contract != null && ContainsProduction(n.Activity.ProductionId))
                .SelectMany(n => n.CastBonus)
                .Where(n => ContainsMaturityCostType(n.Bonus.Account))
                .Select(n => new FeeCastItems(n.Cast.Contract, n.Cast.Role, n.Cast.Period, n.BonusValue, new[] { n.Cast }, n.Bonus.Account) {
                    Bonus = n.Bonus,
                    BudgetItem = n.BudgetItem
                })
                .ToList();
            if (existingBonusCasts.Count == 0) {
                return existingBonusCasts;
            }

            // ExistingFee is created on demand and kept on the instance, so the ids added here
            // also apply to later fee calculations.
            if (ExistingFee == null) {
                ExistingFee = new HashSet<int>();
            }

            // Only bonuses that replace the contract fee mark their casts; the regular fee methods
            // then skip these casts.
            ExistingFee.AddRange(existingBonusCasts.Where(n => n.Bonus.ReplacedContractFee).SelectMany(n => n.Casts).Select(n => n.CastId));
            return existingBonusCasts;
        }

        /// <summary>
        /// Drops fees where any cast already has a cash command position. BonusFee items that
        /// remain and carry a maturity are dropped too when their contract date already has a
        /// position.
        /// </summary>
        public static IEnumerable<IRoleBonusFee> GetUnpaidCastFees(IEnumerable<IRoleBonusFee> fees) {
            var bd = new ts_DataCashCommandPos_Cast_C(ts_evt.aktConnection, fees.SelectMany(f => f.Casts.Select(c => c.CastId)));
            var existingCastIds = bd.Select(cf => cf.CastId);
            fees = fees.Where(f => !f.Casts.Select(c => c.CastId).Intersect(existingCastIds).Any());

            var bonusFees = fees.OfType<BonusFee>().Where(n => n.Maturity != null).ToList();
            var bd1 = new ts_DataCashCommandPos_ContractDate_C(ts_evt.aktConnection, bonusFees.Select(n => n.Maturity.ContractDateId));
            var existingContractDatesIds = bd1.Select(cf => cf.ContractDateId).ToHashSet();

            var paid = bonusFees.Where(f => existingContractDatesIds.Contains(f.Maturity.ContractDateId)).ToHashSet();
            return fees.Where(n => !paid.Contains(n));
        }
        #endregion

        #region Filter
        /// <summary>
        /// The season containing the activity date; First throws when no season contains it.
        /// </summary>
        private Zeitraum GetPeriod(ts_DataCast n) => m_periodsOfSeasons.First(p => p.ContainsDate(n.Activity.Date, false));

        /// <summary>
        ///     Should the cast be credited
        /// </summary>
        /// <param name="cast"></param>
        /// <returns>bool, true = keep</returns>
        private bool GetCreditableCast(ts_DataCast cast) {
            // A positive creditable value always counts. A zero or negative value never counts,
            // and a null value defers to the activity's pay liability for the contract's
            // department at the activity date.
            if (cast.CreditableValue is > 0) {
                return true;
            }

            if (cast.CreditableValue == null) {
                if (m_activityDepartmentService.GetActivityPayLiable(cast.Activity, cast.Contract?.GetContractDepartment(cast.Activity.Date2)?.WorkArea?.Department)) {
                    // A pay-liable cast is still not credited when it is canceled.
                    return cast.IsCanceled == false;
                }
            }

            return false;
        }

        /// <summary>
        ///     Filter for possible standard cost values for maturities types.
        /// </summary>
        public HashSet<MaturityCostType> MaturityCostTypeFilter { get; set; }

        /// <summary>
        /// A null filter accepts every cost type.
        /// </summary>
        private bool ContainsMaturityCostType(MaturityCostType type) {
            if (MaturityCostTypeFilter == null) {
                return true;
            }

            return MaturityCostTypeFilter.Contains(type);
        }

        /// <summary>
        /// A null filter accepts any account, including null; with a filter set, only
        /// fee-and-salary accounts whose cost type is in the filter pass.
        /// </summary>
        private bool ContainsMaturityCostType([CanBeNull] ts_DataTimeAccount account) {
            if (MaturityCostTypeFilter == null) {
                return true;
            }

            if (account == null) {
                return false;
            }

            if (account.Formula != ts_DataTimeAccount.eFormula.Payroll_FeeAndSalaryCalculation) {
                return false;
            }

            return account.Settings is DataClasses.TimeAccountSettings.FeeAndSalarySettings fs && ContainsMaturityCostType(fs.MaturityCostType);
        }

        /// <summary>
        ///     Check if contractRole points to cast
        /// </summary>
        /// <param name="contractRole"></param>
        /// <param name="cast"></param>
        /// <returns></returns>
        private bool GetContractRoleCast(ts_DataContractEngagement contractRole, ts_DataCast cast) {
            // The engagement matches when role or production agree, the activity date lies inside
            // the engagement and the engagement passes the production filter.
            return (contractRole.RoleId == cast.RoleId || contractRole.ProductionId == cast.Activity.ProductionId) && contractRole.Period.ContainsDate(cast.Activity.Date, false) && ContainsProduction(contractRole);
        }
        #endregion

        #region GetCast stuff
        //Required for Get Cast Fees
        public bool LoadCompleteCast { get; set; }

        /// <summary>
        ///     Complete cast are only loaded when needed. Otherwise a list of all casts within season is required
        /// </summary>
        /// <param name="contracts"></param>
        private void LoadCast(IList<ts_DataContract> contracts) {
            // Without seasons, an empty list stands in for the cast, so no query runs and the
            // dictionary below stays empty.
            if (m_periodsOfSeasons.Count == 0) {
                m_completeCast = new List<ts_DataCast>();
            }

            if (m_completeCast == null) // For Payroll
            {
                // The query spans from the first season's start to the last season's end, wider
                // than the period, so counts of earlier performances are possible.
                var period = new Zeitraum(m_periodsOfSeasons.First().Start, m_periodsOfSeasons.Last().End);
                // Canceled activities and casts are loaded too, because GetCreditableCast decides
                // about them. With LoadCompleteCast the query is not limited to the contracts, and
                // the production filter is dropped once any contract is of category Production.
                var filter = new CastFilter {
                    Period = period,
                    EngageCause = EngageCause,
                    BaseCategorys = RehearsalCalculationMode == RehearsalCalculation.ByCast ? ts_DataActivityType_C.ts_BaseCategorys.Performance : ts_DataActivityType_C.ts_BaseCategorys.Both,
                    WithCover = WithCoverFees,
                    ContractsOrPerson = LoadCompleteCast ? null : contracts,
                    Productions = ProductionsFilter != null && contracts.Any(n => n.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Production) ? null : ProductionsFilter,
                    Genres = GenreFilter,
                    WithCanceledActivities = true,
                    WithCanceledCast = true,
                    Roles = RolesFilter,
                    PreloadRoles = false,
                    PreloadPersons = false,
                    Preload = CastFilter.PreLoading.Persons | CastFilter.PreLoading.Contracts,
                    PreloadActivities = false,
                    RoleType = ActorTeamFilter
                };
                var contractsAndCast = new ts_DataCast_C(ts_evt.aktConnection, filter);
                // Contracts go into the shared cache before the dependent data is loaded.
                ts_evt.DataCache.AddRangeDataClass(contracts);

                // Production and Activities
                var activities = contractsAndCast.LoadActivities(ActivityFilter.PreLoading.Department).LoadStuecke(false, false, false);
                activities.LoadCostUnits();
                activities.LoadDepartmenInfos();
                ts_evt.DataCache.AddRangeDataClass(activities);

                // Roles
                if (LoadCompleteCast) {
                    // Without the contract restriction, casts can belong to persons not yet
                    // cached; only those are loaded, in one query.
                    var notLoadedPeoples = contractsAndCast.Select(n => n.PersonId).Distinct().Where(n => !ts_evt.DataCache.ContainsPrimaryKey<ts_DataPerson>(n));
                    var persons = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(notLoadedPeoples.JoinIdString(n => n, -1)));
                    ts_evt.DataCache.AddRangeDataClass(persons);
                }

                var roles = contractsAndCast.LoadRoles();
                ts_evt.DataCache.AddRangeDataClass(roles);
                // Role bonuses and production bonuses are read by AddProductionAndRoleBonus, so
                // they are loaded here.
                roles.LoadRoleBonus();
                roles.LoadProductions().LoadProductionBonus();

                m_completeCast = contractsAndCast;
                // The contract date of every loaded cast is reset before the best-matching step
                // runs.
                m_completeCast.ForEach(n => n.ContractDate = null);
            }

            // Ids of the contracts already loaded, used to avoid loading them again.
            var missingContractIds = m_contract.Select(n => n.ContractId).ToHashSet();

            // Contracts in the period of the persons in the cast that are not yet loaded, joined
            // with the loaded ones, so the best-matching step sees every contract of those
            // persons.
            var missingContracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter {
                Period = m_period,
                Persons = m_completeCast.Select(n => n.Person),
                PreLoadingData = ContractFilter.PreLoading.ContractEngagements | ContractFilter.PreLoading.SalaryRules | ContractFilter.PreLoading.CostCenter
            }).Where(n => !missingContractIds.Contains(n.ContractId)).Union(m_contract);

            BestMatchingContractsManager.PerformBestMatchingContractUpdateOnDependentCast(m_completeCast, missingContracts.ToList(), false);

            // Built after the best-matching step so it reflects the contract ids the casts have
            // now. Casts without a contract are left out.
            m_castDictionary =
                m_completeCast.Where(n => n.ContractId != null).GroupBy(n => n.ContractId.Value)
                    .ToDictionary(n => n.Key, n => n.ToList());
        }

        /// <summary>
        ///     Pass all contracts to list and get fee items out
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="allCasts"></param>
        /// <returns></returns>
        private IList<FeeCastItems> AddLimitBonusFee(ts_DataContract contract, IEnumerable<ts_DataCast> allCasts) {
            // Per season, performances within each Limit rule's effective period are counted by
            // activity in start order. The first NumberUnpaid activities are unpaid and each later
            // one pays the rule's value. Example: NumberUnpaid 3 and six performances, with the
            // period covering the last three, gives three items.
            var feeCast = new List<FeeCastItems>();
            foreach (var seasonCasts in allCasts.Where(n => n.Activity.ActivityType.IsPerformance).GroupBy(GetPeriod)) {
                // Only Limit rules with a nonzero value that pass the cost type and calculatory
                // checks and overlap the season.
                foreach (var csr in contract.ContractSalaryRules.Where(n => n.CostType == MaturityCostType.Limit && ContainsMaturityCostType(n.CostType) && (AddCalculationItems || n.IsCalculatory == false) && n.SalaryValue.HasValue && n.SalaryValue.Value != 0 && n.EffectivPeriod.OverlapsWith(seasonCasts.Key, PeriodComparisonType.Days))) {
                    var casts = seasonCasts.Where(n => csr.EffectivPeriod.ContainsDate(n.Activity.Date, false)).GroupBy(n => n.Activity).OrderBy(n => n.Key.Start);
                    var unpaidNumbers = csr.NumberUnpaid;
                    var performanceNumber = 0;
                    // Without ShowZeroFeeCast the unpaid activities are skipped here; with it, all
                    // are walked and performanceNumber decides which are unpaid.
                    foreach (var cast in casts.Skip(ShowZeroFeeCast ? 0 : unpaidNumbers)) {
                        performanceNumber++;

                        // Earlier activities of the season are counted even when outside the
                        // period, but items are made only for activities in the period and
                        // accepted production.
                        if (m_period.ContainsDate(cast.Key.Date, false) && IsInProductionByActivity(cast.Key)) {

                            // Paid when unpaid activities were already skipped or the number
                            // passes the unpaid count, and the value is positive.
                            var feeValue = (ShowZeroFeeCast == false || performanceNumber > unpaidNumbers) && csr.SalaryValue.HasValue && csr.SalaryValue.Value > 0;
                            if (ShowZeroFeeCast || feeValue) {
                                var limitBonusRule = new FeeCastItems(contract, cast.First().Role, cast.Key.Period, feeValue ? csr.SalaryValue.Value : 0, cast.ToList(), csr.Account) {
                                    IsCalculatory = csr.IsCalculatory
                                };
                                feeCast.Add(limitBonusRule);
                            }
                        }
                    }
                }
            }

            return feeCast;
        }

        /// <summary>
        /// Applies a salary-level rule. Casts in the rule's period are grouped by day and split
        /// into cover and non-cover, then grouped by activity. Count-based fee rules take matching
        /// activities first, and each activity left gets the duration and type rule chosen by
        /// GetFeeRule.
        /// </summary>
        private List<FeeCastItems> AddRuleFee(IEnumerable<ts_DataCast> allCasts, ts_DataContractSalaryRules csr, object contractRoleOrContract) {
            var feeCast = new List<FeeCastItems>();

            #region daily
            // daily activity count
            foreach (var dayCast in allCasts.Where(n => csr.EffectivPeriod.ContainsDate(n.Activity.Date, false)).GroupBy(n => n.Activity.Date2)) {
                // Days without valid salary level data produce no fee.
                var salaryData = csr.SalaryLevel.GetSalaryLevelDataByDate(dayCast.Key);
                if (salaryData == null) {
                    continue;
                }

                foreach (var cover in dayCast.GroupBy(n => n.IsCover)) {
                    // Activities where any cast is already in ExistingFee are dropped before any
                    // rule is applied.
                    var activityCast = cover
                                    .OrderBy(n => n.Start)
                                    .GroupBy(n => n.Activity)
                                    .Where(n => ExistingFee == null || !ExistingFee.Overlaps(n.Select(nn => nn.CastId)))
                                    .ToDictionary(n => n.Key, n => n.ToList());

                    if (salaryData.HasFeeRuleByActivityCount) {
                        // Count rules valid on this day whose cover flag matches this group.
                        var activityCount = salaryData.FeeRuleSettings.FeeRules.Where(n => n.CheckDateRules(dayCast.Key) && n.ActivityCount != null && n.IsCoverFee == cover.Key);
                        foreach (var feeRule in activityCount) {
                            var activityCastFiltered = activityCast.Where(n => feeRule.ContainsActivityType(n.Key.ActivityType)).ToList();

                            // A count rule applies when the number of matching activities equals
                            // its count; a count of -1 accepts any nonzero number. Example: a
                            // count of 2 on a day with three matching performances is skipped.
                            if (activityCastFiltered.Count != feeRule.ActivityCount) {
                                if (activityCastFiltered.Count <= 0) {
                                    continue;
                                }
                                if (feeRule.ActivityCount != -1) {
                                    continue;
                                }
                            }

                            // One entry spans from the earliest start to the latest end of the
                            // matched activities; the rule name becomes the note only when it
                            // covers more than one activity.
                            feeCast.AddRange(AddRuleFeeEntry(contractRoleOrContract, activityCastFiltered.SelectMany(n => n.Value).ToList(), new Zeitraum(activityCastFiltered.Min(n => n.Key.Start), activityCastFiltered.Max(n => n.Key.End)), feeRule, csr.Account, salaryData.FeeRuleSettings.UseMaskTimes, csr.IsCalculatory, activityCastFiltered.Count > 1 ? feeRule.Name : null));

                            // Matched activities are removed so the remaining rules cannot pay
                            // them again.
                            foreach (var act in activityCastFiltered) {
                                activityCast.Remove(act.Key);
                            }
                        }
                    }

                    foreach (var activityCast1 in activityCast) { // remaining casts with no count filter
                        // The duration here is the span of all casts of the activity, with or
                        // without mask times.
                        var feeRule = GetFeeRule(salaryData, dayCast.Key, activityCast1.Key.ActivityType, cover.Key, () => GetMinutes(salaryData.FeeRuleSettings.UseMaskTimes, activityCast1.Value));
                        if (feeRule != null) {
                            // Rules with neither a fixed fee nor an hourly rate create nothing.
                            if (feeRule.Fee > 0 || feeRule.HourlyRate > 0) {
                                feeCast.AddRange(AddRuleFeeEntry(contractRoleOrContract, activityCast1.Value.ToList(), activityCast1.Key.Period, feeRule, csr.Account, salaryData.FeeRuleSettings.UseMaskTimes, csr.IsCalculatory, feeRule.Name));
                            }
                        }

                    }
                }
            }
            #endregion

            return feeCast;
        }
               
        /// <summary>
        /// Null gives 0 minutes. Several casts span from the earliest start to the latest end.
        /// Example: casts from 19:00 to 21:00 and from 19:30 to 22:00 give 180 minutes.
        /// </summary>
        private int GetMinutes(bool useMaskTimes, List<ts_DataCast> activityCast) {
            if (activityCast == null) {
                return 0;
            }

            Zeitraum it;
            if (activityCast.Count == 1) {
                it = useMaskTimes ? activityCast[0].PeriodWithOffsets : activityCast[0].Period;
            }
            else {
                it = useMaskTimes ?
                    new Zeitraum(activityCast.Min(c => c.StartWithOffset), activityCast.Max(c => c.EndWithOffset))
                    : new Zeitraum(activityCast.Min(c => c.Start), activityCast.Max(c => c.End));
            }

            return (int)it.GetTimeSpan().TotalMinutes;
        }

        /// <summary>
        /// Without mask times the activity period is used. With them, the start is moved by the
        /// role's start offset and the end time by its cleanup minutes; for several roles, the
        /// smallest offset and largest cleanup are taken, and missing values count as 0.
        /// </summary>
        public static int GetMinutes(bool useMaskTimes, ts_DataActivity activity, IList<ts_DataRole> roles) {
            Zeitraum it;
            if (roles.Count == 1) {
                it = useMaskTimes ?
                    new Zeitraum(activity.Start.AddMinutes(roles[0].GetStartOffsetMinutes().GetValueOrDefault()), activity.EndTime.AddMinutes(roles[0].GetCleanUpMinutes().GetValueOrDefault())) :
                    activity.Period;
            }
            else {
                it = useMaskTimes ?
                    new Zeitraum(activity.Start.AddMinutes(roles.Min(n => n.GetStartOffsetMinutes().GetValueOrDefault())), activity.EndTime.AddMinutes(roles.Max(n => n.GetCleanUpMinutes().GetValueOrDefault())))
                    : activity.Period;
            }

            return (int)it.GetTimeSpan().TotalMinutes;
        }

        /// <summary>
        /// Gets fee of a contract
        /// </summary>
        /// <param name="salaryData">Salary Level data</param>
        /// <param name="day">date to filter rules</param>
        /// <param name="activityType">activity type to filter rules</param>
        /// <param name="isCover"></param>
        /// <returns>matching FeeRlue</returns>
        public static FeeRule GetFeeRule([NotNull] ts_DataSalaryLevelData salaryData, Date day, [NotNull] ts_DataActivityType activityType, bool isCover, Func<int> getDurationMinutes) {
            // Count rules are ignored. Rules are tried from the largest minimum duration down, so
            // the longest threshold the duration meets wins. Example: with thresholds of 0, 120
            // and 240 minutes, a 150-minute cast gets the 120 rule, provided type, date and cover
            // flag also match.
            return salaryData.FeeRuleSettings.FeeRules.OrderByDescending(r => r.Minutes).FirstOrDefault(n => {
                if (n.ActivityCount == null) {
                    // The duration delegate is only called for rules with a nonzero minimum, and
                    // may be called once per such rule.
                    if (n.Minutes == 0 || getDurationMinutes() >= n.Minutes) {
                        if (n.ContainsActivityType(activityType) && n.CheckDateRules(day)) {
                            return n.IsCoverFee == isCover;
                        }
                    }
                }

                return false;
            });
        }

        /// <summary>
        /// Fixed fee plus the hourly rate times the longest single cast's minutes, rounded to two
        /// decimals. When the rule uses a role category factor, the largest factor of the selected
        /// kind among the casts multiplies the result; Max ignores null factors, and with none the
        /// fee is unchanged.
        /// </summary>
        public static double CalculateFee(FeeRule feeRule, bool useMaskTime, IEnumerable<ts_DataCast> cast) {
            var fee = feeRule.Fee;
            if (feeRule.HourlyRate > 0) {
                var maxMinutes = cast.Max(n => GetMinutes(useMaskTime, n));
                fee += Math.Round(feeRule.HourlyRate * maxMinutes.MinutesToHour(), 2, MidpointRounding.AwayFromZero);
            }

            if (feeRule.UsedRoleCategoryFactor == UsedRoleCategoryFactor.None) {
                return fee;
            }

            double? factor;
            if (feeRule.UsedRoleCategoryFactor == UsedRoleCategoryFactor.PerformanceFee) {
                factor = cast.Max(n => n.Role.RoleCategory?.PerformanceFeeFactor);
            }
            else {
                factor = cast.Max(n => n.Role.RoleCategory?.RehearsalFeeFactor);
            }

            if (factor is { } df) {
                return fee * df;
            }

            return fee;
        }

        /// <summary>
        /// Same as the cast version, but with given minutes and the largest factor among the given
        /// roles.
        /// </summary>
        public static double CalculateFee(FeeRule feeRule, bool useMaskTime, IEnumerable<ts_DataRole> role, int minutes) {
            var fee = feeRule.Fee;
            if (feeRule.HourlyRate > 0) {
                fee += Math.Round(feeRule.HourlyRate * minutes.MinutesToHour(), 2, MidpointRounding.AwayFromZero);
            }

            if (feeRule.UsedRoleCategoryFactor == UsedRoleCategoryFactor.None) {
                return fee;
            }

            double? factor;
            if (feeRule.UsedRoleCategoryFactor == UsedRoleCategoryFactor.PerformanceFee) {
                factor = role.Max(n => n.RoleCategory?.PerformanceFeeFactor);
            }
            else {
                factor = role.Max(n => n.RoleCategory?.RehearsalFeeFactor);
            }

            return factor.HasValue ? fee * factor.Value : fee;
        }

        /// <summary>
        /// Single-cast version: the cast's own minutes and its role's factor.
        /// </summary>
        public static double CalculateFee(FeeRule feeRule, bool useMaskTime, ts_DataCast cast) {
            var fee = feeRule.Fee;
            if (feeRule.HourlyRate > 0) {
                fee += Math.Round(feeRule.HourlyRate * GetMinutes(useMaskTime, cast).MinutesToHour(), 2, MidpointRounding.AwayFromZero);
            }

            if (feeRule.UsedRoleCategoryFactor == UsedRoleCategoryFactor.None) {
                return fee;
            }

            double? factor;
            if (feeRule.UsedRoleCategoryFactor == UsedRoleCategoryFactor.PerformanceFee) {
                factor = cast.Role.RoleCategory?.PerformanceFeeFactor;
            }
            else {
                factor = cast.Role.RoleCategory?.RehearsalFeeFactor;
            }

            return factor.HasValue ? fee * factor.Value : fee;
        }

        /// <summary>
        /// Produces the fee items for one rule. The entries refer to the engagement when one is
        /// passed, and otherwise to the contract.
        /// </summary>
        private IEnumerable<FeeCastItems> AddRuleFeeEntry(object contractRoleOrContract, IList<ts_DataCast> activityCast, Zeitraum period, FeeRule feeRule, ts_DataTimeAccount account, bool usMaskTime, bool isCalculatory, string note = null) {
            FeeCastItems CreateFee(ts_DataRole role, double fee) {
                if (contractRoleOrContract is ts_DataContractEngagement cr) {
                    return new FeeCastItems(cr, role, period, fee, activityCast, account) { Note = note, IsCalculatory = isCalculatory };
                }

                return new FeeCastItems((ts_DataContract)contractRoleOrContract, role, period, fee, activityCast, account) { Note = note, IsCalculatory = isCalculatory };
            }

            // A per-role rule gives each cast its own item with its own fee. Otherwise one item
            // covers all casts, priced over them and attributed to the first cast's role.
            if (feeRule.IsFeeIsPerRole) {
                foreach (var ac in activityCast) {
                    var fee = CalculateFee(feeRule, usMaskTime, ac);
                    yield return CreateFee(ac.Role, fee);
                }
            }
            else {
                var fee = CalculateFee(feeRule, usMaskTime, activityCast);
                var first = activityCast.First();
                yield return CreateFee(first.Role, fee);
            }
        }

        /// <summary>
        /// After the production, genre and ExistingFee checks, the status filters that are set must
        /// all match. The contract-date filter rejects casts without a contract date.
        /// </summary>
        private bool IsInCast(ts_DataCast cast) {
            if (IsInProductionByActivity(cast.Activity) == false) {
                return false;
            }

            if (ExistingFee != null && ExistingFee.Contains(cast.CastId)) {
                return false;
            }

            if (CastStatusFilter == null && CastContractDateStatusFilter == null) {
                return true;
            }

            if (CastContractDateStatusFilter != null && CastStatusFilter == null) {
                if (cast.ContractDate == null) {
                    return false;
                }

                return CastContractDateStatusFilter.Contains(cast.ContractDate.Status);
            }

            if (CastContractDateStatusFilter == null && CastStatusFilter != null) {
                return CastStatusFilter.Contains(cast.CastStatus);
            }

            return cast.ContractDate != null && CastContractDateStatusFilter.Contains(cast.ContractDate.Status) &&
                   CastStatusFilter.Contains(cast.CastStatus);
        }

        private bool IsInProductionByActivity(ts_DataActivity activity) {
            // The genre is checked only when a genre filter is set, after the production check.
            if (ContainsProduction(activity.ProductionId) == false) {
                return false;
            }

            if (GenreFilter != null && ContainsGenre(activity.Production.GenreId) == false) {
                return false;
            }

            return true;
        }
        #endregion

        #region *************** private methods ************
        /// <summary>
        ///     The season periods overlapping the period, in order; cast fees are worked out only inside them.
        /// </summary>
        private void InitSeasonPeriods() {
            // Both constructors call this once; it is the only place that fills the season list.
            foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(m_period).OrderBy(n => n.Start)) {
                m_periodsOfSeasons.Add(season.Period);
            }
        }

        /// <summary>
        ///     Fees of the casts by the salary rules of the contract or engagement: the fee rules of a salary level, or a
        ///     fixed value per activity (PrintRate) or per hour of cast time (Stunden). Lump sums, monthly salaries and
        ///     limits are paid elsewhere.
        /// </summary>
        private IEnumerable<FeeCastItems> AddSoliFee(IEnumerable<ts_DataCast> casts, IEnumerable<ts_DataContractSalaryRules> rules, object contractRoleOrContract) {
            // The casts are materialized because they are walked once for each rule. Limit rules
            // are excluded, since AddLimitBonusFee pays them.
            var castList = casts.ToList();
            var feeCast = new List<FeeCastItems>();
            foreach (var csr in rules.Where(n => n.CostType != MaturityCostType.Limit && ContainsMaturityCostType(n.CostType) && (AddCalculationItems || n.IsCalculatory == false))) {
                // A rule with a salary level is priced entirely by its fee rules and skips the
                // fixed-value path.
                if (csr.SalaryLevel != null) {
                    feeCast.AddRange(AddRuleFee(castList, csr, contractRoleOrContract));
                    continue;
                }

                // Without a salary level, only rules with a salary billed per PrintRate or Stunden
                // are used.
                if (!csr.HasSalary || !csr.SalaryPro.EqualsAny(ts_DataContractEngagement.eVAbrechnung.PrintRate, ts_DataContractEngagement.eVAbrechnung.Stunden)) {
                    continue;
                }

                var activityTypes = csr.ActivityTypes;
                // Casts in the rule's period whose activity type is in the rule's list and whose
                // fee is not already covered, grouped by activity.
                foreach (var activityCast in castList.Where(n => csr.EffectivPeriod.ContainsDate(n.Activity.Date, false) && activityTypes.Contains(n.Activity.ActivityType) && (ExistingFee == null || !ExistingFee.Contains(n.CastId))).GroupBy(n => n.Activity)) {
                    var castsOfActivity = activityCast.ToList();
                    // Stunden pays the value times the hours spanned by the activity's casts,
                    // without mask times, rounded to two decimals. Example: 20 per hour over 90
                    // minutes gives 30. PrintRate pays the value once per activity.
                    var fee = csr.SalaryPro == ts_DataContractEngagement.eVAbrechnung.Stunden
                        ? Math.Round(csr.SalaryValue.Value * GetMinutes(false, castsOfActivity).MinutesToHour(), 2, MidpointRounding.AwayFromZero)
                        : csr.SalaryValue.Value;
                    if (fee == 0) {
                        continue;
                    }

                    // The item is attributed to the role of the activity's first cast.
                    var role = castsOfActivity[0].Role;
                    feeCast.Add(contractRoleOrContract is ts_DataContractEngagement cr
                        ? new FeeCastItems(cr, role, activityCast.Key.Period, fee, castsOfActivity, csr.Account) { IsCalculatory = csr.IsCalculatory }
                        : new FeeCastItems((ts_DataContract)contractRoleOrContract, role, activityCast.Key.Period, fee, castsOfActivity, csr.Account) { IsCalculatory = csr.IsCalculatory });
                }
            }

            return feeCast;
        }

        /// <summary>
        ///     Gets calendar week or activity period
        /// </summary>
        /// <param name="period"></param>
        /// <param name="ContractTypesCategory"></param>
        /// <returns></returns>
        private static Zeitraum GetPeriod(Zeitraum period, ts_DataContractEngagement.eVAbrechnung ContractTypesCategory) {
            // Maps a billing type to a period: lump sum to the base period, monthly to the
            // calendar month of the start, weekly to seven days starting at the Monday that
            // GetLastWeekday returns for the start date, and daily to the start day; any other
            // type returns the period unchanged.
            switch (ContractTypesCategory) {
                case ts_DataContractEngagement.eVAbrechnung.LumpSum:
                    return ts_DateTime.BaseDatePeriod;

                case ts_DataContractEngagement.eVAbrechnung.Monthly:
                    return new Zeitraum(period.Start.Date.GetFirstDayInMonth(), period.Start.Date.GetLastDayInMonth());

                case ts_DataContractEngagement.eVAbrechnung.Weekly:
                    var first = period.Start.Date.GetLastWeekday(DayOfWeek.Monday);
                    return new Zeitraum(first, first.AddDays(6));

                case ts_DataContractEngagement.eVAbrechnung.Daily:
                    return new Zeitraum(period.Start.Date, period.Start.Date);

                default:
                    return period;
            }
        }
        #endregion

        #region static methods
        /// <summary>
        /// Per engagement, items with an activity are split into internal items and others. Each of
        /// the others absorbs up to RehearsalsCompensatedByPerformance internal items in list
        /// order: their casts join its casts and those items are removed, without adding their
        /// fees. Example: a compensation of 2, three performances and five rehearsals leaves none.
        /// </summary>
        public static IEnumerable<FeeCastItems> CalculateRehearsalsCompensatedByPerformance(IList<FeeCastItems> contractFee) {
            IList<FeeCastItems> ret = new List<FeeCastItems>(contractFee.Count);
            foreach (var cashCasts in contractFee.Where(cf => cf.ContractEngagement != null).GroupBy(n => n.ContractEngagement)) {
                var contract = cashCasts.Key;
                var listDictionary = cashCasts.Where(i => i.Activity != null).ToLookup(n => n.Activity.ActivityType.IsInternal);

                var rehearsals = listDictionary[true].ToList();
                var performances = listDictionary[false].ToList();

                foreach (var performance in performances) {
                    var count = 0;
                    for (var id = 0; id < contract.RehearsalsCompensatedByPerformance; id++) {
                        if (rehearsals.Count == 0) {
                            // With no rehearsals left, the loop finishes without effect.
                            continue;
                        }
                        count++;

                        performance.Casts.AddRange(rehearsals[0].Casts);
                        rehearsals.Remove(rehearsals[0]);
                    }

                    if (count > 0) {
                        // The note records how many rehearsals this performance now includes.
                        performance.Note = string.Format(Core.Properties.Resources.CastFeeManager_Incl_RehFee, count);
                    }
                }

                // Rehearsals that were not absorbed are kept as separate items.
                ret.AddRange(performances.Union(rehearsals));
            }

            // Items without contract
            var items = contractFee.Where(i => i.Activity == null || i.ContractEngagement == null);
            ret.AddRange(items);
            return ret;
        }

        /// <summary>
        /// A one-day bonus fee on the item's date, carrying its contract, engagement, cost unit,
        /// value, name, account and maturity.
        /// </summary>
        public static BonusFee GetBonusItem(FeeProductionItems fpi) => new(fpi.Contract, fpi.ContractEngagement, new Zeitraum(fpi.Date), fpi.CostUnit, fpi.Fee, fpi.Name, fpi.Account,
                fpi.Maturity) { IsCalculatory = fpi.IsCalculatory };

        /// <summary>
        ///     Only one rule is calculated. From the order Performance -> Rehearsal -> 0 per Contract
        /// </summary>
        /// <param name="slr"> </param>
        /// <param name="rehearsalCount"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        public static (double, ts_DataTimeAccount, DateTime?) CalculateExpectedRehearsalFee(IEnumerable<ts_DataContractSalaryRules> slr, int rehearsalCount, Zeitraum period) {
            // Only Rehearsal rules overlapping the period are used. A lump-sum rule returns at
            // once. Otherwise per-rehearsal value times count, plus the salary level's rehearsal
            // fee, is summed; the account is the first one found. Example: 5 rehearsals at 40 give
            // 200.
            var salary = 0d; // fee item will be created
            ts_DataTimeAccount account = null;
            var contractSalary = false; // no fee item will be created, pass date to update data
            DateTime? endDate = null;

            foreach (var csr in slr.Where(n => n.CostType == MaturityCostType.Rehearsal && n.EffectivPeriod.OverlapsWith(period, PeriodComparisonType.Days))) {
                if (csr.HasSalary) {
                    // GetProductionFees passes only non-lump-sum rules, so from there this early
                    // return does not occur.
                    if (csr.SalaryPro!.Value == ts_DataContractEngagement.eVAbrechnung.LumpSum) {
                        return (csr.SalaryValue.Value, csr.Account, GetContractOrSalaryDate(csr, period));
                    }

                    salary += csr.SalaryValue.Value * rehearsalCount;
                    contractSalary = true;

                    if (account == null) {
                        account = csr.Account;
                    }
                }

                // The last rule that has an end date in the period supplies the date.
                var localEndDate = GetContractOrSalaryDate(csr, period);
                if (localEndDate.HasValue) {
                    endDate = localEndDate;
                }

                if (rehearsalCount > 0 && csr.SalaryLevel != null) {
                    // Uses the first salary level data valid in the period.
                    var feeRules = csr.SalaryLevel.SalaryLevelData.FirstOrDefault(n => n.ValidPeriod.OverlapsWith(period, PeriodComparisonType.Days));
                    if (feeRules != null) {
                        salary += CalculationRehearsalRuleFee(feeRules, rehearsalCount);
                        contractSalary = true;
                    }

                    if (account == null) {
                        account = csr.Account;
                    }
                }

                if (contractSalary) // break if salary found, otherwise rehearsals will be counted twice
                {
                    // Once a salary is found the count drops to 0, so later rules add nothing from
                    // the count and skip their salary level.
                    rehearsalCount = 0;
                }
            }

            return (salary, account, endDate);
        }

        private static double CalculationRehearsalRuleFee(ts_DataSalaryLevelData salary, int rehearsals) {
            // A single rule without weekdays returns its fee as it is, not multiplied by the
            // rehearsal count.
            if (salary.FeeRuleSettings.FeeRules.Count(n => n.DaysOfWeek.Count == 0) == 1) {
                return salary.FeeRuleSettings.FeeRules.Single(n => n.DaysOfWeek.Count == 0).Fee;
            }

            if (salary.FeeRuleSettings.FeeRules.Count(n => n.DaysOfWeek.Count != 0) > 0) {
                // Weekday rules share the rehearsals by their share of all weekdays. Example: 50
                // for five days and 80 for two days with 7 rehearsals gives 250 + 160 = 410.
                var dayTotal = salary.FeeRuleSettings.FeeRules.Sum(n => n.DaysOfWeek.Count);
                double totalFee = 0;
                foreach (var feeRule in salary.FeeRuleSettings.FeeRules.Where(n => n.DaysOfWeek.Count > 0)) {
                    totalFee += (feeRule.Fee * rehearsals) / dayTotal * feeRule.DaysOfWeek.Count;
                }

                return totalFee;
            }

            // No rules, or several rules without weekdays and none with weekdays, give 0.
            return 0;
        }
        #endregion
    }
}
