/*
 * Serves file attachments that belong to a parent entity, as a generic base for API controllers.
 * Subclasses say how to load the parent, how to read its id and owner group from an incoming
 * partial metadata object and, optionally, which permission area and owner group apply to stored
 * metadata. Read, update and delete endpoints first load the metadata row named by the
 * AttachmentId header or query value through GetAttachmentMetadataFromRequest, which runs CanRead
 * or CanWrite before any other work. Creation runs CanAdd, stores the file through
 * FilesAndAttachmentsService, then saves the metadata in a transaction and deletes the stored
 * attachment if saving fails. Large files may instead arrive in chunks appended to a temp file
 * named by a GUID, which becomes an attachment when the last chunk lands.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using System.Collections.Generic;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Permissions;
using static Jalbeno.DataClasses.Security.ts_DataPermission;
using Microsoft.Extensions.DependencyInjection;
using Jalbeno.SharedData.Models;

namespace Jalbeno.ApiServer.Attachments
{
    /// <summary>
    /// TEntityToAttachTo lists its metadata rows through GetAttachments. TAttachmentMetadata is the
    /// stored row that wraps an Attachment and needs a parameterless constructor so creation can
    /// build one. TPartialAttachmentMetadata is the client-sent shape that is merged into stored
    /// rows.
    /// </summary>
    public abstract class AttachmentBaseController<TEntityToAttachTo, TAttachmentMetadata, TPartialAttachmentMetadata> : ControllerBase
        where TEntityToAttachTo : class, IHasGetAttachments<TAttachmentMetadata>
        where TAttachmentMetadata : class, IHasAttachmentAndAttachmentId, new()
        where TPartialAttachmentMetadata : class, IHasPartialAttachment

    {
        protected readonly ILogger<AttachmentBaseController<TEntityToAttachTo, TAttachmentMetadata, TPartialAttachmentMetadata>> Logger;
        protected readonly JalbenoContext _jalbenoContext;
        protected readonly FilesAndAttachmentsService _fileService;
        /// <summary>
        /// Set once in the constructor after validation and passed to CreateAttachmentAndFile for
        /// non-chunked uploads; the value "DashboardFiles" also makes an OwnerGroupId mandatory on
        /// creation.
        /// </summary>
        private string _attachmentStorageCategory;

        /// <summary>
        /// Resolved with GetService, so it is null when not registered; it is only dereferenced in
        /// the permission checks when GetPermissionArea returns a value.
        /// </summary>
        protected UserPermissions _userPermissions;

        protected abstract Task<TEntityToAttachTo> GetAttachmentParent(int attachmentParentId);

        /// <summary>
        /// looks up attachmentParentId on partial attachment object at child type
        /// </summary>
        protected abstract int GetAttachmentParentId(TPartialAttachmentMetadata m);

        /// <summary>
        /// looks up ownerGroupId in partialAttachment or in parent object from db. Can be null if no authorization is attached to type.
        /// </summary>
        protected abstract int? GetAttachmentOwnerGroupId(TPartialAttachmentMetadata m, TEntityToAttachTo parent);

        protected AttachmentBaseController(
            string category,
            IServiceProvider serviceProvider,
            JalbenoContext ctx,
            FilesAndAttachmentsService fileService)
        {


            // The category comes from the subclass constructor, not from the client, so a blank or
            // unknown value fails as a server error when the controller is built.
            if (string.IsNullOrWhiteSpace(category) ||
                !AttachmentConstants.Categories.AllCategories.Contains(category))
            {
                throw new InternalServerErrorException(
                    $"Category '{category}' is not a valid attachment category.)");
            }


            this._userPermissions = serviceProvider.GetService<UserPermissions>();
            this._jalbenoContext = ctx;
            this._attachmentStorageCategory = category;
            this._fileService = fileService;
            // Unlike the permissions service, the logger is required and construction throws if it
            // cannot be resolved.
            this.Logger = serviceProvider.GetRequiredService<ILogger<AttachmentBaseController<
                TEntityToAttachTo,
                TAttachmentMetadata,
                TPartialAttachmentMetadata>>>();
        }


        protected virtual TAttachmentMetadata ApplyUpdatesFromPartial(TAttachmentMetadata metadata, TPartialAttachmentMetadata partialMetadata)
        {
            // The merged object is cast with as, so a helper result that is not a
            // TAttachmentMetadata comes back as null.
            return ObjectUtils.DeeplyApplyUpdatesFromPartial(metadata, partialMetadata) as TAttachmentMetadata;
        }

        /// <summary>
        /// No stored row exists yet when adding, so the owner group is taken from the partial
        /// object and the loaded parent instead of from GetOwnerGroupId.
        /// </summary>
        protected virtual bool CanAdd(TEntityToAttachTo parent, TPartialAttachmentMetadata partial)
        {
            var area = this.GetPermissionArea();
            var ownerGroupId = this.GetAttachmentOwnerGroupId(partial, parent);

            // A permission area without an owner group is treated as a configuration error and
            // throws rather than denying access.
            if (area != null && ownerGroupId == null)
            {
                throw new InternalServerErrorException("OwnerGroup was expected but is null");
            }

            // Adding needs Write permission; with no area the check passes without consulting
            // _userPermissions at all.
            return area == null || this._userPermissions.GetPermissionType(area.Value, ownerGroupId!.Value, this.GetPermissionOptionFlag()) == UserPermissions.PermissionType.Write;
        }

        protected virtual bool CanWrite(TAttachmentMetadata m)
        {
            var area = this.GetPermissionArea();
            var ownerGroupId = this.GetOwnerGroupId(m);

            if (area != null && ownerGroupId == null)
            {
                throw new InternalServerErrorException("OwnerGroup was expected but is null");
            }

            return area == null || this._userPermissions.GetPermissionType(area.Value, ownerGroupId!.Value, this.GetPermissionOptionFlag()) == UserPermissions.PermissionType.Write;
        }

        protected virtual bool CanRead(TAttachmentMetadata m)
        {
            var area = this.GetPermissionArea();
            var ownerGroupId = this.GetOwnerGroupId(m);

            if (area != null && ownerGroupId == null)
            {
                throw new InternalServerErrorException("OwnerGroup was expected but is null");
            }

            // Any permission type other than None allows reading, so a user with Write also passes
            // here.
            return area == null || this._userPermissions.GetPermissionType(area.Value, ownerGroupId!.Value, this.GetPermissionOptionFlag()) != UserPermissions.PermissionType.None;
        }

        /// <summary>
        /// Null means the attachment type has no authorization, which makes CanAdd, CanRead and
        /// CanWrite return true.
        /// </summary>
        protected virtual ts_PermissionArea? GetPermissionArea()
        {
            return null;
        }

        protected virtual int? GetPermissionOptionFlag()
        {
            return null;
        }

        /// <summary>
        /// A subclass that returns an area from GetPermissionArea must also override this,
        /// otherwise CanRead and CanWrite throw because the owner group is null.
        /// </summary>
        protected virtual int? GetOwnerGroupId(TAttachmentMetadata attachmentMetadata)
        {
            return null;
        }

        /// <summary>
        /// includes what CanRead and CanWrite of the child type read
        /// </summary>
        protected virtual IQueryable<TAttachmentMetadata> IncludeForPermissions(IQueryable<TAttachmentMetadata> query)
        {
            return query;
        }

        /// <summary>The request's attachment metadata; throws Forbidden when the user may not read it, or write it when asked.</summary>
        private async Task<TAttachmentMetadata> GetAttachmentMetadataFromRequest(bool write)
        {
            // The id is looked up first in the headers and then in the query string.
            var attachmentId = this.Request.TryReadFromRequestHeaderOrQueryParameter("AttachmentId");

            if (attachmentId == null)
            {
                throw new BadRequestException("AttachmentId not found in request");
            }

            // Attachment is included because the filter and every caller read it;
            // IncludeForPermissions wraps the query so overrides can load what the checks need.
            // SingleAsync throws when no row, or more than one row, matches the id.
            var attachmentMetadata = await this.IncludeForPermissions(this._jalbenoContext
                .Set<TAttachmentMetadata>()
                .Include((TAttachmentMetadata v) => v.Attachment))
                .SingleAsync((TAttachmentMetadata v) => v.Attachment.AttachmentId == attachmentId);
            // The write flag picks which check applies; a failed check throws Forbidden before the
            // caller changes anything.
            if (!(write ? CanWrite(attachmentMetadata) : CanRead(attachmentMetadata)))
            {
                throw new ForbiddenException();
            }

            return attachmentMetadata;
        }


        [HttpPost("delete-attachment")]
        public async Task<ActionResult> DeleteAttachment()
        {
            this.Request.LogHeaders(Logger);

            var attachmentMetadata = await GetAttachmentMetadataFromRequest(write: true);



            // The database row is removed and saved before the file is deleted, so if file
            // deletion throws, the metadata is already gone.
            _jalbenoContext.Set<TAttachmentMetadata>()
                .Remove(attachmentMetadata);
            await _jalbenoContext.SaveChangesAsync();

            // This overload takes the Attachment object, while the rollback paths below delete by
            // attachment id.
            await _fileService.DeleteAttachment(attachmentMetadata.Attachment);

            return NoContent();
        }



        /// <summary>
        /// this is used to just download a file from the attachment table
        /// </summary>
        [HttpGet("get-file")]
        public async Task<ActionResult> GetFile()
            {
                Request.LogHeaders(Logger);

                var attachmentMetadata = await GetAttachmentMetadataFromRequest(write: false);
                var fileInfo = await _fileService.GetFileStreamForAttachmentId(
                    attachmentMetadata.Attachment.AttachmentId);

                if (fileInfo == null)
                {
                    Logger.LogWarning(
                        $"stream is null for attachment {attachmentMetadata.Attachment.AttachmentId} {attachmentMetadata.Attachment.OriginalFileName}");
                }

                // The content type is looked up from the original file extension. A known type is
                // returned with range processing so clients can request byte ranges; an unknown
                // one falls back to application/octet-stream through File.
                var provider = new FileExtensionContentTypeProvider();
                if (provider.TryGetContentType(
                        attachmentMetadata.Attachment.GetOriginalFileExtension(),
                        out var contentType))
                {
                    return new FileStreamResult(fileInfo, contentType)
                    {
                        EnableRangeProcessing = true
                    };
                }
                else
                {
                    return File(fileInfo, "application/octet-stream");
                }
            }

            [HttpGet("thumbnail")]
            public async Task<ActionResult> GetThumbnailFile(int attachmentId, int pixelSize, bool portrait)
            {
                // Access is checked through the AttachmentId header or query value, the same
                // lookup the other endpoints use.
                TAttachmentMetadata attachmentMetadata = await this.GetAttachmentMetadataFromRequest(write: false);

                try
                {
                    var stream = await this._fileService.GetAttachmentThumbnail(attachmentMetadata.Attachment, pixelSize, portrait);
                    return File(stream, "image/jpeg");
                }
                catch (Exception ex)
                {
                    // Any failure from the thumbnail service is logged with its exception and
                    // surfaced as a generic server error whose message carries no details.
                    this.Logger.LogError(ex, "Error getting thumbnail", Array.Empty<object>());
                    throw new InternalServerErrorException("Error getting thumbnail");
                }
            }


            [HttpPost("update-attachment-file-and-metadata")]
            public async Task<ActionResult> UpdateFileAndMetadata(IFormFile requestFile,
                [FromForm] string requestMetadata)
            {
                // The metadata travels as a JSON string form field because the request is
                // multipart alongside the file.
                var partialMetadata =
                    Newtonsoft.Json.JsonConvert.DeserializeObject<TPartialAttachmentMetadata>(requestMetadata);

                var metadata = await GetAttachmentMetadataFromRequest(write: true);

                // The stored file is replaced before the partial metadata is merged, and one
                // SaveChangesAsync then persists the tracked changes.
                await _fileService.UpdateAttachment(metadata.Attachment, requestFile.OpenReadStream());
                ApplyUpdatesFromPartial(metadata, partialMetadata);
                await _jalbenoContext.SaveChangesAsync();

                return NoContent();
            }

            [HttpPost("update-attachment-file")]
            public async Task<ActionResult> UpdateFile()
            {
                // First throws when the form carries no files. The uploaded file's name becomes
                // the attachment's AttachmentName.
                var formFile = this.HttpContext.Request.Form.Files.First();
                var metadata = await GetAttachmentMetadataFromRequest(write: true);

                metadata.Attachment.AttachmentName = formFile.FileName;

                await this._fileService.UpdateAttachment(metadata.Attachment, formFile.OpenReadStream());

                await this._jalbenoContext.SaveChangesAsync();
                return this.NoContent();
            }

            [HttpPost("update-attachment-metadata")]
            public async Task<ActionResult> UpdateMetadata([FromBody] TPartialAttachmentMetadata newMetadata)
            {
                TAttachmentMetadata metadata = await GetAttachmentMetadataFromRequest(write: true);

                // ModelState is checked only after the permission lookup, so a caller without
                // rights gets Forbidden even for an invalid body.
                if (!ModelState.IsValid)
                {
                    var ex = new BadRequestException("Model state is invalid: " +
                                                     string.Join(", ", ModelState.ToList()));
                    throw ex;
                }

                ApplyUpdatesFromPartial(metadata, newMetadata);
                await _jalbenoContext.SaveChangesAsync();

                return NoContent();
            }

        /// <summary>
            /// Create a file and attachment metadata 
            /// </summary>
            [HttpPost("add-attachment-file-and-metadata")]
            public async Task<ActionResult<TAttachmentMetadata>> AddAttachmentFileAndMetadata(
                IFormFile file, [FromForm] string metadata,
                [FromForm] string fileName,
                CancellationToken cancellationToken)
            {
                var partialMetadata = Newtonsoft.Json.JsonConvert.DeserializeObject<TPartialAttachmentMetadata>(metadata);
                // The name is taken from the fileName form field, then the uploaded file's name,
                // then the partial's attachment name; GetFileName drops directory parts, so
                // "a/b/report.pdf" becomes "report.pdf".
                string fn = Path.GetFileName(fileName ?? file.FileName ?? partialMetadata.Attachment?.AttachmentName);

                int attachmentParentId = GetAttachmentParentId(partialMetadata);

                // get parent object from db
                TEntityToAttachTo parent = await this.GetAttachmentParent(attachmentParentId);

                // Permission is checked against the loaded parent before any file is stored.
                if (!this.CanAdd(parent, partialMetadata))
                {
                    throw new ForbiddenException();
                }

                var attachmentMetadata = await this.CreateAttachmentAndFileWithTransactionAsync(file, partialMetadata, fn);

                // return info to client
                return Ok(attachmentMetadata);
            }

            /// <summary>
            /// Runs first in creation, before the DashboardFiles check and the file write, and may
            /// return a replacement partial object.
            /// </summary>
            protected virtual Task<TPartialAttachmentMetadata> onBeforeCreateAttachmentAsync(TPartialAttachmentMetadata partialMetadata)
            {
                return Task.FromResult(partialMetadata);
            }

            /// <summary>
            /// Runs after the transaction commits, so exceptions here leave the file and the row in
            /// place.
            /// </summary>
            protected virtual Task<TAttachmentMetadata> OnAfterAttachmentCreatedAsync(TAttachmentMetadata createdMetadata, TPartialAttachmentMetadata partialMetadata)
            {
                return Task.FromResult(createdMetadata);
            }

            /// <summary>
            /// Runs inside the transaction just before the row is added, so an exception here rolls
            /// back and deletes the stored file.
            /// </summary>
            protected virtual Task<TAttachmentMetadata> OnBeforeSaveMetadataToDb(TAttachmentMetadata createdMetadata, TPartialAttachmentMetadata partialMetadata)
            {
                return Task.FromResult(createdMetadata);
            }

            /// <summary>
            /// Uses a transaction to create the file and the metadata object
            /// </summary>
            internal async Task<TAttachmentMetadata> CreateAttachmentAndFileWithTransactionAsync(IFormFile file, TPartialAttachmentMetadata partialMetadata, string fileName)
            {
                partialMetadata = await this.onBeforeCreateAttachmentAsync(partialMetadata);
                var createdAttachmentId = -1;
                // get file from request, create attachment object and create file instance in destination folder
                if (this._attachmentStorageCategory == "DashboardFiles" && partialMetadata.Attachment?.OwnerGroupId == null)
                {
                    throw new BadRequestException("OwnerGroupId is missing.");
                }

                // The whole upload is buffered in memory before being handed to the file service.
                var stream = new MemoryStream();
                await file.CopyToAsync(stream);

                var attachment = await this._fileService.CreateAttachmentAndFile(
                    stream,
                    fileName,
                    this._attachmentStorageCategory,
                    partialMetadata.Attachment?.OwnerGroupId);
                await stream.DisposeAsync();

                createdAttachmentId = attachment.AttachmentId;
                // The partial's Attachment is cleared so the merge cannot overwrite the attachment
                // the file service just created.
                partialMetadata.Attachment = null;

                // Both the navigation and the foreign key are set on the new row before the
                // partial's remaining fields are merged in.
                TAttachmentMetadata attachmentMetadata = this.ApplyUpdatesFromPartial(new TAttachmentMetadata
                {
                    Attachment = attachment,
                    AttachmentId = attachment.AttachmentId
                }, partialMetadata);

                // The transaction covers only the metadata row; the file already exists, so the
                // catch block deletes it by id.
                using (var transaction = await this._jalbenoContext.Database.BeginTransactionAsync())
                {
                    try
                    {
                        await this.OnBeforeSaveMetadataToDb(attachmentMetadata, partialMetadata);

                        await this._jalbenoContext.AddAsync(attachmentMetadata);
                        await this._jalbenoContext.SaveChangesAsync();
                        await transaction.CommitAsync();
                    }
                    catch (Exception ex)
                    {
                        await transaction.RollbackAsync();
                        // createdAttachmentId starts at -1 but holds the service's id once the
                        // file is stored, before the transaction begins; only an id of 0 skips the
                        // deletion.
                        if (createdAttachmentId != 0)
                        {
                            await this._fileService.DeleteAttachment(createdAttachmentId);
                        }

                        // Only the original message is carried into the server error, not the
                        // exception itself.
                        throw new InternalServerErrorException(ex.Message);
                    }
                }

                await this.OnAfterAttachmentCreatedAsync(attachmentMetadata, partialMetadata);

                return attachmentMetadata;
            }

            [HttpPost]
            [Route("upload-chunk")]
            public async Task<ActionResult> UploadFileChunk(IFormFile file,
                [FromForm] string fileName,
                [FromForm] int chunkIndex,
                [FromForm] int totalChunks,
                [FromForm] string guid,
                [FromForm] int ownerGroupId,
                [FromForm] string displayName = null
            )
            {
                // The GUID is validated outside the try block, so a bad value fails as a bad
                // request without running any cleanup.
                string tempPath = GetTempUploadPath(guid);
                // So we can roll back if unsuccessful
                Data.Models.Attachment? fileInstance = null;

                // get file from request
                var stream = new MemoryStream();
                try
                {
                    if (file == null || file.Length == 0)
                    {
                        throw new BadRequestException("No File Data");
                    }
                    await file.CopyToAsync(stream);
                    // Chunk 0 creates or truncates the temp file and every other index appends, so
                    // chunks are written in the order requests arrive; chunkIndex is used only to
                    // choose the mode.
                    await IOService.WriteStreamToDisk(stream, tempPath,
                        chunkIndex == 0 ? FileMode.Create : FileMode.Append);

                    // The last chunk has chunkIndex + 1 == totalChunks; with totalChunks 3, index
                    // 2 builds the attachment. Chunked files always go to the "files" category
                    // with the form's ownerGroupId, not the controller's category.
                    if (chunkIndex + 1 == totalChunks)
                    {
                        var tempFileStream = await IOService.ReadFileStreamFromDiskAsync(tempPath);
                        fileInstance = await this._fileService.CreateAttachmentAndFile(
                            tempFileStream,
                            fileName,
                            "files",
                            ownerGroupId,
                            displayName: displayName);
                        await stream.DisposeAsync();
                        await tempFileStream.DisposeAsync();
                        // Cleanup temporary files
                        await IOService.DeleteIfExists(tempPath);
                    }
                }
                catch (Exception e)
                {
                    // Cleanup disposes the buffer, removes the temp file and deletes any
                    // attachment already created. If cleanup itself fails, an IOException reports
                    // the attachment id, stored path and temp path; otherwise the original error
                    // is wrapped in a server error, including the "No File Data" case thrown
                    // above.
                    try
                    {
                        await stream.DisposeAsync();
                        await IOService.DeleteIfExists(tempPath);
                        if (fileInstance != null)
                        {
                            await this._fileService.DeleteAttachment(fileInstance.AttachmentId);
                        }
                    }
                    catch (Exception ee)
                    {
                        string fileEntry;
                        if (fileInstance != null)
                        {
                            var pathById = await this._fileService.GetAttachmentPathById(fileInstance.AttachmentId);
                            fileEntry = $"FileId: {fileInstance.AttachmentId} \r\nPath: {pathById}";
                        }
                        else
                        {
                            fileEntry = "No DB entry created.";
                        }

                        throw new IOException(
                            "Critical error during file upload. Cleanup failed. Contact your admin. \r\n\r\n" +
                            fileEntry +
                            "\r\n" + "Temp: " + tempPath, ee);
                    }

                    throw new InternalServerErrorException("Upload failed. Try again later or contact support.", e);
                }

                return NoContent();
            }

            [HttpPost]
            [Route("cancel")]
            public async Task<ActionResult> DeleteTempFiles(string guid)
            {
                // The same GUID validation used for uploads applies before the temp file is
                // removed.
                await IOService.DeleteIfExists(GetTempUploadPath(guid), true);
                return NoContent();
            }

            /// <summary>
            /// Builds the temp-file path for a chunked upload from the client's GUID. It must be
            /// non-empty, parse as a Guid, and resolve to a full path that starts with the temp
            /// root and is longer than it; for example "../x" fails the Guid parse.
            /// </summary>
            private static string GetTempUploadPath(string guid)
            {
                if (string.IsNullOrEmpty(guid))
                {
                    throw new BadRequestException("guid is missing");
                }

                string tempRoot = Path.GetFullPath(Path.GetTempPath());
                string fullPath = Path.GetFullPath(Path.Combine(tempRoot, guid));
                if (!Guid.TryParse(guid, out _) || !fullPath.StartsWith(tempRoot, StringComparison.Ordinal) || fullPath.Length <= tempRoot.Length)
                {
                    throw new BadRequestException("Invalid guid");
                }

                return fullPath;
            }


            /// <summary>
            /// gets the attachment metadata for an attachment container
            /// </summary>
            /// <param name="attachmentContainerId">
            /// The id of a parent object by which attachments are filtered
            /// </param>
            [HttpGet("get-attachments")]
            public async Task<ActionResult<IEnumerable<TAttachmentMetadata>>> GetAttachments(
                [FromQuery] int attachmentContainerId)
            {
                // Zero is rejected outright; any other id is passed to GetAttachmentParent.
                if (attachmentContainerId == 0)
                {
                    throw new BadRequestException("Attachment container id cannot be 0");
                }

                var attachmentContainer = await this.GetAttachmentParent(attachmentContainerId);
                // Where is deferred, so CanRead runs while Any scans the items and again when the
                // result is enumerated for the response.
                var attachments = attachmentContainer.GetAttachments().Where(this.CanRead);

                // Every readable item must carry its Attachment; a missing one throws a server
                // error rather than returning partial data.
                if (attachments.Any((TAttachmentMetadata v) => v.Attachment == null))
                {
                    throw new InternalServerErrorException("Expected Attachment not to be null. This is probably a bug.");
                }

                return Ok(attachments);
            }

    }
}
