using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Holds the fee worked out for one cast, with an optional contract engagement.
    /// </summary>
    public class FeePerCast : IFeePerCast
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeePerCast"/> class.
        /// </summary>
        public FeePerCast([CanBeNull] ts_DataContractEngagement contractEngagement, double fee)
        {
            ContractEngagement = contractEngagement;
            Fee = fee;
        }

        /// <summary>
        /// Gets the contract engagement.
        /// </summary>
        /// <value>
        /// The contract engagement.
        /// </value>
        [CanBeNull]
        public ts_DataContractEngagement ContractEngagement { get; }

        /// <summary>
        /// Gets the fee.
        /// </summary>
        /// <value>
        /// The fee.
        /// </value>
        public double Fee { get; }

        /// <summary>
        /// Social and agency costs are set after construction; they stay 0 until assigned.
        /// </summary>
        public double SocialCosts { get; set; }

        public double AgencyCosts { get; set; }
    }
}
