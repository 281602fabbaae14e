using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Tours.Attachments;

[Route("api/tours/attachments")]
public partial class TourAttachmentController: AbstractAttachmentController<Tour, TourAttachment, PartialTourAttachment>
{
    private readonly UserPermissions m_pm;

 
    public TourAttachmentController(
        IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm,
        FilesAndAttachmentsService fileService) : base("TourAttachments",serviceProvider, ctx, fileService)
    {
        m_pm = pm;
    }
}
