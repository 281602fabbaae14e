/*
 * Two decision requests for one person-status record; DecideApprovalRequest also names a node by
 * Guid, the same type as CurrentNodeId in AbsentRequestStatus.
 */
using System;

namespace Jalbeno.Shared.Contracts.Absents;

public class DecidePersonsStatusRequest
{
    public int      PersonStatusId { get; set; }
    public Decision Decision       { get; set; }
}

public class DecideApprovalRequest
{
    public int      PersonStatusId { get; set; }
    public Decision Decision       { get; set; }
    public Guid     NodeId         { get; set; }
}
