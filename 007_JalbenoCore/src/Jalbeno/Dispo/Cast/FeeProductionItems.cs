/*
 * Extends FeeItem with an optional contract engagement, a settable name and an optional contract
 * date maturity. When an engagement is given, its effective cost unit for the period takes
 * precedence over the contract's.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    public partial class FeeProductionItems : FeeItem, IFeePerCast
    {
        /// <summary>
        /// Takes the account and the amount from the maturity by chaining to the constructor below,
        /// then keeps the maturity itself.
        /// </summary>
        public FeeProductionItems(
            System.DateTime date,
            [NotNull] ts_DataContract contract,
            [CanBeNull] ts_DataContractEngagement contractEngagement,
            [NotNull] ts_DataContractDateMaturity maturity) : this(date, contract, contractEngagement, maturity.Account, maturity.Amount)
        {
            this.Maturity = maturity;
        }

        /// <summary>
        /// Fee booked on the account for the contract (and its engagement) on the given day.
        /// </summary>
        public FeeProductionItems(
            System.DateTime date,
            [NotNull] ts_DataContract contract,
            [CanBeNull] ts_DataContractEngagement contractEngagement,
            [NotNull] ts_DataTimeAccount account,
            double fee) : base(date, contract, account, fee)
        {
            // Stored even when null; a null engagement leaves CostUnit unset, so the contract's
            // cost unit applies.
            this.ContractEngagement = contractEngagement;
            // The engagement's cost unit comes before the contract's.
            if (contractEngagement?.GetEffectivCostUnit(Period) is { } costUnit)
            {
                // Assigned only when the engagement yields a cost unit for the period; otherwise
                // CostUnit stays unset and still falls back to the contract.
                this.CostUnit = costUnit;
            }
        }

        [CanBeNull]
        public ts_DataContractEngagement ContractEngagement { get; set; }

        /// <summary>
        /// Plain settable text; nothing here derives it from the contract.
        /// </summary>
        public string Name { get; set; }

        [CanBeNull]
        public ts_DataContractDateMaturity Maturity { get; set; }
    }
}
