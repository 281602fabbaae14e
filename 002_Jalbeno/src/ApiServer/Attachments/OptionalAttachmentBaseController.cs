/*
 * Provides download, delete and replace endpoints for entities that carry at most one attachment.
 * Subclasses supply GetEntity, which must load the Attachment navigation, along with the CanRead
 * and CanModify checks. Each endpoint loads the entity, checks permission, and then works on the
 * attachment. Database changes are saved before the old attachment is handed to
 * FilesAndAttachmentsService for deletion, so it is removed only after the entity no longer
 * references it.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.SharedData.Models;

namespace Jalbeno.ApiServer.Attachments
{
    /// <summary>
    /// A single attachment to maintain.
    /// </summary>
    /// <typeparam name="T">The corresponding type that has an attachment.</typeparam>
    public abstract class OptionalAttachmentBaseController<T> : Microsoft.AspNetCore.Mvc.ControllerBase
        where T : IHasOptionalAttachmentAndAttachmentId
    {
        /// <summary>
        /// Private, so subclasses that need the context keep their own reference from their
        /// constructor.
        /// </summary>
        private JalbenoContext _jalbenoContext;
        private FilesAndAttachmentsService _filesAndAttachmentsService;

        /// <summary>
        /// Implementations must include the Attachment navigation, because every endpoint reads
        /// entity.Attachment.
        /// </summary>
        protected abstract Task<T?> GetEntity(JalbenoContext ctx, int entityId);

        protected abstract bool CanModify(T m);

        protected abstract bool CanRead(T m);

        protected OptionalAttachmentBaseController(JalbenoContext db, FilesAndAttachmentsService fileService)
        {
            _jalbenoContext = db;
            _filesAndAttachmentsService = fileService;
        }

        /// <summary>
        /// The permission check comes before the missing-attachment check, so an unauthorized
        /// caller gets Forbidden rather than NotFound.
        /// </summary>
        [HttpGet("get-attachment-file")]
        public async Task<ActionResult> GetFile([FromQuery] int entityId)
        {
            var existing = await GetEntity(_jalbenoContext, entityId);

            var attachment = existing.Attachment;

            if (!CanRead(existing))
                throw new ForbiddenException();

            if (attachment == null)
            {
                return NotFound();
            }

            try
            {
                var fileStream =
                    await _filesAndAttachmentsService.GetFileStreamForAttachmentId(attachment.AttachmentId);

                string originalFileName = attachment.OriginalFileName;

                // The content type is looked up from the original extension; e.g. ".pdf" yields
                // application/pdf, while an unknown extension leaves mimeType null and falls back
                // to application/octet-stream.
                new FileExtensionContentTypeProvider().TryGetContentType(
                    attachment.GetOriginalFileExtension(),
                    out string? mimeType);

                if (mimeType != null)
                {
                    // Range processing lets clients request parts of the file through the Range
                    // header.
                    return new FileStreamResult(fileStream, mimeType)
                    {
                        EnableRangeProcessing = true, FileDownloadName = originalFileName
                    };
                }
                else
                {
                    return File(fileStream, "application/octet-stream", originalFileName);
                }
            }
            catch (FileNotFoundException e)
            {
                // A stored file that cannot be found surfaces as a not-found error instead of a
                // server error.
                throw new NotFoundException(e.Message);
            }
        }

        [HttpPost("delete-attachment")]
        public async Task DeleteAttachment([FromBody] DeleteEntityOptionalAttachmentRequest request)
        {
            var existing = await GetEntity(_jalbenoContext, request.EntityId);
            if (!CanModify(existing))
                throw new ForbiddenException();

            var existingAttachment = existing.Attachment;

            // Having no attachment is not an error; the request simply does nothing.
            if (existingAttachment == null) return;

            // The entity is unlinked and saved first, so the attachment is removed by the service
            // only after nothing points to it.
            existing.Attachment = null;

            await _jalbenoContext.SaveChangesAsync();

            await _filesAndAttachmentsService.DeleteAttachment(existingAttachment);
        }

        [HttpPost("set-attachment")]
        public async Task<ActionResult> AddAttachmentFileAndMetadatadata(
            IFormFile file,
            [FromForm] string metadata /*unused*/,
            [FromForm] string fileName,
            [FromForm] string entityId,
            CancellationToken cancellationToken)
        {
            // entityId arrives as a form string; "abc" fails parsing and "0" parses but is
            // rejected next, both with BadRequest.
            if (!int.TryParse(entityId, out int id))
                throw new BadRequestException("entity id missing");

            if (id == 0)
                throw new BadRequestException("entity id missing or zero");

            // The fileName form field is used only when the uploaded file has no name of its own.
            var name = file.FileName ?? fileName;

            var entity = await GetEntity(_jalbenoContext, id);

            if (!CanModify(entity))
                throw new ForbiddenException();

            var attachmentBeingDeleted = entity.Attachment;

            if (attachmentBeingDeleted != null)
            {
                // The old attachment is marked for removal, and that removal is saved together
                // with the new link.
                _jalbenoContext.Remove(attachmentBeingDeleted);
            }

            var attachment = await _filesAndAttachmentsService.CreateAttachmentAndFile(
                file.OpenReadStream(),
                name,
                "Template");

            entity.Attachment = attachment;

            await _jalbenoContext.SaveChangesAsync();

            // The old attachment goes to the service only after the new one has been saved.
            if (attachmentBeingDeleted != null)
                await _filesAndAttachmentsService.DeleteAttachment(attachmentBeingDeleted);

            // Success returns 204 with no body.
            return NoContent();
        }
    }
}
