/*
 * Serves activity attachment endpoints under api/activities/attachments, leaving the request
 * handling to the base controller and supplying only how to load an activity with its attachments
 * and whether the user may read or write its attachment links. Both checks come from the user's
 * ActivityData permission on the owner group of the activity's production.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.ApiServer.Attachments
{
    [Microsoft.AspNetCore.Mvc.Route("api/activities/attachments")]
    public class ActivityAttachmentController : AbstractAttachmentController<Activity,
        ActivityAttachment, PartialActivityAttachment>
    {
        private readonly UserPermissions m_pm;

        public ActivityAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm,
            FilesAndAttachmentsService fileService)
            : base("ActivityAttachments", serviceProvider, ctx, fileService)
        {
            m_pm = pm;
        }

        protected override bool CanReadAttachmentLinks(Activity attachmentParent)
        {
            // Any permission level other than None, including Write, allows reading.
            return GetActivityDataPermission(attachmentParent) != UserPermissions.PermissionType.None;
        }

        protected override bool CanWriteAttachmentLinks(Activity attachmentParent, int? newAttachmentLinkOwnerId)
        {
            // The proposed new link owner id is not consulted; only Write permission allows
            // changes.
            return GetActivityDataPermission(attachmentParent) == UserPermissions.PermissionType.Write;
        }

        /// <summary>The user's ActivityData permission on the owner group of the activity's production.</summary>
        private UserPermissions.PermissionType GetActivityDataPermission(Activity activity)
        {
            // If Find returns no production for the activity, dereferencing OwnerGroupId throws.
            return m_pm.GetPermissionType(ts_DataPermission.ts_PermissionArea.ActivityData,
                _jalbenoContext.Productions.Find(activity.ProductionId)!.OwnerGroupId);
        }

        protected override async Task<Activity> GetAttachmentParent(int attachmentParentId)
        {
            // SingleAsync throws when no activity has the given id.
            return await _jalbenoContext.Activities.Include(v => v.ActivityAttachments).ThenInclude(v => v.Attachment)
                .SingleAsync(v => v.ActivityId == attachmentParentId);
        }
    }
}
