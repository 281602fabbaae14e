/*
 * An approval step is a status plus its list of approvers, and each approver pairs a person id
 * with a status of its own.
 */
using System.Collections.Generic;

namespace Jalbeno.Shared.Contracts.Absents;

public class Approver
{
    public int          PersonId { get; set; }
    public ApprovalStatus Status   { get; set; }
}

public class ApprovalStep
{
    public ApprovalStatus      Status    { get; set; }
    public List<Approver> Approvers { get; set; }
}
