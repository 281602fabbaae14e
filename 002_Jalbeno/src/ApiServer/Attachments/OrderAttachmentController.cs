using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Attachments
{
    [Microsoft.AspNetCore.Mvc.Route("api/orders/attachments")]
    public class OrderAttachmentController : AbstractAttachmentController<Order, OrderAttachment, PartialOrderAttachment>
    {
        private readonly UserPermissions m_pm;

        public OrderAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm, FilesAndAttachmentsService fileService)
            : base("Orders", serviceProvider, ctx, fileService)
        {
            m_pm = pm;
        }
    }
}
