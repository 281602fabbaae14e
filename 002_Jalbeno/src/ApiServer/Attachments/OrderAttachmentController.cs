/*
 * Exposes order attachments under its route through the generic attachment controller base. It
 * supplies the read and write checks and a loader that fetches an order together with its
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
    [Microsoft.AspNetCore.Mvc.Route("api/orders/attachments")]
    public class OrderAttachmentController : AbstractAttachmentController<Data.Models.Order, OrderAttachment, PartialOrderAttachment>
    {
        private readonly UserPermissions m_pm;

        public OrderAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm, FilesAndAttachmentsService fileService)
            : base("Orders", serviceProvider, ctx, fileService)
        {
            m_pm = pm;
        }

        protected override bool CanReadAttachmentLinks(Data.Models.Order attachmentParent)
        {
            return true;
        }

        /// <summary>
        /// Returns true for any order and any proposed link owner id, matching the read check
        /// above.
        /// </summary>
        protected override bool CanWriteAttachmentLinks(Data.Models.Order attachmentParent, int? newAttachmentLinkOwnerId)
        {
            return true;
        }

        protected override async Task<Data.Models.Order> GetAttachmentParent(int attachmentParentId)
        {
            // Includes the links and each link's Attachment so both come back in one query.
            // SingleAsync throws if no order has this id.
            return await _jalbenoContext.Orders.Include(v => v.OrderAttachments).ThenInclude(v => v.Attachment)
                .SingleAsync(v => v.OrderId == attachmentParentId);
        }
    }
}
