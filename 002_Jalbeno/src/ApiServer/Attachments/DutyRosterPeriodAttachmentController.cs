/*
 * Manages the single optional attachment of a duty roster period through
 * OptionalAttachmentBaseController. Access depends on the user's duty-roster permission for the
 * owner group of the period's department, so GetEntity loads the Department along with the
 * Attachment.
 */
using Jalbeno.Data.Permissions;
using Microsoft.AspNetCore.Mvc;

using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;
using Jalbeno.DataClasses.Security;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.ApiServer.Attachments;

[Route("api/duty-roster-period/attachments")]
public class DutyRosterPeriodAttachmentController :
    OptionalAttachmentBaseController<DutyRosterPeriod>
{
    private UserPermissions _userPermissions;

    public DutyRosterPeriodAttachmentController(JalbenoContext ctx,
        FilesAndAttachmentsService fileService, UserPermissions _userPermissions)
        : base(ctx, fileService)
    {
        this._userPermissions = _userPermissions;
    }
    
    protected override bool CanModify(DutyRosterPeriod m)
    {
        var permission = _userPermissions.GetDutyRosterPermissions(m.Department.OwnerGroupId);
        // Only Schreiben permits changes; any other value, including null, denies them.
        return permission == DienstplanArtenPermission.Schreiben;
    }

    protected override bool CanRead(DutyRosterPeriod m)
    {
        var permission = _userPermissions.GetDutyRosterPermissions(m.Department.OwnerGroupId);
        // Any permission at all, whatever its level, allows reading.
        return permission != null;
    }

    protected override async Task<DutyRosterPeriod?> GetEntity(JalbenoContext db, int entityId)
    {
        // SingleAsync throws when no period matches, so this never actually returns null.
        return await db.DutyRosterPeriods
            .Include(v => v.Attachment)
            .Include(v => v.Department)
            .SingleAsync(v => v.DutyRosterPeriodId == entityId);
    }
}
