using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.ApiServer.DutyRoster;

/// <summary>
/// Reads duty rosters under the permissions of the requesting user: only rosters of contracts
/// whose owner group the user holds a duty roster permission for.
/// </summary>
public class DutyRosterService(JalbenoContext dbContext, UserPermissions permissions)
{
    public async Task<List<Data.Models.DutyRoster>> GetDutyRostersForPeriodAndPerson(int personId, DateOnlyPeriod period)
    {
        var groupIds = permissions.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.DutyRoster).ToList();
        var rosters = await dbContext.DutyRosters
            .Where(n => n.Contract.PersonId == personId && n.Date >= period.Start && n.Date <= period.End && groupIds.Contains(n.Contract.OwnerGroupId))
            .OrderBy(n => n.Date)
            .ToListAsync();
        // The shift types are loaded apart (the context sets the navigations of the shifts): an unused
        // slot holds shift type 0, which an Include would join away together with its roster.
        var shiftTypeIds = rosters.SelectMany(n => new[] { n.ShiftTypeId1, n.ShiftTypeId2, n.ShiftTypeId3 }).Distinct().ToList();
        await dbContext.ShiftTypes.Where(n => shiftTypeIds.Contains(n.ShiftTypeId)).LoadAsync();
        return rosters;
    }
}
