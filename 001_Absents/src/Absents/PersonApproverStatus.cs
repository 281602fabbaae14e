namespace Absents;

/// <summary>
/// Where an approver stands on one leave request (column Status of Absence_LeaveRequestApprover): waiting for an
/// earlier step, asked now, decided, or only informed.
/// </summary>
public enum PersonApproverStatus : byte
{
    Pending,
    ActivePending,
    Approved,
    Rejected,
    Notified,
}
