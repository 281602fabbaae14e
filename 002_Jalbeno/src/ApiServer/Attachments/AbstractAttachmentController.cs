/*
 * Exposes HTTP endpoints to upload, replace, download, thumbnail, list and delete files linked to
 * a parent entity. The subclass chooses the link type and parent type and decides who may read or
 * write a parent's links. Most single-attachment endpoints resolve the link row from an
 * AttachmentId header or query value through GetAttachmentMetadataFromRequest, which runs the
 * permission check before any change. Stored files go through FilesAndAttachmentsService and link
 * rows through the EF context. Chunked uploads gather the pieces in a temp file named by a client
 * GUID until the last chunk turns them into an attachment.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Jalbeno.Core;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Jalbeno.SharedData.Models;

namespace Jalbeno.ApiServer.Attachments;

public abstract class AbstractAttachmentController<TEntityToAttachTo, TAttachmentMetadata, TPartialAttachmentMetadata> : ControllerBase
    where TEntityToAttachTo : class, IHasGetAttachments<TAttachmentMetadata>
    where TAttachmentMetadata : class, IHasAttachmentAndAttachmentId, new()
    where TPartialAttachmentMetadata : class, IHasPartialAttachment
{
    protected readonly ILogger<AbstractAttachmentController<TEntityToAttachTo, TAttachmentMetadata, TPartialAttachmentMetadata>> Logger;
    protected readonly JalbenoContext _jalbenoContext;
    protected readonly FilesAndAttachmentsService _fileService;
    /// <summary>
    /// Storage category checked in the constructor and passed to the file service for files created
    /// through CreateAttachmentAndFileWithTransactionAsync.
    /// </summary>
    private string AttachmentStorageCategory;
    protected abstract bool CanReadAttachmentLinks(TEntityToAttachTo attachmentParent);
    protected abstract bool CanWriteAttachmentLinks(TEntityToAttachTo attachmentParent,
        int? newAttachmentLinkOwnerId);
    /// <summary>
    /// Loads the parent entity by id; GetAttachments passes it a container id from the query.
    /// </summary>
    protected abstract Task<TEntityToAttachTo> GetAttachmentParent(int attachmentParentId);

    protected AbstractAttachmentController(string category, IServiceProvider serviceProvider, JalbenoContext ctx, FilesAndAttachmentsService fileService)
    {
        // Rejects a blank category or one not listed in
        // AttachmentConstants.Categories.AllCategories, so the controller cannot be built with an
        // unknown storage category.
        if (
            string.IsNullOrWhiteSpace(category) ||
            !AttachmentConstants.Categories.AllCategories.Contains(category)
        )
        {
            throw new InternalServerErrorException($"Category '{category}' is not a valid attachment category.)");
        }
        _jalbenoContext = ctx;
        AttachmentStorageCategory = category;
        _fileService = fileService;
        // The logger comes from the service provider rather than a constructor parameter, so
        // subclasses pass only the provider.
        Logger = serviceProvider.GetRequiredService<ILogger<AbstractAttachmentController<TEntityToAttachTo, TAttachmentMetadata, TPartialAttachmentMetadata>>>();
    }

    protected void ThrowIfNotNull(object obj, string name)
    {
        // Throws BadRequest when obj is null and does nothing otherwise.
        if (obj == null)
        {
            throw new BadRequestException($"{name} cannot be null");
        }
    }

    /// <summary>
    /// Subclasses may override this to change how partial updates are merged; every update and
    /// create path goes through it.
    /// </summary>
    protected virtual TAttachmentMetadata ApplyUpdatesFromPartial(TAttachmentMetadata metadata, TPartialAttachmentMetadata partialMetadata)
    {
        return ObjectUtils.DeeplyApplyUpdatesFromPartial(metadata, partialMetadata);
    }

    /// <summary>
    /// The request headers must contain an AttachmentId that corresponds to the IHasAttachmentAndAttachmentId instance within the database.
    /// Throws Forbidden when the user may not read the links of its parent, or write them when asked.
    /// </summary>
    private async Task<TAttachmentMetadata> GetAttachmentMetadataFromRequest(bool write)
    {
        // The id may come from a request header or from a query parameter.
        var attachmentId = Request.TryReadFromRequestHeaderOrQueryParameter("AttachmentId");

        if (!attachmentId.HasValue)
        {
            throw new BadRequestException("AttachmentId not found in request");
        }

        // SingleAsync throws when no link row has this attachment id, so an unknown id fails here
        // before any permission check.
        var metadata = await _jalbenoContext.Set<TAttachmentMetadata>()
            .Include(v => v.Attachment)
            .SingleAsync(v => v.Attachment.AttachmentId == attachmentId);
        var parent = await GetAttachmentParentOf(metadata);
        // The write check passes null as the new owner id because an existing link's owner is not
        // being changed here.
        if (!(write ? CanWriteAttachmentLinks(parent, null) : CanReadAttachmentLinks(parent)))
        {
            throw new ForbiddenException();
        }

        return metadata;
    }

    /// <summary>The entity the link belongs to, by the link's foreign key to it; null for a link without one.</summary>
    private async Task<TEntityToAttachTo?> GetAttachmentParentOf(TAttachmentMetadata metadata)
    {
        // Finds the EF model's single foreign key from the link type to the parent type; Single
        // throws if the model has none or more than one.
        var foreignKey = _jalbenoContext.Model.FindEntityType(typeof(TAttachmentMetadata))!.GetForeignKeys()
            .Single(v => v.PrincipalEntityType.ClrType == typeof(TEntityToAttachTo));
        // Reads the first key property's current tracked value, so a foreign key set in memory but
        // not yet saved is also seen.
        var parentId = (int?)_jalbenoContext.Entry(metadata).Property(foreignKey.Properties[0].Name).CurrentValue;
        return parentId == null ? null : await GetAttachmentParent(parentId.Value);
    }


    /// <summary>
    /// Request must contain AttachmentId header
    /// </summary>
    [HttpPost("delete-attachment")]
    public async Task<ActionResult> DeleteAttachment()
    {
        Request.LogHeaders(Logger);

        // The write permission check runs before anything is removed.
        var metadata = await GetAttachmentMetadataFromRequest(write: true);

        _jalbenoContext.Set<TAttachmentMetadata>().Remove(metadata);

        // The link row is saved as deleted before the stored file is removed.
        await _jalbenoContext.SaveChangesAsync();

        await _fileService.DeleteAttachment(metadata.Attachment);
        return NoContent();
    }


    /// <summary>
    /// Fetches a file stored with the given AttachmentId within the request headers.
    /// </summary>
    [HttpGet("get-file")]
    public async Task<ActionResult> GetFile()
    {
        Request.LogHeaders(Logger);

        var metadata = await GetAttachmentMetadataFromRequest(write: false);

        // The stream is still returned when it is null; only a warning is logged.
        var stream = await _fileService.GetFileStreamForAttachmentId(metadata.Attachment.AttachmentId);

        if (stream == null)
        {
            Logger.LogWarning($"stream is null for attachment {metadata.Attachment.AttachmentId} {metadata.Attachment.OriginalFileName}");
        }

        var provider = new Microsoft.AspNetCore.StaticFiles.FileExtensionContentTypeProvider();

        // Range requests, such as seeking in media, are enabled only when the original file
        // extension maps to a known content type; unknown types go out as
        // application/octet-stream.
        if (provider.TryGetContentType(metadata.Attachment.GetOriginalFileExtension(), out string contentType))
        {
            return new FileStreamResult(stream, contentType)
            {
                EnableRangeProcessing = true
            };
        }
        else
        {
            return File(stream, "application/octet-stream");
        }
    }
    /// <summary>
    /// Fetches the image thumbnail with the provided pixelSize and portrait setting
    /// </summary>
    [HttpGet("thumbnail")]
    public async Task<ActionResult> GetThumbnailFile(int attachmentId, int pixelSize, bool portrait)
    {
        Request.LogHeaders(Logger);

        // The attachment comes from the AttachmentId header or query value, read by
        // GetAttachmentMetadataFromRequest.
        var metadata = await GetAttachmentMetadataFromRequest(write: false);

        try
        {
            var stream = await _fileService.GetAttachmentThumbnail(metadata.Attachment, pixelSize, portrait);

            return File(stream, "image/jpeg");
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error getting thumbnail");
            throw new InternalServerErrorException("Error getting thumbnail");
        }
    }

    [HttpPost("update-attachment-file-and-metadata")]
    public async Task<ActionResult> UpdateFileAndMetadatadata(
        [FromForm] IFormFile requestFile,
        [FromForm] string requestMetadata)
    {
        // The JSON form field is parsed before the permission check, so malformed JSON fails
        // before the attachment is looked up.
        var partialMetadata = JsonConvert.DeserializeObject<TPartialAttachmentMetadata>(requestMetadata);

        var metadata = await GetAttachmentMetadataFromRequest(write: true);

        // The stored file is replaced before the partial metadata is applied and saved.
        await _fileService.UpdateAttachment(metadata.Attachment, requestFile.OpenReadStream());

        ApplyUpdatesFromPartial(metadata, partialMetadata);

        await _jalbenoContext.SaveChangesAsync();

        return NoContent();
    }

    [HttpPost("update-attachment-file")]
    public async Task<ActionResult> UpdateFile(
    )
    {
        // First throws when the form has no files.
        var newFile = HttpContext.Request.Form.Files.First();
        var metadata = await GetAttachmentMetadataFromRequest(write: true);

        // The link's name takes the uploaded file's client-side file name.
        metadata.Attachment.AttachmentName = newFile.FileName;

        await _fileService.UpdateAttachment(metadata.Attachment, newFile.OpenReadStream());

        await _jalbenoContext.SaveChangesAsync();

        return NoContent();
    }

    [HttpPost("update-attachment-metadata")]
    public async Task<ActionResult> UpdateMetadatadata(
        [FromBody] TPartialAttachmentMetadata newmetadata)
    {
        var metadata = await GetAttachmentMetadataFromRequest(write: true);

        // Model binding errors are checked only after the permission check, so a caller without
        // rights gets Forbidden even with an invalid body.
        if (!ModelState.IsValid)
        {
            foreach (var d in ModelState)
            {
                // Logs each model state entry's attempted value and errors before rejecting the
                // request.
                Logger.LogInformation("Value={attemptedValue}, Errors={@errors}", d.Value.AttemptedValue, d.Value.Errors);
            }
            throw new BadRequestException($"Model state is invalid: {string.Join(", ", ModelState.ToList())}");
        }

        ApplyUpdatesFromPartial(metadata, newmetadata);

        await _jalbenoContext.SaveChangesAsync();

        return NoContent();
    }

    [HttpPost("add-attachment-file-and-metadata")]
    public async Task<ActionResult> AddAttachmentFileAndMetadatadata(
        [FromForm] IFormFile file,
        [FromForm] string metadata,
        [FromForm] string fileName, CancellationToken cancellationToken)
    {

        var partialMetadata = JsonConvert.DeserializeObject<TPartialAttachmentMetadata>(metadata);
        // The partial is merged into a throwaway new link so the parent's foreign key in the
        // request body can be resolved; the parent may be null when the body has no such key.
        var parent = await GetAttachmentParentOf(ApplyUpdatesFromPartial(new TAttachmentMetadata(), partialMetadata));
        // The requested owner group goes into the write check because the new attachment will be
        // created under that group.
        if (!CanWriteAttachmentLinks(parent, partialMetadata.Attachment?.OwnerGroupId))
        {
            throw new ForbiddenException();
        }

        await CreateAttachmentAndFileWithTransactionAsync(file, partialMetadata, fileName);

        return NoContent();
    }

    internal async Task CreateAttachmentAndFileWithTransactionAsync(IFormFile file, TPartialAttachmentMetadata partialMetadata, string fileName)
    {
        // The DashboardFiles category requires an owner group; other categories allow it to be
        // null.
        if (AttachmentStorageCategory == "DashboardFiles" && partialMetadata.Attachment?.OwnerGroupId == null)
        {
            throw new BadRequestException("OwnerGroupId is missing.");
        }

        var stream = new MemoryStream();
        await file.CopyToAsync(stream);

        // The stored attachment is created before the transaction, so the catch block must remove
        // it by hand if saving the link fails.
        var attachment = await _fileService.CreateAttachmentAndFile(stream, fileName,
            AttachmentStorageCategory, partialMetadata.Attachment?.OwnerGroupId);

        await stream.DisposeAsync();

        var attachmentId = attachment.AttachmentId;

        using var transaction = await _jalbenoContext.Database.BeginTransactionAsync();
        try
        {
            // The new link gets the created attachment and its id first; the partial is then
            // merged over it.
            var metaToAdd = ApplyUpdatesFromPartial(new TAttachmentMetadata { Attachment = attachment, AttachmentId = attachment.AttachmentId }, partialMetadata);

            await _jalbenoContext.AddAsync(metaToAdd);
            await _jalbenoContext.SaveChangesAsync();

            await transaction.CommitAsync();

        }
        catch (Exception ex)
        {
            await transaction.RollbackAsync();
            // An id of 0 means no attachment row was created, so there is nothing to delete.
            if (attachmentId != 0)
            {
                await _fileService.DeleteAttachment(attachmentId);
            }
            throw new InternalServerErrorException(ex.Message);
        }
    }

    [HttpPost]
    [Route("upload-chunk")]
    public async Task<ActionResult> UploadFileChunk
        ([FromForm] IFormFile file,
        [FromForm] string fileName,
        [FromForm] int chunkIndex,
        [FromForm] int totalChunks,
        [FromForm] string guid,
        [FromForm] int ownerGroupId,
        [FromForm] string? displayName = null
        )
    {
        // The GUID check keeps the temp file name to a plain GUID, and Path.GetFileName drops any
        // directory part before it is joined to the temp folder.
        if (!Guid.TryParse(guid, out _))
        {
            throw new BadRequestException("Invalid guid");
        }
        var tempPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(guid));
        Data.Models.Attachment fileInstance = null;

        var stream = new MemoryStream();

        try
        {
            if (file == null || file.Length == 0)
            {
                throw new BadRequestException("No File Data");
            }

            await file.CopyToAsync(stream);

            // Chunk 0 creates or truncates the temp file; every later chunk appends, so chunks
            // must arrive in order.
            await IOService.WriteStreamToDisk(stream, tempPath, chunkIndex == 0 ? FileMode.Create : FileMode.Append);


            // The last chunk is the one where chunkIndex + 1 equals totalChunks; with totalChunks
            // = 3 the file is assembled when chunkIndex is 2.
            if ((chunkIndex + 1) == totalChunks)
            {
                var tempFileStream = await IOService.ReadFileStreamFromDiskAsync(tempPath);

                // The assembled upload always goes to the files category, with the form's owner
                // group and optional display name.
                fileInstance = await _fileService.CreateAttachmentAndFile(tempFileStream, fileName, "files", ownerGroupId, displayName);

                await stream.DisposeAsync();
                await tempFileStream.DisposeAsync();

                // Remove the temp file
                await IOService.DeleteIfExists(tempPath);
            }
        }
        catch (Exception ex)
        {
            // Cleanup disposes the buffer, deletes the temp file and removes any attachment
            // created from it.
            try
            {
                await stream.DisposeAsync();
                // Clean up the chunk file and file reference
                await IOService.DeleteIfExists(tempPath);

                if (fileInstance != null)
                {
                    await _fileService.DeleteAttachment(fileInstance.AttachmentId);
                }
            }
            catch (Exception ex2)
            {
                // When cleanup itself fails, the error gives the attachment id and stored path, or
                // says no row was made, plus the temp path, so the leftovers can be found.
                var info = fileInstance != null
                    ? $"FileId: {fileInstance.AttachmentId} \r\nPath: {await _fileService.GetAttachmentPathById(fileInstance.AttachmentId)}"
                    : "No DB entry created.";
                throw new IOException($"Critical error during file upload. Cleanup failed. Contact your admin. " +
                    $"\r\n\r\n{info}\r\nTemp: {tempPath}", ex2);
            }

            throw new InternalServerErrorException("Upload failed. Try again later or contact support.", ex);
        }

        return NoContent();
    }

    [HttpPost]
    [Route("cancel")]
    public async Task<ActionResult> DeleteTempFiles(string guid)
    {
        var tempName = Path.GetFileName(guid);
        // Only a name that parses as a GUID is deleted; anything else is ignored, and NoContent is
        // returned either way.
        if (Guid.TryParse(tempName, out _))
        {
            await IOService.DeleteIfExists(Path.Combine(Path.GetTempPath(), tempName), true);
        }

        return NoContent();
    }


    [HttpGet("get-attachments")]
    public async Task<ActionResult<IEnumerable<TAttachmentMetadata>>> GetAttachments([FromQuery] int AttachmentContainerId)
    {
        var entity = await GetAttachmentParent(AttachmentContainerId);
        // Reading a parent's list needs the same read permission as reading one attachment.
        if (!CanReadAttachmentLinks(entity))
        {
            throw new ForbiddenException();
        }

        // The list is whatever the parent's GetAttachments returns, with no extra filtering here.
        var res = entity.GetAttachments();

        return Ok(res);
    }
}
