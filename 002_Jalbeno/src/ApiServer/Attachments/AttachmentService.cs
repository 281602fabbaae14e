/*
 * Subclasses supply the storage folder, the parent lookup, the link creation and the permission
 * checks, and the protected helpers here combine them into reading, adding, updating and deleting
 * attachments. Each helper blocks on the file service's asynchronous calls and turns a thrown
 * exception into a failed OperationResult that carries it. Adding checks write access on the
 * parent before any file is written, then creates the attachment and only then its link. Updating
 * goes through GetAttachmentAndAttachmentLink with the write check, and deleting leaves the save
 * to the caller.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework;

namespace Jalbeno.ApiServer.Attachments
{
    /// <summary>
    /// Base of the attachment services: the parent (e.g. a person) holds links (e.g. PersonAttachment) to attachments,
    /// whose files the FilesAndAttachmentsService keeps under the base path at AttachmentStorageCategory/StoredFileName.
    /// </summary>
    public abstract class AttachmentService<TAttachmentParent, TAttachmentLink> : ControllerBase
        where TAttachmentParent : class
        where TAttachmentLink : class
    {
        protected readonly ILogger m_log;
        private readonly JalbenoContext m_ctx;
        private readonly FilesAndAttachmentsService m_fileService;

        protected AttachmentService(JalbenoContext ctx, FilesAndAttachmentsService fileService, ILogger log)
        {
            m_ctx = ctx;
            m_fileService = fileService;
            m_log = log;
        }

        /// <summary>
        /// Names the folder under the base path for this service's files, and is also stored as
        /// each new attachment's Category.
        /// </summary>
        protected abstract string AttachmentStorageCategory { get; }

        /// <summary>
        /// Called only after the attachment exists, so attachmentId is its saved key; the owner id
        /// is passed through as the caller gave it.
        /// </summary>
        protected abstract TAttachmentLink CreateNewAttachmentLink(TAttachmentParent attachmentParent, int attachmentId, int? attachmentOwnerId);

        protected abstract OperationResult CanReadAttachmentLinks(TAttachmentParent attachmentParent);

        /// <summary>
        /// Decides whether a link with the given owner may be added; a failure stops
        /// AddAttachmentAndAttachmentLink before any file is written.
        /// </summary>
        protected abstract OperationResult CanWriteAttachmentLinks(TAttachmentParent attachmentParent, int? newAttachmentLinkOwnerId);

        protected abstract TAttachmentParent GetAttachmentParent(int attachmentParentId);

        /// <summary>
        /// Read access is the default; UpdateAttachmentData sets checkWritePermission so that
        /// changing data needs write access.
        /// </summary>
        protected abstract OperationResult<(TAttachmentLink attachmentLink, Attachment attachment)> GetAttachmentAndAttachmentLink(int attachmentLinkId, bool checkWritePermission = false, int? newAttachmentLinkOwnerId = null);

        /// <summary>
        /// Resolves the path from category and stored name, then opens the file synchronously; any
        /// exception on the way becomes a failed result.
        /// </summary>
        protected OperationResult<Stream> GetFileStream(string storedFileName, string category)
        {
            try
            {
                var path = m_fileService.BuildPathFromBasePath(category, storedFileName).GetAwaiter().GetResult();
                return OperationResult.Succeeded<Stream>(IOService.ReadFileStreamFromDiskAsync(path).GetAwaiter().GetResult());
            }
            catch (Exception e)
            {
                return OperationResult.Failed<Stream>(e.Message, e);
            }
        }

        protected OperationResult<Stream> GetAttachmentThumbnail(Attachment attachment, int size, bool portrait)
        {
            try
            {
                return OperationResult.Succeeded(m_fileService.GetAttachmentThumbnail(attachment, size, portrait).GetAwaiter().GetResult());
            }
            catch (Exception e)
            {
                return OperationResult.Failed<Stream>(e.Message, e);
            }
        }

        protected OperationResult<Stream> GetAttachmentThumbnail(int attachmentLinkId, int size, bool portrait)
        {
            var getResult = GetAttachmentAndAttachmentLink(attachmentLinkId);
            // A lookup failure is passed on with its message only, and the thumbnail is requested
            // only for a found attachment.
            return getResult.Success ? GetAttachmentThumbnail(getResult.ReturnValue.attachment, size, portrait) : OperationResult.Failed<Stream>(getResult.Message);
        }

        /// <summary>Without a stream the attachment gets an empty file, which UpdateAttachmentData fills.</summary>
        protected OperationResult<(TAttachmentLink attachmentLink, Attachment attachment)> AddAttachmentAndAttachmentLink(int attachmentParentId, string fileName, Stream fileStream, int? attachmentOwnerId)
        {
            // The parent is fetched first, because the write check decides on it together with the
            // requested owner.
            var parent = GetAttachmentParent(attachmentParentId);
            var canWrite = CanWriteAttachmentLinks(parent, attachmentOwnerId);
            if (!canWrite.Success)
            {
                return OperationResult.Failed<(TAttachmentLink, Attachment)>(canWrite.Message);
            }

            try
            {
                // With a stream the file service creates file and attachment together; with null
                // an empty file is written and its attachment saved here.
                var attachment = fileStream != null
                    ? m_fileService.CreateAttachmentAndFile(fileStream, fileName, AttachmentStorageCategory, attachmentOwnerId).GetAwaiter().GetResult()
                    : CreateEmptyAttachment(fileName, attachmentOwnerId);
                return OperationResult.Succeeded((CreateNewAttachmentLink(parent, attachment.AttachmentId, attachmentOwnerId), attachment));
            }
            catch (Exception e)
            {
                return OperationResult.Failed<(TAttachmentLink, Attachment)>(e.Message, e);
            }
        }

        private Attachment CreateEmptyAttachment(string fileName, int? attachmentOwnerId)
        {
            // The timestamp prefix keeps uploads of the same name apart: for "a.pdf" the stored
            // name is an 18-digit timestamp followed by "a.pdf", while AttachmentName becomes "a".
            var storedFileName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + fileName;
            // The empty file is written before the attachment row is saved.
            IOService.WriteStreamToDisk(new MemoryStream(), m_fileService.BuildPathFromBasePath(AttachmentStorageCategory, storedFileName).GetAwaiter().GetResult()).GetAwaiter().GetResult();
            var attachment = new Attachment
            {
                AttachmentName = Path.GetFileNameWithoutExtension(fileName), Category = AttachmentStorageCategory, OriginalFileName = fileName,
                StoredFileName = storedFileName, OwnerGroupId = attachmentOwnerId,
            };
            m_ctx.Attachments.Add(attachment);
            // Saved at once so that the attachment has its key before CreateNewAttachmentLink
            // receives it.
            m_ctx.SaveChanges();
            return attachment;
        }

        protected OperationResult<(TAttachmentLink attachmentLink, Attachment attachment)> UpdateAttachmentData(int attachmentLinkId, string fileName, Stream fileStream)
        {
            // Write access is checked through the subclass lookup, and its failure is returned as
            // it came.
            var getResult = GetAttachmentAndAttachmentLink(attachmentLinkId, checkWritePermission: true);
            if (!getResult.Success)
            {
                return getResult;
            }

            try
            {
                var attachment = getResult.ReturnValue.attachment;
                attachment.OriginalFileName = fileName;
                // Reading Length needs a stream that knows its length; one that does not throws
                // here, and the catch turns that into a failed result.
                attachment.FileLength = (int)fileStream.Length;
                m_fileService.UpdateAttachment(attachment, fileStream).GetAwaiter().GetResult();
                // The returned result holds the same attachment object, which now carries the new
                // file name and length.
                return getResult;
            }
            catch (Exception e)
            {
                return OperationResult.Failed<(TAttachmentLink, Attachment)>(e.Message, e);
            }
        }

        /// <summary>Deletes the file and removes the attachment from the context; the caller saves.</summary>
        protected void DeleteAttachment(Attachment attachment)
        {
            // The file is deleted at once, while the row goes only when the caller saves the
            // context.
            IOService.DeleteIfExists(m_fileService.GetPathForAttachment(attachment).GetAwaiter().GetResult()).GetAwaiter().GetResult();
            m_ctx.Attachments.Remove(attachment);
        }
    }
}
