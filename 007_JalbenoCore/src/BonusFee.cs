#nullable enable

namespace Jalbeno.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Jalbeno.Core.Forms.Plan;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Budget;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.DataClasses.Security;
    using Jalbeno.DataClasses.TimeAccountSettings;
    using Jalbeno.Framework;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Extensions;
    using Jalbeno.Framework.Tools;

    /// <summary>
    /// Fee line for one contract, built from a bonus, a fixed value or both. Cost unit, budget
    /// item, wage type and role are resolved lazily from the contract, bonus and activity, and are
    /// cached once found.
    /// </summary>
    public class BonusFee : IRoleBonusFee, IFeeSelector
    {
        [CanBeNull]
        private readonly string m_name;
        private double? m_bonusFixValue;
        private readonly Zeitraum m_period;
        private readonly ts_DataContract m_contract;

        private ts_DataBonus? m_bonus;
        private ts_DataRole? m_role;
        private ts_DataCostUnit? m_costUnit;
        private ts_DataTimeAccount? m_account;
        private ts_DataWageType? m_wageType;
        private bool m_isWageTypeInit;

        /// <summary>
        /// Fee of a bonus on an activity; the fee's period is the activity's.
        /// </summary>
        public BonusFee([NotNull] ts_DataContract contract, [CanBeNull] ts_DataBonus? bonus, [NotNull] ts_DataActivity activity, [CanBeNull] IList<ts_DataCast>? cast)
            : this(contract, null, activity, activity.Period, bonus?.Name, cast)
        {
            m_bonus = bonus;
        }

        /// <summary>
        /// Fee of a fixed value booked on an account, e.g. a report position or a salary rule.
        /// </summary>
        public BonusFee([NotNull] ts_DataContract contract, [CanBeNull] ts_DataTimeAccount? account, [CanBeNull] ts_DataCostUnit? costUnit, [CanBeNull] ts_DataActivity? activity,
            [CanBeNull] ts_DataWageType? wageType, Zeitraum period, double value, [CanBeNull] string? name)
            : this(contract, null, activity, period, name, null)
        {
            m_account = account;
            m_costUnit = costUnit;
            WageType = wageType;
            m_bonusFixValue = value;
        }

        /// <summary>
        /// Fee of an engagement, e.g. a maturity of the contract.
        /// </summary>
        public BonusFee([NotNull] ts_DataContract contract, [CanBeNull] ts_DataContractEngagement? contractEngagement, Zeitraum period, [CanBeNull] ts_DataCostUnit? costUnit,
            double value, [CanBeNull] string? name, [CanBeNull] ts_DataTimeAccount? account, [CanBeNull] ts_DataContractDateMaturity? maturity)
            : this(contract, contractEngagement, null, period, name, null)
        {
            m_costUnit = costUnit;
            m_bonusFixValue = value;
            m_account = account;
            Maturity = maturity;
        }

        /// <summary>
        /// Fee of casts of a role with a fixed value booked on an account; the activity is the first cast's.
        /// </summary>
        protected BonusFee([NotNull] ts_DataContract contract, [CanBeNull] ts_DataContractEngagement? contractEngagement, [CanBeNull] ts_DataRole? role, Zeitraum period,
            double value, [NotNull] IList<ts_DataCast> cast, [CanBeNull] ts_DataTimeAccount? account)
            : this(contract, contractEngagement, cast.FirstOrDefault()?.Activity, period, null, cast)
        {
            m_role = role;
            m_bonusFixValue = value;
            m_account = account;
        }

        private BonusFee(ts_DataContract contract, ts_DataContractEngagement? contractEngagement, ts_DataActivity? activity, Zeitraum period, string? name, IList<ts_DataCast>? cast)
        {
            m_contract = contract ?? throw new ArgumentNullException(nameof(contract));
            ContractEngagement = contractEngagement;
            Activity = activity;
            m_period = period;
            m_name = name;
            // A copy, so that casts added to this fee later do not change the caller's list.
            m_cast = cast == null ? null : new List<ts_DataCast>(cast);
        }

        /// <summary>
        /// Indicates whether entry should only be considered for costing calculations and is therefore not printed on the current sheet
        /// </summary>
        public bool IsCalculatory { get; set; }

        /// <summary>
        /// Overridable name of the bonus fee
        /// </summary>
        [CanBeNull]
        public virtual string? Name => m_name;

        /// <summary>
        /// The wage type used for this fee.
        /// Loaded from the contract's timeaccount links to wagetypes.
        /// </summary>
        [CanBeNull]
        public ts_DataWageType? WageType
        {
            get
            {
                // The flag is set before the lookup, so a mapping that resolves to null is not
                // retried on every read.
                if (!m_isWageTypeInit)
                {
                    m_isWageTypeInit = true;
                    if (Account != null && Contract.ContractType.PersoParameter != null && Contract.ContractType.Rapport != null)
                    {
                        if (Activity is not null && Contract.ContractType.Rapport.TimeAccountWageTypeMapping.TryGetValue(Tuple.Create(Account, Activity.ActivityType), out ts_DataWageType? wageType))
                        {
                            m_wageType = wageType;
                        }
                        // The mapping with no activity type is looked up only when no
                        // activity-specific match exists.
                        else if (Contract.ContractType.Rapport.TimeAccountWageTypeMapping.TryGetValue(Tuple.Create<ts_DataTimeAccount, ts_DataActivityType>(Account, null), out wageType))
                        {
                            m_wageType = wageType;
                        }
                    }
                }

                return m_wageType;
            }
            set
            {
                m_wageType = value;
                // Assigning null leaves the init flag as it was, so a later read can still run the
                // lookup if none has happened yet.
                if (m_wageType != null)
                {
                    m_isWageTypeInit = true;
                }
            }
        }

        /// <summary>
        /// Contract of the person for which this fee applies
        /// </summary>
        [NotNull]
        public ts_DataContract Contract => m_contract;

        /// <summary>
        /// Current contract engagement of the fee.
        /// </summary>
        [CanBeNull]
        public ts_DataContractEngagement? ContractEngagement { get; protected set; }

        /// <summary>
        /// Activity for which this fee was calculated. May be empty if not based on production.
        /// </summary>
        [CanBeNull]
        public ts_DataActivity? Activity { get; }

        /// <summary>
        /// The cost center according to the contract, role, and date
        /// </summary>
        public ts_DataCostCenter? CostCenter => RuleCriteriaCostCenterSettings.GetCostCenterByRule(Contract, Role, Date);

        private ts_DataBudgetItem? m_budgetItem;
        private bool m_isBudgetItemInit;

        /// <summary>
        /// The budget item of this fee line.
        /// </summary>
        /// <remarks>
        /// When retrieved the first time it will take the budget item of the contract and if not available the default costcenter or account budget item.
        /// </remarks>
        [CanBeNull]
        public ts_DataBudgetItem? BudgetItem
        {
            get
            {
                // Resolution order is the cost unit's fixed budget item, then the activity's
                // budget item, then its tour's budget item, and finally the contract rules.
                if (m_budgetItem == null && !m_isBudgetItemInit)
                {
                    m_isBudgetItemInit = true;
                    if (CostUnit?.FixedBudgetItem != null)
                    {
                        m_budgetItem = CostUnit.FixedBudgetItem;
                    }
                    else if (Activity?.AuffDetails?.BudgetItem != null)
                    {
                        m_budgetItem = Activity?.AuffDetails?.BudgetItem;
                    }
                    else
                    {
                        m_budgetItem = Activity?.AuffDetails?.Tour?.BudgetItem;
                    }

                    if (m_budgetItem == null)
                    {
                        m_budgetItem = GetBudgetItemByContract(m_contract, Account, Date, Role);
                    }
                }

                return m_budgetItem;
            }
            set
            {
                // A fixed budget item on the cost unit always wins, and any value passed to the
                // setter is ignored.
                if (CostUnit?.FixedBudgetItem != null)
                {
                    m_budgetItem = CostUnit.FixedBudgetItem;
                    return;
                }

                m_budgetItem = value;
            }
        }

        /// <summary>
        /// The contract's own budget item comes first. Otherwise the budget item is chosen by rule
        /// from contract type, department, time account and cost center on the given date. The
        /// result is null when the contract has no department on that date.
        /// </summary>
        [CanBeNull]
        public static ts_DataBudgetItem? GetBudgetItemByContract(ts_DataContract contract, ts_DataTimeAccount? timeAccount, DateTime date, ts_DataRole? role)
        {
            if (contract.BudgetItem is not null)
            {
                return contract.BudgetItem;
            }

            var department = contract.GetContractDepartment(Jalbeno.Framework.Tools.Date.FromDateTime(date));
            if (department is null)
            {
                return null;
            }

            var contractType = contract.ContractType;
            var dep = department.WorkArea.Department;
            var costCenter = RuleCriteriaCostCenterSettings.GetCostCenterByRule(contract, role, date);
            return RuleCriteriaBudgetItemSettings.GetBudgetItemByRule(contractType, dep, timeAccount, costCenter, date);
        }

        /// <summary>
        /// List of casts for the employee. There is no guarantee that none or one is present.
        /// </summary>
        [NotNull]
        public IList<ts_DataCast> Casts
        {
            // Created lazily, so callers can add casts through this list without a null check.
            get { return m_cast ?? (m_cast = new List<ts_DataCast>(0)); }
        }

        [CanBeNull]
        private IList<ts_DataCast>? m_cast;

        /// <summary>
        /// The duty roster entry for this fee (only available for bonus fees from Perso, not from Production)
        /// </summary>
        [CanBeNull]
        public IDataDienstplanEintrag? DutyRosterEntry { get; set; }

        /// <summary>
        /// A note arbitrarily set that gets printed on the Sammel-PR-Beleg
        /// </summary>
        public string? Note { get; set; }

        /// <summary>
        /// The period for which the fee is valid
        /// </summary>
        public Zeitraum Period => m_period;

        /// <summary>
        /// The title for the fee, usually the title of the associated activity.
        /// </summary>
        public string? Title
        {
            get
            {
                if (Activity != null)
                {
                    return Activity.Title;
                }

                if (CostUnit != null)
                {
                    return CostUnit.Description;
                }

                return Properties.Resources.RoleBonus_TitleIfWithoutProduction;
            }
        }

        /// <summary>
        /// The cost unit for the fee
        /// </summary>
        /// <remarks>
        /// When retrieved the first time it will take the cost unit of the bonus and if not available
        /// the cost unit of the activity and if not the cost unit of the production.
        /// </remarks>
        [CanBeNull]
        public ts_DataCostUnit? CostUnit
        {
            get
            {
                // The result is cached only when it is not null, so a failed lookup is repeated on
                // the next read.
                if (m_costUnit == null)
                {
                    if (Bonus is not null && Bonus.FixCostUnit is not null)
                    {
                        m_costUnit = Bonus.FixCostUnit;
                    }

                    else if (Contract.CostUnit is not null)
                    {
                        m_costUnit = Contract.CostUnit;
                    }

                    else if (Activity is not null)
                    {
                        // Only a fixed cost unit type above 100 selects a cost unit from the
                        // production. That pick is the first one of the type that is bookable on
                        // the activity date, and it may be null.
                        if (Bonus is not null && Bonus.FixCostUnitType.HasValue && (int)Bonus.FixCostUnitType.Value > 100)
                        {
                            var costUnitProduction = Activity.Production.CostUnits.FirstOrDefault(n => n.CostUnit.CostUnitType == Bonus.FixCostUnitType.Value && n.CostUnit.IsBookableOn(Activity.Date));
                            m_costUnit = costUnitProduction?.CostUnit;
                        }
                        else
                        {
                            m_costUnit = Activity.CostUnit;
                        }
                    }
                }

                return m_costUnit;
            }
            set => m_costUnit = value;
        }

        /// <summary>
        /// The bonus associated with the fee. Can be null for non-bonus fees.
        /// </summary>
        [CanBeNull]
        public ts_DataBonus? Bonus
        {
            get { return m_bonus; }

            set => m_bonus = value;
        }

        private ts_DataCurrency? m_currency;

        /// <summary>
        /// The currency of the fee. Refers to a non-thaeter account usually.
        /// </summary>
        [CanBeNull]
        public ts_DataCurrency? Currency
        {
            get
            {
                // The contract's foreign currency or the account unit is returned without being
                // cached, so these fallbacks are re-evaluated each time until a value is set
                // explicitly.
                if (m_currency == null)
                {
                    if (m_contract.ForeignCurrency is not null)
                    {
                        return m_contract.ForeignCurrency;
                    }

                    if (Account != null)
                    {
                        return ts_evt.BasicCache.GetUnit(Account.Unit);
                    }

                    return null;
                }

                return m_currency;
            }

            set { m_currency = value; }
        }

        /// <summary>
        /// Sale tax value of the bonus fee in contract currency if it is not part of <see cref="Value"/>
        /// </summary>
        public double GetSalesTaxValue()
        {
            return GetValue(FeeValuePart.Tax);
        }

        /// <summary>
        /// The bonus value in contract currency
        /// </summary>
        public double GetBonusValueInContractCurrency()
        {
            // Only converted when both a rate and a currency exist. For example, a bonus of 200 at
            // rate 1.1 gives 220.
            if (m_contract.CurrencyRate.HasValue && Currency is not null)
            {
                return GetBonusValue() * m_contract.CurrencyRate.Value;
            }

            return GetBonusValue();
        }

        private DateTime Date
        {
            get
            {
                if (Activity is not null)
                {
                    return Activity.Date;
                }

                return Period.Start;
            }
        }

        public bool ValueIsMultiplied { get; set; }

        /// <summary>
        /// The requested part of the fee value, based on the bonus value of this fee
        /// </summary>
        public double GetValue(FeeValuePart part)
        {
            // Worked on the date of the activity, or the period start when there is no activity.
            return GetValue(part, GetBonusValue(), CostType, Contract, Date);
        }

        /// <summary>
        /// Adds up the requested parts of the fee. Agency fee and dues apply only for cost types
        /// other than InvoiceOnly, SalaryFee, Salary and SalaryHour, and only when a cost type is
        /// given. For example, a bonus of 100 with 10% agency and 19% tax gives agency 10, agency
        /// tax 1.9 and tax 19.
        /// </summary>
        public static double GetValue(FeeValuePart part, double bonus, MaturityCostType? costType, ts_DataContract contract, DateTime date)
        {
            var fee = 0.0d;
            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Value))
            {
                fee += bonus;
            }

            // The agency tax needs the agency amount, so both are worked out together even when
            // only the tax part is asked for.
            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Agency) || part.HasFlag(FeeValuePart.AgencyTax))
            {
                if (costType.HasValue && !costType.EqualsAny(MaturityCostType.InvoiceOnly, MaturityCostType.SalaryFee, MaturityCostType.Salary, MaturityCostType.SalaryHour) && contract.ContractDetail is not null)
                {
                    var agencyFee = bonus * contract.ContractDetail.AgencyPercentThaeater / 100;
                    if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Agency))
                    {
                        fee += agencyFee;
                    }
                
                    if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.AgencyTax))
                    {
                        fee += GetSalesTaxPercentage(costType, contract, date) * agencyFee / 100;
                    }
                }
            }

            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Tax))
            {
                fee += GetSalesTaxPercentage(costType, contract, date) * bonus / 100;
            }

            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Dues))
            {
                if (costType.HasValue && !costType.EqualsAny(MaturityCostType.InvoiceOnly, MaturityCostType.SalaryFee, MaturityCostType.Salary, MaturityCostType.SalaryHour))
                {
                    fee += bonus * contract.ContractType.Dues / 100;
                }
            }

            return fee;
        }

        [CanBeNull]
        public static ts_DataTaxes? GetSalesTax(MaturityCostType? costType, ts_DataContract contract, DateTime date)
        {
            // Sales tax exists only for SalesAmount and the Fee cost types, and only when the
            // contract has a sales tax type. It is taken from the calendar day of the date.
            if (contract.SalesTaxType.HasValue && costType.HasValue && costType.EqualsAny(MaturityCostType.SalesAmount, MaturityCostType.FeeHour, MaturityCostType.FeeMoney, MaturityCostType.FeeDefault))
            {
                return ts_evt.BasicCache.GetCalenderDay(date).GetSalesTax(contract.SalesTaxType.Value);
            }

            return null;
        }

        /// <summary>
        /// The sales tax of the fee's cost type on the fee's date; null when none applies.
        /// </summary>
        [CanBeNull]
        public ts_DataTaxes? SalesTax => GetSalesTax(CostType, Contract, Date);

        public static double GetSalesTaxPercentage(MaturityCostType? costType, ts_DataContract contract, DateTime date)
        {
            var salesTax = GetSalesTax(costType, contract, date);
            // A cost type without sales tax yields 0%, so GetValue adds nothing for tax.
            return salesTax == null ? 0 : salesTax.SalesTaxValue;
        }

        /// <summary>
        /// Maturity cost type of the fee and salary settings of the time account
        /// </summary>
        public MaturityCostType CostType
        {
            get
            {
                if (Account is not null && Account.Formula == ts_DataTimeAccount.eFormula.Payroll_FeeAndSalaryCalculation)
                {
                    // Falls back to Salary when the settings are not FeeAndSalarySettings or carry
                    // no cost type.
                    return (Account.Settings as FeeAndSalarySettings)?.MaturityCostType ?? MaturityCostType.Salary;
                }

                return MaturityCostType.Salary;
            }
        }

        /// <summary>
        /// Bonus of the fee, but doesn't include the value from AgencyPercent, SalesTax or Dues
        /// </summary>
        /// <remarks>
        /// Always keep up to date with bonus (in the database)!!
        /// </remarks>
        public double GetBonusValue()
        {
            // The time of day is dropped only on the period start, not on the activity date.
            var date = Activity?.Date ?? Period.Start.Date;
            var workingPercent = Contract.GetWorkingPercentByDate(date);
            double value;

            if (Bonus is not null)
            {
                if (Bonus.IsDayFeeMultiplier)
                {
                    // For day fee multipliers, a missing or zero fixed value counts as a factor of
                    // 1.
                    value = m_bonusFixValue.HasValue && m_bonusFixValue.Value != 0 ? m_bonusFixValue.Value : 1;
                }
                else if (m_bonusFixValue.HasValue)
                {
                    value = m_bonusFixValue.Value;
                }
                else if (Activity is not null)
                {
                    value = Bonus.GetDefaultAmountForActivity(Activity, workingPercent);
                }
                else
                {
                    value = Bonus.GetDefaultAmountForDate(Period.Start, workingPercent);
                }

                // The result is rounded to cents only here. For example, 2 × multiplier 1.5 × day
                // fee 120.00 gives 360.00. When ValueIsMultiplied is set, the raw value is
                // returned instead.
                if (Bonus.IsDayFeeMultiplier && !ValueIsMultiplied)
                {
                    var dayFee = GetDayFee();

                    return Math.Round(value * Bonus.Multiplier * dayFee, 2);
                }
            }
            else if (m_bonusFixValue.HasValue)
            {
                value = m_bonusFixValue.Value;
            }
            else
            {
                value = 0;
            }

            return value;
        }

        /// <summary>
        /// Role of the cast. Can be null for non-cast fees.
        /// </summary>
        /// <remarks>
        /// When retrieved the first time it will take the first role of the name in the list of casts.
        /// </remarks>
        [CanBeNull]
        public ts_DataRole? Role
        {
            get
            {
                if (m_role == null && m_cast != null && m_cast.Count > 0)
                {
                    // The role comes from the cast with the lowest role position, with ties broken
                    // by role id. It is cached once found.
                    m_role = m_cast.OrderBy(n => n.Role.Pos).ThenBy(n => n.RoleId).First().Role;
                }

                return m_role;
            }

            set => m_role = value;
        }

        public virtual ts_DataOwnerGroup OwnerGroup
        {
            get
            {
                if (this.Role is not null)
                {
                    return this.Role.OwnerGroup;
                }

                return this.Contract.OwnerGroup;
            }
        }

        /// <summary>
        /// The Id of the activity on which this fee applies. Can be null for non-activity linked fees.
        /// </summary>
        public int? ActivityId => Activity?.ActivityId;

        /// <summary>
        /// Activityid if one is set, otherwise the DateRange identified by GetHashCode of Period.Start
        /// </summary>
        /// <remarks>
        /// Index Fix, used so that fees that are not bound to an activity also uniform identifier (which is an integer)
        /// </remarks>
        public int ActivityIdOrDateIdentifier => ActivityId ?? Period.Start.GetHashCode();

        public string RoleBonusDescription
        {
            get
            {
                string head = Role != null && !string.IsNullOrEmpty(Role.ShortName) ? Role.ShortName : string.Empty;
                // The cast with the lowest role position overrides Role for the heading, even when
                // Role was set explicitly.
                if (Casts.Count > 0)
                {
                    head = Casts.OrderBy(n => n.Role.Pos).First().Role.ShortName;
                }

                return head.AddWithBrackets(m_name);
            }
        }

        /// <summary>
        /// Returns the day fee of the contract at the beginning of the fee
        /// </summary>
        public double GetDayFee()
        {
            // Always taken at the period start, even when an activity date exists.
            return ts_DataContractEngagement.GetDayFeeByDate(this.Contract, Period.Start.Date);
        }

        /// <summary>
        /// Summarized note of the casts
        /// </summary>
        public string CastNote
        {
            get { return Casts.JoinToString(", ", n => n.Note); }
        }

        /// <summary>
        /// Indicates whether the role is being replaced
        /// </summary>
        public bool IsReplacement
        {
            get { return Casts.Any(n => n.IsReplacement); }
        }

        /// <summary>
        /// The time account. E.g. needed for export
        /// </summary>
        [CanBeNull]
        public ts_DataTimeAccount? Account
        {
            get
            {
                if (m_account != null)
                {
                    return m_account;
                }

                if (Bonus != null)
                {
                    return Bonus.Account;
                }

                return null;
            }
            set => m_account = value;
        }

        /// <summary>
        /// The maturity of the contract for the fee
        /// </summary>
        [CanBeNull]
        public ts_DataContractDateMaturity? Maturity { get; }

        /// <summary>
        /// Gets or sets the new fixed value, overriding the <see cref="Bonus"/> value
        /// </summary>
        public double? BonusFixValue
        {
            get { return m_bonusFixValue; }
            set => m_bonusFixValue = value;
        }

        public override string ToString()
        {
            var label = Contract.PersonDisplayValue;
            if (Activity is not null)
            {
                label = label.Add(Activity + "", " - ");
            }

            if (Bonus is not null)
            {
                label = label.AddWithBrackets(Bonus.Name);
            }
            else if (Account is not null)
            {
                label = label.AddWithBrackets(Account.Name);
            }

            return label;
        }
    }
}
