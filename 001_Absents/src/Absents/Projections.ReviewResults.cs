namespace Absents
{
    public static partial class Projections
    {
        /// <summary>The approval result a review leaves on the approver and the step.</summary>
        public static ApprovalResult reviewResultToApprovalResult(ReviewResult result) => result.IsApproved ? ApprovalResult.Approved : ApprovalResult.Rejected;
    }
}
