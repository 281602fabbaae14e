/*
 * Checks an approval configuration before use: it collects every node that is supposed to name
 * approvers but names none, and reports them in one error.
 */
namespace Jalbeno.Absences.Config;

using System.Linq;
using Microsoft.FSharp.Core;

public static partial class AbsentApprovalConfigModule
{
    /// <summary>Every approval node must name someone: users for a static approval, role types for a production-role approval.</summary>
    public static FSharpResult<Unit, string> approvalNodeWithoutApprovers(AbsentApprovalConfig config)
    {
        // Only static and production-role approval nodes are checked; other node kinds never count
        // as empty. A flagged node is named by its label, or by its id's number when it has no
        // label.
        var empty = config.nodeList.Where(x => x.details switch
        {
            AbsentApprovalConfigNodeDetails.StaticApproval s => s.Item.userIds.IsEmpty,
            AbsentApprovalConfigNodeDetails.ProductionRoleApproval p => p.Item.roleTypeIds.IsEmpty,
            _ => false
        }).Select(x => FSharpOption<string>.get_IsSome(x.label) ? x.label.Value : x.id.Item.ToString()).ToList();
        // Example: an empty node labelled "HR" and an unlabelled empty node with id 4 give
        // "Approval node without approvers: HR, 4", in nodeList order. Ok carries null, the F#
        // unit value.
        return empty.Count == 0
            ? FSharpResult<Unit, string>.NewOk(null)
            : FSharpResult<Unit, string>.NewError("Approval node without approvers: " + string.Join(", ", empty));
    }
}
