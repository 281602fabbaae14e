/*
 * Collects the pieces of one department's schedule for a period: day columns, scheduled cells per
 * person and activity, work areas with their contracts, formula results, work area needs and
 * casts. Every piece except the cast index is a nullable settable property filled from outside.
 * Casts go through AddCast, which files them in a two-level lookup keyed by contract id, then
 * activity id.
 */
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.Orchestra;

public class DepartmentScheduleData
{
    public List<DayColumnSet>? DayColumns { get; set; }
    public List<(int personId, int activityId, CellData data)>? ScheduledData { get; set; }
    public IEnumerable<(WithPermissions<SimpleWorkArea> workarea, List<DepartmentContractDto> contracts)>? WorkareasAndContracts { get; set; }
    public List<(ContractDataDto contract, Formula formula, FormulaResult result)>? FormulaResults { get; set; }
    public WithPermissions<SimpleDepartment>? Department { get; set; }
    public IEnumerable<WithPermissions<SimpleWorkArea>>? Workareas { get; set; }
    public Period? Period { get; set; }
    public List<Formula>? Formulas { get; set; }
    public List<(int activityId, int workareaId, WorkAreaTargetAndCurrentAssignedRolesSums needs)>? WorkAreaNeeds { get; set; }

    /// <summary>
    /// Casts without a contract id are skipped. For contract 5 and activity 9, a missing contract
    /// entry gets a new inner dictionary and a missing activity entry gets a one-item list.
    /// Otherwise the cast is appended unless a cast with the same CastId is already listed.
    /// </summary>
    public void AddCast(IEnumerable<CastDto> simpleCast)
    {
        foreach (var cast in simpleCast)
        {
            if (cast.ContractId is not null)
            {
                if (CastByContractIdAndActivityId.ContainsKey(cast.ContractId.Value))
                {
                    if (CastByContractIdAndActivityId[cast.ContractId.Value].ContainsKey(cast.ActivityId))
                    {
                        if(!CastByContractIdAndActivityId[cast.ContractId.Value][cast.ActivityId].Exists(v=>v.CastId == cast.CastId))
                        CastByContractIdAndActivityId[cast.ContractId.Value][cast.ActivityId].Add(cast);
                    }
                    else
                    {
                        CastByContractIdAndActivityId[cast.ContractId.Value].Add(cast.ActivityId, new List<CastDto> { cast });
                    }
                }
                else
                {
                    CastByContractIdAndActivityId.Add(cast.ContractId.Value,new Dictionary<int, List<CastDto>>
                    {
                        { cast.ActivityId, new List<CastDto> { cast } }
                    });
                }
            }
            
        }
    }
    /// <summary>
    /// Created empty and never replaced, so AddCast works at once and repeated calls accumulate.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<CastDto>>> CastByContractIdAndActivityId { get; } = new();
}
