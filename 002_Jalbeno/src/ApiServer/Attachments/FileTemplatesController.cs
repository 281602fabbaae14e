/*
 * Manages the optional file attached to a template through OptionalAttachmentBaseController and
 * adds an endpoint that returns the template record itself. Anyone may download a template file,
 * but replacing or deleting one requires at least one of a fixed set of admin rules.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data.Permissions;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.ApiServer.Attachments;

[Route("api/file-templates/attachments")]
public class FileTemplatesController :
    OptionalAttachmentBaseController<Template>
{
    /// <summary>
    /// Kept here because the base class holds its context in a private field that subclasses cannot
    /// reach.
    /// </summary>
    private JalbenoContext _jalbenoContext;
    private UserPermissions _userPermissions;

    public FileTemplatesController(JalbenoContext ctx,
        FilesAndAttachmentsService fileService, UserPermissions userPermissions)
        : base(ctx, fileService)
    {
        _jalbenoContext = ctx;
        _userPermissions = userPermissions;
    }

    /// <summary>
    /// Returns the template entity with its Attachment loaded as the response body; SingleAsync
    /// throws when the id has no match.
    /// </summary>
    [HttpGet("get-metadata")]
    public async Task<Template> GetMetadata([FromQuery] int entityId)
    {
        var metadata = await _jalbenoContext.Templates
            .Include(v => v.Attachment)
            .SingleAsync(v => v.TemplateId == entityId);
        
        return metadata;
    }

    protected override bool CanModify(Template m)
    {
        // True as soon as the user holds any one of the listed rules.
        return _userPermissions.ContainsAnyRule("MasterAdmin", "ChorAdmin", "BallettAdmin", "StaffAdmin", "DispoAdmin", "PersoAdmin", "OrchesterAdmin", "OrderAdmin", "StatisterieAdmin");
    }

    protected override bool CanRead(Template m)
    {
        // Every caller may download template files.
        return true;
    }

    protected override async Task<Template?> GetEntity(JalbenoContext db, int entityId)
    {
        return await db.Templates
            .Include(v => v.Attachment)
            .SingleAsync(v => v.TemplateId == entityId);
    }
}
