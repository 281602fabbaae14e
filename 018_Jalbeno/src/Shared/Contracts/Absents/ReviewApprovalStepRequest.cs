using System;

namespace Jalbeno.Shared.Contracts.Absents;

/// <summary>
/// Request to review an approval step (Approved/Rejected)
/// </summary>
public class ReviewApprovalStepRequest : IAbsentRequest
{
    public int PersonStatusId { get; set; }
    public Decision Decision { get; set; }
    public Guid NodeId { get; set; }
    public string Note { get; set; }

    /// <summary>
    /// Uses PersonStatusId as the stream that holds this approval flow.
    /// </summary>
    public int StreamId => PersonStatusId;
}
