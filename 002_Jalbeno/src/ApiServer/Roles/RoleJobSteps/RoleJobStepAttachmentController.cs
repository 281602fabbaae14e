/*
 * Serves attachment links for role job steps at api/role-job-steps/attachments by specializing the
 * generic attachment controller for the RoleJobStep parent type. The read and write checks look up
 * the step's role and category and pass them to the injected user permissions. The parent loader
 * fetches a step together with its attachment links and their attachments.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Serilog;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.Framework;

namespace Jalbeno.ApiServer.Roles.RoleJobSteps;

/// <summary>
/// Partial payload for one attachment link of a job step, holding the step id, the attachment data,
/// and the link's sort order and note.
/// </summary>
public class PartialRoleJobStepAttachment : Data.Interfaces.IHasPartialAttachment
{
    public int RoleJobStepId { get; set; }
    public PartialAttachment Attachment { get; set; }

    public short Sort { get; set; }
    public string Note { get; set; }
}

[Route("api/role-job-steps/attachments")]
public class RoleJobStepAttachmentController : AbstractAttachmentController<RoleJobStep, RoleJobStepAttachment,
    PartialRoleJobStepAttachment>
{
    private readonly UserPermissions m_pm;

    public RoleJobStepAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx, UserPermissions pm, FilesAndAttachmentsService fileService)
        : base("RoleJobStep", serviceProvider, ctx, fileService)
    {
        m_pm = pm;
    }

    protected override bool CanReadAttachmentLinks(RoleJobStep attachmentParent)
    {
        // Find returns null when no role or category has that id, so the permission call can
        // receive null arguments.
        return m_pm.CanReadRoleJobStep(_jalbenoContext.Roles.Find(attachmentParent.RoleId),
            _jalbenoContext.RoleJobStepCategories.Find(attachmentParent.RoleJobStepCategoryId));
    }

    protected override bool CanWriteAttachmentLinks(RoleJobStep attachmentParent, int? newAttachmentLinkOwnerId)
    {
        return m_pm.CanWriteRoleJobStep(_jalbenoContext.Roles.Find(attachmentParent.RoleId),
            _jalbenoContext.RoleJobStepCategories.Find(attachmentParent.RoleJobStepCategoryId));
    }

    protected override async Task<RoleJobStep> GetAttachmentParent(int attachmentParentId)
    {
        // Also loads each link's Attachment. SingleAsync throws when no step has this id.
        return await _jalbenoContext.RoleJobSteps
            .Include(v => v.RoleJobStepAttachments).ThenInclude(v => v.Attachment)
            .SingleAsync(v => v.RoleJobStepId == attachmentParentId);
    }
}
