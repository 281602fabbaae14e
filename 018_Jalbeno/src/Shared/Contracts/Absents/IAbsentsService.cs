/*
 * Both decision calls are synchronous and return bool; only the status lookup by person-status id
 * is asynchronous.
 */
using System.Threading.Tasks;

namespace Jalbeno.Shared.Contracts.Absents;

public interface IAbsentsService
{
    bool DecideApproval(DecideApprovalRequest request);
    bool DecidePersonsStatus(DecidePersonsStatusRequest request);
    Task<AbsentRequestStatus> GetStatus(int personStatusId);
}
