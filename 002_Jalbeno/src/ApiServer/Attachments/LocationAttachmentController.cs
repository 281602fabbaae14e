/*
 * Exposes location attachments under its route through the generic attachment controller base. It
 * supplies the read and write checks and a loader that fetches a location together with its
 * attachment links.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Attachments
{
    [Microsoft.AspNetCore.Mvc.Route("api/locations/attachments")]
    public class LocationAttachmentController : AbstractAttachmentController<Location, LocationAttachment,
        PartialLocationAttachment>
    {
        private readonly UserPermissions m_pm;

        public LocationAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm,
            FilesAndAttachmentsService fileService)
            : base("Orders", serviceProvider, ctx, fileService)
        {
            m_pm = pm;
        }

        protected override bool CanReadAttachmentLinks(Location attachmentParent)
        {
            return true;
        }

        /// <summary>
        /// Returns true whatever the location or the proposed link owner id, just as the read check
        /// above does for any location.
        /// </summary>
        protected override bool CanWriteAttachmentLinks(Location attachmentParent, int? newAttachmentLinkOwnerId)
        {
            return true;
        }

        protected override async Task<Location> GetAttachmentParent(int attachmentParentId)
        {
            // ThenInclude pulls in each link's Attachment along with the links. SingleAsync throws
            // if no location has this id.
            return await _jalbenoContext.Locations.Include(v => v.LocationAttachments).ThenInclude(v => v.Attachment)
                .SingleAsync(v => v.LocationId == attachmentParentId);
        }
    }
}
