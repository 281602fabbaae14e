/*
 * Holds a role's fee, agency costs and social costs as an IFeeSelector entry. GetValue adds up the
 * parts a flags value asks for. All takes all three amounts; otherwise Value, Agency and Dues each
 * add their amount when their flag is set. Example: Fee 1000, AgencyCosts 100 and SocialCosts 200
 * with Value and Dues give 1200.
 */
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Artistic.PersonPayOffReport
{
    public class NotCastedFeeItem : IFeeSelector
    {
        /// <summary>A fee for the role, in the role's owner group.</summary>
        public NotCastedFeeItem([NotNull] ts_DataRole role)
        {
            Role = role;
            OwnerGroup = role.OwnerGroup;
        }

        public double AgencyCosts { get; set; }
        public double SocialCosts { get; set; }
        public double Fee { get; set; }
        public MaturityCostType CostType { get; set; }
        [CanBeNull]
        public ts_DataRole Role { get; set; }
        [CanBeNull]
        public ts_DataCostCenter CostCenter { get; set; }
        /// <summary>
        /// Fixed to the role's owner group at construction; later changes to Role do not update it.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup
        {
            get;
        }
        public double GetValue(FeeValuePart part)
        {
            var value = 0.0;
            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Value))
                value += Fee;
            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Agency))
                value += AgencyCosts;
            if (part == FeeValuePart.All || part.HasFlag(FeeValuePart.Dues))
                value += SocialCosts;
            return value;
        }
    }
}
