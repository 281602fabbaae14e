using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// A fee worked out for a cast, with the engagement it is paid on (null when it is paid on the contract itself).
    /// </summary>
    public interface IFeePerCast
    {
        [CanBeNull]
        ts_DataContractEngagement ContractEngagement { get; }

        double Fee { get; }
    }
}
