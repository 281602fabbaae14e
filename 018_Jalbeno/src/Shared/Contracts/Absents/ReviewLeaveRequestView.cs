using System;
using System.Collections.Generic;

namespace Jalbeno.Shared.Contracts.Absents;

/// <summary>
/// View of a leave request under review
/// </summary>
public class ReviewLeaveRequestView
{
    /// <summary>
    /// Snapshot of approval state. CurrentNodeId is null when no step is current.
    /// </summary>
    public ApprovalStatus Status { get; set; }
    public List<ApprovalStep> Steps { get; set; }
    public Guid? CurrentNodeId { get; set; }
    public bool CanReview { get; set; }
    public bool CanChangeFinalDecision { get; set; }
    /// <summary>
    /// Permission to set the final status.
    /// </summary>
    public bool CanSetFinalStatus { get; set; }       // สิทธิ์กำหนด final
    public bool IsFinalApproval { get; set; }
}
