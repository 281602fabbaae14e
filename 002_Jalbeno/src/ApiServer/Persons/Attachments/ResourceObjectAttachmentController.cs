/*
 * Serves resource object attachment links under api/resource-objects/attachments by supplying the
 * ResourceObject-specific hooks of the generic attachment controller; the base receives the name
 * "ResourceObjectAttachments", drives the endpoints and calls these overrides to load a parent and
 * check access.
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

[Route("api/resource-objects/attachments")]
public class ResourceObjectAttachmentController : AbstractAttachmentController<ResourceObject, ResourceObjectAttachment, PartialResourceObjectAttachment>
{
    readonly UserPermissions m_pm;

    public ResourceObjectAttachmentController(
        System.IServiceProvider serviceProvider,
        JalbenoContext ctx,
        UserPermissions pm,
        FilesAndAttachmentsService fileService
        ) : base("ResourceObjectAttachments", serviceProvider, ctx, fileService)
    {
        m_pm = pm;
    }


    /// <summary>
    /// Allows reading links on any resource object.
    /// </summary>
    protected override bool CanReadAttachmentLinks(ResourceObject attachmentParent)
    { return true; }


    /// <summary>
    /// Allows writing links on any resource object, whatever the new owner id.
    /// </summary>
    protected override bool CanWriteAttachmentLinks(ResourceObject attachmentParent, int? newAttachmentLinkOwnerId)
    { return true; }


    protected override async Task<ResourceObject> GetAttachmentParent(int attachmentParentId)
    {
        // Loads the object with its links and attachments; SingleAsync throws when no object has
        // the id.
        return await _jalbenoContext.ResourceObjects
            .Include(v => v.ResourceObjectAttachments)
            .ThenInclude(v => v.Attachment)
            .SingleAsync(v => v.ResourceObjectId == attachmentParentId, CancellationToken.None);
    }
}
