/*
 * Both enums start at 1, so a default value of 0 matches no named member.
 */
namespace Jalbeno.Shared.Contracts.Absents;

public enum ApprovalStatus
{
    Pending  = 1,
    Approved = 2,
    Rejected = 3
}

public enum Decision
{
    Approve = 1,
    Reject  = 2
}
