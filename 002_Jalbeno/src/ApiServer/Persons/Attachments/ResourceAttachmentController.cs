/*
 * Serves resource attachment links under api/resources/attachments by supplying the
 * Resource-specific hooks of the generic attachment controller, which drives the endpoints and
 * calls these overrides to load a parent and check access.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;


namespace Jalbeno.ApiServer.Persons.Attachments;

[Route("api/resources/attachments")]
public class ResourceAttachmentController : AbstractAttachmentController<Resource, ResourceAttachment, PartialResourceAttachment>
{
    readonly UserPermissions m_pm;

    public ResourceAttachmentController(
        System.IServiceProvider serviceProvider,
        JalbenoContext ctx,
        UserPermissions pm,
        FilesAndAttachmentsService fileService
        ) : base("Resource", serviceProvider, ctx, fileService)
    {
        m_pm = pm;
    }


    /// <summary>
    /// Allows reading links on any resource.
    /// </summary>
    protected override bool CanReadAttachmentLinks(Resource attachmentParent)
    { return true; }


    /// <summary>
    /// Allows writing links on any resource, whatever the new owner id.
    /// </summary>
    protected override bool CanWriteAttachmentLinks(Resource attachmentParent, int? newAttachmentLinkOwnerId)
    { return true; }


    protected override async Task<Resource> GetAttachmentParent(int attachmentParentId)
    {
        // Loads the resource with its links and their attachments; SingleAsync throws if no
        // resource has the id.
        return await _jalbenoContext.Resources
            .Include(v => v.ResourceAttachments)
            .ThenInclude(v => v.Attachment)
            .SingleAsync(v => v.ResourceId == attachmentParentId, CancellationToken.None);
    }
}
