/*
 * A fee item for one contract on one day, booked on a time account and not tied to any cast or
 * activity. The raw amount sits in Fee. Tax, agency tax, dues and agency costs are each worked out
 * on read by the static BonusFee.GetValue from Fee, CostType, Contract and Date. Role, cost unit,
 * production and bonus are optional and set from outside. Cost center and budget item are looked
 * up on each read from the contract, role, account and date.
 */
using Jalbeno.Core;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Global;
using System;
using Jalbeno.DataClasses.TimeAccountSettings;

namespace Jalbeno.Dispo.Cast
{
    public class FeeItem : IFeeItem
    {
        [CanBeNull]
        private ts_DataCostUnit m_costUnit;

        /// <summary>
        /// Separates a cost unit that was never assigned from one that was assigned null, because
        /// null is a valid explicit value.
        /// </summary>
        private bool m_costUnitIsInitialised;

        /// <summary>
        /// Fee booked on the account for the contract on the given day.
        /// </summary>
        public FeeItem(DateTime date, [NotNull] ts_DataContract contract, [NotNull] ts_DataTimeAccount account, double fee)
        {
            Date = date;
            // Period is built once from the given day; a later change through the Date setter does
            // not move it.
            Period = new Zeitraum(date);
            Contract = contract;
            Account = account;
            Fee = fee;
        }

        /// <summary>
        /// Explicitly set production; while it is null, Production falls back to the role's
        /// production.
        /// </summary>
        [CanBeNull]
        private ts_DataProduction m_production;

        /// <summary>
        /// Datum vom Einsatz
        /// </summary>
        public DateTime Date { get; set; }

        public Zeitraum Period { get; }

        [NotNull]
        public ts_DataContract Contract { get; set; }

        /// <summary>
        /// Account für das zu berechende Honorarposten
        /// </summary>
        [NotNull]
        public ts_DataTimeAccount Account { get; set; }

        [CanBeNull]
        public ts_DataCostCenter CostCenter
        {
            get
            {
                return RuleCriteriaCostCenterSettings.GetCostCenterByRule(Contract, this.Role, Date);
            }
        }

        public MaturityCostType CostType
        {
            get
            {
                // Only the fee-and-salary payroll formula carries a maturity cost type; any other
                // formula yields the enum's default value.
                if (Account.Formula != ts_DataTimeAccount.eFormula.Payroll_FeeAndSalaryCalculation)
                {
                    return default(MaturityCostType);
                }
                // For that formula the account settings are expected to be FeeAndSalarySettings;
                // the explicit cast throws InvalidCastException otherwise.
                return ((FeeAndSalarySettings)Account.Settings).MaturityCostType;
            }
        }

        /// <summary>
        /// Wert des Honorarbetrags ohne Steuern, Nebenkosten, etc.
        /// (z.B. aus DataMaturity)
        /// </summary>
        public double Fee { get; set; }

        /// <summary>
        /// Wird der Posten mit echter Abgabe/Auszahlung gekennzeichnet
        /// </summary>
        public bool IsCalculatory { get; set; }

        public double SalesTaxValue
        {
            get
            {
                // Same call as GetValue(FeeValuePart.Tax); the four value properties differ only
                // in the part they ask for.
                return BonusFee.GetValue(
                    FeeValuePart.Tax,
                    Fee,
                    CostType,
                    Contract,
                    Date);
            }
        }

        public double AgencySalesTaxValue
        {
            get
            {
                return BonusFee.GetValue(
                    FeeValuePart.AgencyTax,
                    Fee,
                    CostType,
                    Contract,
                    Date);
            }
        }

        [CanBeNull]
        public ts_DataTaxes SalesTax
        {
            get
            {
                // Without a sales tax type on the contract there is no tax record. Otherwise the
                // tax of that type is read from the cached calendar day of Date.
                if (Contract.SalesTaxType.HasValue)
                {
                    return ts_evt.BasicCache.GetCalenderDay(Date).GetSalesTax(Contract.SalesTaxType.Value);
                }

                return null;
            }
        }

        public double SocialCosts
        {
            get
            {
                return BonusFee.GetValue(
                    FeeValuePart.Dues,
                    Fee,
                    CostType,
                    Contract,
                    Date);
            }
        }

        public double AgencyCosts
        {
            get
            {
                return BonusFee.GetValue(
                    FeeValuePart.Agency,
                    Fee,
                    CostType,
                    Contract,
                    Date);
            }
        }

        [CanBeNull]
        public ts_DataRole Role { get; set; }

        [CanBeNull]
        public ts_DataProduction Production
        {
            get
            {
                if (m_production != null)
                {
                    return m_production;
                }

                // Setting Production back to null makes the role's production apply again.
                if (Role != null)
                {
                    return Role.Production;
                }

                return null;
            }
            set
            {
                this.m_production = value;
            }
        }

        [CanBeNull]
        public ts_DataCostUnit CostUnit
        {
            // Until a cost unit is set (null included), the contract's cost unit applies.
            get => m_costUnitIsInitialised ? m_costUnit : Contract.CostUnit;
            set
            {
                m_costUnit = value;
                this.m_costUnitIsInitialised = true;
            }
        }

        [CanBeNull]
        public ts_DataBudgetItem BudgetItem
        {
            get
            {
                // Looked up on every read, and the result depends on Role, so setting Role later
                // changes it.
                return BonusFee.GetBudgetItemByContract(Contract, Account, Date, Role);
            }
        }

        /// <summary>
        /// A plain fee has no casts and no activity, so Casts and Activity always return null.
        /// </summary>
        public IList<ts_DataCast> Casts => null;

        [CanBeNull]
        public ts_DataBonus Bonus { get; set; }

        [CanBeNull]
        public ts_DataActivity Activity => null;

        /// <summary>
        /// Lets callers ask for any FeeValuePart with the same arguments the named value properties
        /// use.
        /// </summary>
        public double GetValue(FeeValuePart part)
        {
            return BonusFee.GetValue(
                part,
                Fee,
                CostType,
                Contract,
                Date);
        }
    }
}
