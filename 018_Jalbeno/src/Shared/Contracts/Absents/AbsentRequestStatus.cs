/*
 * Holds the approval state of one absence request: its overall status, the steps with their
 * approvers, the current node's Guid, and flags for what the caller may do next.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Shared.Contracts.Absents;

public class AbsentRequestStatus
{
    public ApprovalStatus            Status                { get; set; }
    public List<ApprovalStep>   Steps                 { get; set; }
    public Guid              CurrentNodeId         { get; set; }
    public bool              CanReview             { get; set; }
    public bool              CanChangeFinalDecision { get; set; }
    public bool              CanSetFinalStatus     { get; set; }
    public bool              IsFinalApproval       { get; set; }
}
