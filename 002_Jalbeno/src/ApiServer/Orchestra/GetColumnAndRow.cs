/*
 * An immutable record pairing an activity, contract and department with workarea ids.
 */
namespace Jalbeno.ApiServer.Orchestra
{
    public record GetColumnAndRow(int ActivityId, int ContractId, int DepartmentId, List<int> WorkareaIds);
}
