/*
 * Serves travel-step attachment links at a fixed route through the generic attachment controller,
 * loading a step with its links and their attachments. Access is not judged on the step itself:
 * each check looks up the step's travel and applies the tour-attachment permissions to that
 * travel's owner group.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.TravelSteps;

[Route("api/travel-steps/attachments")]
public class TravelStepsAttachmentController: AbstractAttachmentController<TravelStep, TravelStepAttachment, PartialTravelStepAttachment>
{
    private readonly UserPermissions m_pm;

 
    public TravelStepsAttachmentController(
        IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm,
        FilesAndAttachmentsService fileService) : base("TravelAttachments",serviceProvider, ctx, fileService)
    {
        m_pm = pm;
    }

    protected override bool CanReadAttachmentLinks(TravelStep attachmentParent)
    {
        // Find returns null when no travel has this id, so reading OwnerGroupId would then throw a
        // NullReferenceException.
        return m_pm.CanReadTourAttachments(_jalbenoContext.Travels.Find(attachmentParent.TravelId)!.OwnerGroupId);
    }

    protected override bool CanWriteAttachmentLinks(TravelStep attachmentParent, int? newAttachmentLinkOwnerId)
    {
        return m_pm.CanWriteTourAttachments(_jalbenoContext.Travels.Find(attachmentParent.TravelId)!.OwnerGroupId);
    }

    protected override async Task<TravelStep> GetAttachmentParent(int attachmentParentId)
    {
        // SingleAsync throws for an unknown step id.
        return await _jalbenoContext.TravelSteps.Include(v=>v.TravelStepAttachments).ThenInclude(v=>v.Attachment).SingleAsync(v => v.TravelStepId == attachmentParentId);
    }
}
