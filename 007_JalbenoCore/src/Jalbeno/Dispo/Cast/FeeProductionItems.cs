using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    public partial class FeeProductionItems : FeeItem, IFeePerCast
    {
        /// <summary>
        /// Takes account and amount from the maturity and keeps the maturity itself for later
        /// reference.
        /// </summary>
        public FeeProductionItems(
            System.DateTime date,
            [NotNull] ts_DataContract contract,
            [CanBeNull] ts_DataContractEngagement contractEngagement,
            [NotNull] ts_DataContractDateMaturity maturity) : this(date, contract, contractEngagement, maturity.Account, maturity.Amount)
        {
            this.Maturity = maturity;
        }

        [CanBeNull]
        public ts_DataContractEngagement ContractEngagement { get; set; }

        public string Name { get; set; }

        [CanBeNull]
        public ts_DataContractDateMaturity Maturity { get; set; }
    }
}
