/*
 * Wraps one ts_DataBudget record as a bindable budget position and works out how much of it is
 * consumed and how much is still available. The reference properties write through to the wrapped
 * record and raise PropertyChanged, while the numeric and text fields write through without
 * notification. Consumption comes from orders for Material cost types and from contracts for
 * Person cost types. Each list is loaded lazily from ts_evt.aktConnection on first read and cached
 * along with the consumed sum. The static PreLoad methods fill these lists for many positions with
 * one query each, and setting a list clears the cached sum so it is recomputed from the new list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.CostManagement;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Contract.Budget;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Budget
{
    /// <summary>
    /// Identity, hashing and ordering all come from the wrapped budget, so two models over the same
    /// budget are equal even if they exclude different orders.
    /// </summary>
    public class BudgetPositionModel : IDataClass, IFormattable, INotifyPropertyChanged, IComparable, IComparable<BudgetPositionModel>
    {
        /// <summary>
        /// The wrapped record: every property reads or writes it, and Save, Delete, RejectChanges,
        /// IsNew and IsDirty act on it directly.
        /// </summary>
        private readonly ts_DataBudget m_budget;

        public ts_DataBudget Budget => m_budget;

        public string Compta => m_budget.Compta;

        public ts_DataCostUnit CostUnit
        {
            get => m_budget.CostUnit;
            set
            {
                // The equality check suppresses the notification when the same cost unit is
                // assigned again, and the other reference setters below do the same.
                if (m_budget.CostUnit == value) return;
                m_budget.CostUnit = value;
                OnPropertyChanged();
            }
        }

        public bool IsCostUnitBudget => CostUnit != null;

        [Required]
        [NotNull]
        public ts_DataCostTypes CostType
        {
            get => m_budget.CostType;
            set
            {
                if (m_budget.CostType == value) return;
                m_budget.CostType = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [NotNull]
        public ts_DataCostCenter CostCenter
        {
            get => m_budget.CostCenter;
            set
            {
                if (m_budget.CostCenter == value) return;
                m_budget.CostCenter = value;
                OnPropertyChanged();
            }
        }

        public bool IsCostCenterReadOnly => m_budget.IsCostCenterReadOnly;

        public ts_DataCostCenter MainCostCenter => CostCenter?.ParentCostCenter;

        /// <summary>
        /// Taken from the genre of the cost unit's first production, and null when there is no cost
        /// unit or it has no productions.
        /// </summary>
        [CanBeNull]
        public ts_DataGenre ProductionType => CostUnit!=null && CostUnit.Productions.Count>0
            ? CostUnit.Productions[0].Production.Genre
            : null;

        public ts_DataBudgetItem BudgetItem
        {
            get => m_budget.BudgetItem;
            set
            {
                if (m_budget.BudgetItem == value) return;
                m_budget.BudgetItem = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [NotNull]
        public ts_DataBudgetPeriod BudgetPeriod
        {
            get => m_budget.BudgetPeriod;
            set
            {
                if (m_budget.BudgetPeriod == value) return;
                m_budget.BudgetPeriod = value;
                OnPropertyChanged();
            }
        }

        public bool IsBudgetPeriodReadOnly => m_budget.IsBudgetPeriodReadOnly;

        /// <summary>
        /// These write-through properties raise no PropertyChanged, so bound views are not told
        /// when they change.
        /// </summary>
        public double BudgetValue { get => m_budget.BudgetValue; set => m_budget.BudgetValue = value; }

        public double ReserveBudgetValue { get => m_budget.ReserveBudgetValue; set => m_budget.ReserveBudgetValue = value; }

        public double UnblockedBudgetValue => m_budget.UnblockedBudgetValue;

        public string Note { get => m_budget.Note; set => m_budget.Note = value; }

        public bool IsInactive { get => m_budget.IsInactive; set => m_budget.IsInactive = value; }

        public decimal? BudgetHypotheses1 { get => m_budget.BudgetHypotheses1; set => m_budget.BudgetHypotheses1 = value; }

        public decimal? BudgetHypotheses2 { get => m_budget.BudgetHypotheses2; set => m_budget.BudgetHypotheses2 = value; }

        public decimal? BudgetHypotheses3 { get => m_budget.BudgetHypotheses3; set => m_budget.BudgetHypotheses3 = value; }

        public decimal? BudgetHypotheses4 { get => m_budget.BudgetHypotheses4; set => m_budget.BudgetHypotheses4 = value; }

        public decimal? BudgetHypotheses5 { get => m_budget.BudgetHypotheses5; set => m_budget.BudgetHypotheses5 = value; }

        public IList<ts_DataOrder> OrderList
        {
            get
            {
                // Loaded once and cached; a null CostType or any category other than Material
                // yields an empty list, and only the setter replaces the cached list.
                if (m_orderList == null)
                {
                    if (CostType?.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Material)
                    {
                        // The query is restricted to this single budget, and positions are
                        // preloaded on the result before it is returned.
                        m_orderList = new ts_DataOrder_C(ts_evt.aktConnection, new OrderFilter { Budgets = new[] { Budget } });
                        var items = m_orderList as ts_DataOrder_C;
                        items.PreLoadPositions();
                    }
                    else
                    {
                        m_orderList = new List<ts_DataOrder>(0);
                    }
                }
                return m_orderList;
            }
            set
            {
                // Clearing m_consumedBudget makes the next ConsumedBudget read sum over the new
                // list, and the static preload methods rely on this.
                m_orderList = value;
                m_consumedBudget = null;
            }
        }

        public IList<ts_DataContract> ContractList
        {
            get
            {
                if (m_contractList == null)
                {
                    // Loading requires the Person category and both a CostUnit and a CostCenter,
                    // and BudgetPeriod must also be set because its Period feeds the filter.
                    if (CostType?.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Person &&
                        CostUnit != null && CostCenter != null)
                    {
                        var contracts = new ts_DataContract_C(ts_evt.aktConnection, 
                            new ContractFilter
                            {
                                Period = BudgetPeriod.Period,
                                CostCenterOrCostCenterNull = new[] { m_budget.CostCenter },
                                CostUnits = new[] { m_budget.CostUnit },
                                IsBudgetRelevant = true,
                                PreLoadingData = ContractFilter.PreLoading.ContractStatus | ContractFilter.PreLoading.WorkPeriodSums | ContractFilter.PreLoading.Personen | ContractFilter.PreLoading.COSTunits
                            });
                        contracts.LoadPersonen();
                        ((ts_DataContractEngagement_C)contracts.GetPreLoadedData(ContractFilter.PreLoading.Engagements)).LoadRollen();
                        // The filter also admits contracts without a cost center, so a contract is
                        // kept only if its effective cost center at the budget period's start date
                        // resolves to this position's CostCenter.
                        m_contractList = contracts.Where(n => n.GetEffectiveCostCenter(m_budget.BudgetPeriod.StartDate) == CostCenter).ToList();
                    }
                    else
                    {
                        m_contractList = new List<ts_DataContract>(0);
                    }
                }
                return m_contractList;
            }
            set
            {
                m_contractList = value;
                m_consumedBudget = null;
            }
        }

        public int OrderAndContractCount => OrderList.Count + ContractList.Count;

        /// <summary>
        /// Cached until OrderList or ContractList is set; changing CostType, CostUnit or the period
        /// does not reset the cached value.
        /// </summary>
        public Double ConsumedBudget
        {
            get
            {
                if (m_consumedBudget == null)
                {
                    if (CostType?.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Material)
                    {
                        var orderService = Dependency.Resolve<IValidationService>();
                        // Material: sums the local-currency end prices of orders that are not
                        // cancelled, that the validation service says need a budget check, and
                        // that are not the excluded order given to the constructor, then rounds
                        // the total to two decimal places.
                        m_consumedBudget = Math.Round(OrderList
                            .Where(n => n.IsCanceled != CancelState.ttCanceled && orderService.NeedsOrderBudgetCheck(n) && n != m_excludedOrder)
                            .Sum(o => o.EndPriceInLocalCurrency), 2);
                    }
                    else
                    {
                        // All other categories, including a null CostType: sums each contract's
                        // calculated cost for the budget period and CostUnit, skipping Declined
                        // and Unknown approval states, so an empty list gives 0.
                        m_consumedBudget = Math.Round(ContractList
                            .Where(n => !n.ContractApprovalStatus.StatusTyp.EqualsAny(ts_DataContractApprovalStatus.ContractStatusTyp.Declined, ts_DataContractApprovalStatus.ContractStatusTyp.Unknown))
                            .Sum(n => ContractCosts.CalculateContract(n.ContractData, m_budget.BudgetPeriod.Period, CostUnit, useContractCostcenter:true)), 2);
                    }
                }
                return m_consumedBudget.Value;
            }
        }

        /// <summary>
        /// Example: an unblocked value of 1000.00 and a consumed value of 250.56 give 749.44, and
        /// the second rounding keeps the double subtraction at two decimals.
        /// </summary>
        public Double AvailableBudget => Math.Round(UnblockedBudgetValue - ConsumedBudget, 2);

        private readonly ts_DataOrder m_excludedOrder;
        private IList<ts_DataOrder> m_orderList;
        private IList<ts_DataContract> m_contractList;
        private double? m_consumedBudget;

        public BudgetPositionModel([NotNull] ts_DataBudget budget) : this(budget, null) { }

        /// <summary>
        /// excludedOrder leaves one order out of the material consumed sum, and null excludes
        /// nothing.
        /// </summary>
        public BudgetPositionModel([NotNull] ts_DataBudget budget, [CanBeNull] ts_DataOrder excludedOrder)
        {
            m_budget = budget;
            m_excludedOrder = excludedOrder;
        }

        public bool Save(out string message) => m_budget.Save(out message);

        public bool IsNew => m_budget.IsNew;

        public bool IsDirty => m_budget.IsDirty;

        public bool Delete() => m_budget.Delete();

        public void RejectChanges() => m_budget.RejectChanges();

        public static void PreLoadConsumeMaterialdBudget(IList<BudgetPositionModel> models)
        {
            // Every model needs a CostType here because it is dereferenced without a null check,
            // and ToDictionary throws if two models share a BudgetId.
            var materialModels = models.Where(n => n.CostType.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Material).ToDictionary(n => n.Budget.BudgetId);
            // Each material model first gets an empty list, so a budget with no orders ends up
            // with an empty list instead of running its own query when OrderList is read.
            materialModels.Values.ForEach(n => n.OrderList = new List<ts_DataOrder>(0));
            var query = new ts_DataOrder_C(ts_evt.aktConnection, new OrderFilter { Budgets = materialModels.Values.Select(n => n.Budget) });

            query.PreLoadPositions();
            // Orders are grouped by BudgetId, and each group replaces the list of the model with
            // that id, which also clears that model's cached consumed sum.
            foreach (var orderGroup in query.GroupBy(n => (int)n.BudgetId))
            {
                materialModels[orderGroup.Key].OrderList = orderGroup.ToList();
            }
        }

        public static void PreLoadConsumedContractBudget(IList<BudgetPositionModel> models)
        {
            var contractModels = models.Where(n => n.CostType.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Person).ToList();
            // Returns before any query when there are no Person models.
            if (contractModels.Count == 0) return;

            // Empty lists are assigned so the loop below appends to them instead of triggering a
            // lazy per-model query, and a model that matches no contract keeps an empty list.
            contractModels.ForEach(n => n.ContractList = new List<ts_DataContract>(0));

            // One query spans from the earliest period start to the latest period end and covers
            // all the models' cost centers and non-null cost units, so it can return contracts
            // that fit no single model; the matching loop sorts them out.
            var query = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter
            {
                Period = new Zeitraum(contractModels.Min(n => n.BudgetPeriod.StartDate), contractModels.Max(n => n.BudgetPeriod.EndDate)),
                CostCenterOrCostCenterNull = contractModels.Select(n => n.CostCenter),
                CostUnits = contractModels.Where(n => n.CostUnit != null).Select(n => n.CostUnit),
                IsBudgetRelevant = true,
                PreLoadingData = ContractFilter.PreLoading.ContractStatus | ContractFilter.PreLoading.WorkPeriodSums | ContractFilter.PreLoading.Personen | ContractFilter.PreLoading.COSTunits
            });
            query.LoadPersonen();
            ((ts_DataContractEngagement_C)query.GetPreLoadedData(ContractFilter.PreLoading.Engagements)).LoadRollen();

            // Unlike the ContractList getter, which resolves the effective cost center at the
            // budget period's start date, this matching resolves it at the contract's start.
            foreach (var contract in query)
            {
                // Each contract goes to every position whose period overlaps it, whose cost
                // center matches the contract's effective cost center at the contract start, and
                // whose cost unit is one of the contract's. A contract that matches no position is
                // dropped.
                var budgetModels = contractModels.Where(n => n.BudgetPeriod.Period.OverlapsWith(contract.Period)
                        && n.CostCenter == contract.GetEffectiveCostCenter(contract.Period.Start)
                        && contract.GetEffectivCostUnit().Any(cn => cn == n.CostUnit)).ToList();

                foreach (var budgetModel in budgetModels)
                    budgetModel.ContractList.Add(contract);
            }
        }

        public string DescriptionAvailable => Compta.AddWithBrackets(AvailableBudget.ToString("N2"));

        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Format keys are matched as case-sensitive substrings: "compta" adds Compta, and
        /// "availablebudget" appends the available amount formatted N2 in the current culture. A
        /// format containing neither key gives an empty string, formatProvider is not used, and a
        /// null format returns Compta alone.
        /// </summary>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            if (format == null) return Compta;

            var description = string.Empty;

            if (format.Contains("compta")) description = description.AddWithSpace(Compta);
            if (format.Contains("availablebudget")) description = description.AddWithBrackets(AvailableBudget.ToString("N2"));

            return description;
        }

        protected bool Equals(BudgetPositionModel other) => m_budget.Equals(other.m_budget);

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((BudgetPositionModel)obj);
        }

        public override int GetHashCode() => m_budget.GetHashCode();

        /// <summary>
        /// Objects that are not a BudgetPositionModel are passed on as null.
        /// </summary>
        public int CompareTo([CanBeNull] object obj) => CompareTo(obj as BudgetPositionModel);

        public int CompareTo([CanBeNull] BudgetPositionModel other) => m_budget.CompareTo(other?.Budget);

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
