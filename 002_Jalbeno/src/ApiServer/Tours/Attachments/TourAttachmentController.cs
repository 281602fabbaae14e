/*
 * Serves tour attachment links at a fixed route by supplying tour-specific hooks to the generic
 * attachment controller: it loads the tour with its links and their attachments, and grants read
 * or write access from the tour's owner group via the injected permissions.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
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

    protected override bool CanReadAttachmentLinks(Tour attachmentParent)
    {
        return m_pm.CanReadTourAttachments(attachmentParent.OwnerGroupId);
    }

    protected override bool CanWriteAttachmentLinks(Tour attachmentParent, int? newAttachmentLinkOwnerId)
    {
        return m_pm.CanWriteTourAttachments(attachmentParent.OwnerGroupId);
    }

    protected override async Task<Tour> GetAttachmentParent(int attachmentParentId)
    {
        // SingleAsync throws if no tour has this id; the includes load every link together with
        // its attachment.
        return await _jalbenoContext.Tours.Include(v => v.TourAttachments).ThenInclude(v => v.Attachment).SingleAsync(v => v.TourId == attachmentParentId);
    }
}
