/*
 * Handles attachments of measure types through AttachmentBaseController, loading each parent type
 * together with its existing attachments and their files. Write access is independent of the
 * individual attachment: it requires the StaffAdmin rule. New attachments get no owner group.
 */
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Attachments
{
    
    /// <summary>
    /// Upload metadata; MeasureTypeId selects the parent, and Sort and Note travel with the upload.
    /// </summary>
    public class MeasureTypePartialAttachment : IHasPartialAttachment
    {
        public int MeasureTypeId { get; set; }
        public PartialAttachment? Attachment { get; set; }
        
        public short Sort { get; set; }
        
        public string? Note { get; set; }
    }
    
    [Route("api/measure-type/attachments")]
    public class MeasureTypeAttachmentController :
        AttachmentBaseController<MeasureType
                , MeasureTypeAttachment, MeasureTypePartialAttachment>
    {
        public MeasureTypeAttachmentController(
            IServiceProvider serviceProvider,
            JalbenoContext ctx, 
            FilesAndAttachmentsService fileService)
        : base("MeasureParticipationAttachments", serviceProvider, ctx, fileService)
        {
        }
        
        /// <summary>
        /// An id of 0 is rejected before querying; SingleAsync throws when no measure type matches.
        /// </summary>
        protected override async Task<MeasureType?> GetAttachmentParent(int attachmentParentId)
        {
            if(attachmentParentId == 0)
                throw new BadRequestException("attachmentParentId is 0");

            return await _jalbenoContext.MeasureTypes
                .Include
                (v => v.MeasureTypeAttachments)
                .ThenInclude
                (v=> v.Attachment)
                .SingleAsync(v => v.MeasureTypeId == attachmentParentId);
        }

        /// <summary>
        /// Only users holding the StaffAdmin rule may change these attachments.
        /// </summary>
        protected override bool CanWrite(MeasureTypeAttachment m)
        {
            return _userPermissions.ContainsAnyRule("StaffAdmin");
        }
        
        protected override int GetAttachmentParentId(MeasureTypePartialAttachment m)
        {
            return m.MeasureTypeId;
        }
        
        /// <summary>
        /// New attachments get no owner group.
        /// </summary>
        protected override int? GetAttachmentOwnerGroupId(MeasureTypePartialAttachment m, MeasureType parent)
        {
            return null;
        }
    }
}
