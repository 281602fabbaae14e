/*
 * Looks up owner groups in two ways: one method queries permission rows through the database
 * context, and a static helper maps tree-node names to owner group ids.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using static Jalbeno.DataClasses.Security.ts_DataPermission;

namespace Jalbeno.ApiServer.OwnerGroups
{
    public record SimpleOwnerGroup(int Id, string Name);
    
    public class OwnerGroupService
    {
        private JalbenoContext _jalbenoContext;

        public OwnerGroupService(JalbenoContext jalbenoContext)
        {
            _jalbenoContext = jalbenoContext;
        }

        /// <summary>
        /// Matches permissions on the area's integer value and the user id, and turns each matching
        /// row into its group's id and name. No Distinct is applied, so repeated permission rows
        /// give repeated entries.
        /// </summary>
        public async Task<List<SimpleOwnerGroup>?> GetSimpleOwnerGroupsForUserByPermissionArea(ts_PermissionArea permissionArea, int userId)
        {
            return await _jalbenoContext.Permissions.Where(x => x.PermissionArea == (int)permissionArea &&
                                                                 x.UserId == userId).Select(x => 
                                                                     new SimpleOwnerGroup(x.OwnerGroupId, x.OwnerGroup.Name)).ToListAsync();
        }

        public static List<int> GetOwnerGroupIdsFromTreeNodes(List<string> ownerGroups)
        {
            // When the helper returns null, the caller gets an empty list instead of null.
            return TreeViewHelper.GetGroupsByNames(ownerGroups, false)?.Select(x => x.OwnerGroupId).ToList()
                   ?? new List<int>();
        }
        
    }
}
