/*
 * Exposes dashboard tile attachments under its route through the generic attachment controller
 * base, constructed with the DashboardTileAttachments key. It overrides the read and write checks
 * and supplies a loader for a tile together with its attachment links.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Attachments
{
    [Microsoft.AspNetCore.Mvc.Route("api/dashboardtile/attachments")]
    public class DashboardTileAttachmentController : AbstractAttachmentController<DashboardTile,
        DashboardTileAttachment, PartialDashboardTileAttachment>
    {
        private readonly UserPermissions m_pm;

        public DashboardTileAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm, FilesAndAttachmentsService fileService)
            : base("DashboardTileAttachments", serviceProvider, ctx, fileService)
        {
            m_pm = pm;
        }

        /// <summary>
        /// Both permission hooks return true for any tile, so neither the tile nor the proposed
        /// link owner id changes their result.
        /// </summary>
        protected override bool CanReadAttachmentLinks(DashboardTile attachmentParent)
        {
            return true;
        }

        protected override bool CanWriteAttachmentLinks(DashboardTile attachmentParent, int? newAttachmentLinkOwnerId)
        {
            return true;
        }

        protected override async Task<DashboardTile> GetAttachmentParent(int attachmentParentId)
        {
            // Loads the tile with its links and each link's Attachment. SingleAsync throws when
            // the id matches no tile.
            return await _jalbenoContext.DashboardTiles.Include(v => v.DashboardTileAttachments).ThenInclude(v => v.Attachment).SingleAsync(v => v.DashboardTileId == attachmentParentId);
        }
    }
}
