/*
 * Grants view access when any user group of the current security user carries the DienstplanZeft
 * permission area.
 */
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Policies;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Perso
{
    public class DutyRosterSecurityPolicy : IViewSecurityPolicy
    {
        public bool HasAccess(IViewConfiguration viewConfiguration)
        {
            return ts_evt.Security.User.UserGroups.Any(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.DienstplanZeft);
        }
    }
}
