/*
 * Serves resource container attachment links under api/resource-containers/attachments by
 * supplying the ResourceContainer-specific hooks of the generic attachment controller, which
 * drives the endpoints and calls these overrides to load a parent and check access.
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

[Route("api/resource-containers/attachments")]
public class ResourceContainerAttachmentController : AbstractAttachmentController<ResourceContainer, ResourceContainerAttachment, PartialResourceContainerAttachment>
{
    readonly UserPermissions m_pm;

    public ResourceContainerAttachmentController(
        System.IServiceProvider serviceProvider,
        JalbenoContext ctx,
        UserPermissions pm,
        FilesAndAttachmentsService fileService
        ) : base("ResourceContainer", serviceProvider, ctx, fileService)
    {
        m_pm = pm;
    }


    /// <summary>
    /// Allows reading links on any container.
    /// </summary>
    protected override bool CanReadAttachmentLinks(ResourceContainer attachmentParent)
    { return true; }


    /// <summary>
    /// Allows writing links on any container, whatever the new owner id.
    /// </summary>
    protected override bool CanWriteAttachmentLinks(ResourceContainer attachmentParent, int? newAttachmentLinkOwnerId)
    { return true; }


    protected override async Task<ResourceContainer> GetAttachmentParent(int attachmentParentId)
    {
        // Loads the container with its links and their attachments; SingleAsync throws if no
        // container has the id, and also if more than one matches.
        return await _jalbenoContext.ResourceContainers
            .Include(v => v.ResourceContainerAttachments)
            .ThenInclude(v => v.Attachment)
            .SingleAsync(v => v.ResourceContainerId == attachmentParentId, CancellationToken.None);
    }
}
