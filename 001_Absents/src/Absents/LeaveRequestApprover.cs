/*
 * A mutable row class for one approver of one leave request. The parameterless constructor lets
 * objects be created empty and filled property by property, and the other constructor sets all six
 * values at once. PersonStatusId links the approver to its PersonStatus row.
 */
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>One approver of a leave request as projected into Absence_LeaveRequestApprover (owned by its PersonStatus).</summary>
public class LeaveRequestApprover
{
    public LeaveRequestApprover() { }

    public LeaveRequestApprover(int absenceApproverId, UserId userId, NodeId stageNodeId, int personStatusId, FSharpOption<string> note, PersonApproverStatus status)
    {
        AbsenceApproverId = absenceApproverId; UserId = userId; StageNodeId = stageNodeId; PersonStatusId = personStatusId; Note = note; Status = status;
    }

    public int AbsenceApproverId { get; set; }
    public UserId UserId { get; set; }
    public NodeId StageNodeId { get; set; }
    public int PersonStatusId { get; set; }
    public FSharpOption<string> Note { get; set; }
    public PersonApproverStatus Status { get; set; }
}
