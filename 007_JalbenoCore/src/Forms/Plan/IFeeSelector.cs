/*
 * Picks out a fee by cost type, optional role and owner group, and returns the amount for any
 * combination of FeeValuePart flags.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IFeeSelector
    {
        MaturityCostType CostType { get; }

        [CanBeNull]
        ts_DataRole Role { get; }

        ts_DataOwnerGroup OwnerGroup { get; }

        double GetValue(FeeValuePart part);
    }
}
