/*
 * Handles attachments of measure participations, with access taken from the contact-data
 * permissions recorded on the participating person. The parent query and IncludeForPermissions
 * both load Person and PersonPermissions, because GetPermission walks those entries. GetPermission
 * backs all three checks: read, write, and add (add uses the write rule on the parent). No owner
 * group is assigned to new attachments.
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
    /// Upload metadata; MeasureParticipationId names the parent participation.
    /// </summary>
    public class MeasureParticipationPartialAttachment : IHasPartialAttachment
    {
        public int MeasureParticipationId { get; set; }
        public PartialAttachment? Attachment { get; set; }
    }
    
    [Route("api/measure-participation/attachments")]
    public class MeasureParticipationAttachmentController :
        AttachmentBaseController<MeasureParticipation
                , MeasureParticipationAttachment, MeasureParticipationPartialAttachment>
    {
        public MeasureParticipationAttachmentController(
            IServiceProvider serviceProvider,
            JalbenoContext ctx, 
            FilesAndAttachmentsService fileService)
        : base("MeasureParticipationAttachments", serviceProvider, ctx, fileService)
        {
        }
        
        /// <summary>
        /// An id of 0 is rejected before querying; SingleAsync throws when no participation
        /// matches.
        /// </summary>
        protected override async Task<MeasureParticipation?> GetAttachmentParent(int attachmentParentId)
        {
            if(attachmentParentId == 0)
                throw new BadRequestException("attachmentParentId is 0");

            return await _jalbenoContext.MeasureParticipations
                .Include
                (v => v.MeasureParticipationAttachments)
                .ThenInclude
                (v=> v.Attachment)
                .Include(n => n.Person)
                .ThenInclude(n => n!.PersonPermissions)
                .SingleAsync(v => v.MeasureParticipationId == attachmentParentId);
        }

        /// <summary>
        /// Loads the participation, its person and the person's permissions, which CanRead and
        /// CanWrite need.
        /// </summary>
        protected override IQueryable<MeasureParticipationAttachment> IncludeForPermissions(IQueryable<MeasureParticipationAttachment> query)
        {
            return query
                .Include(v => v.MeasureParticipation)
                .ThenInclude(n => n.Person)
                .ThenInclude(n => n!.PersonPermissions);
        }

        protected override bool CanWrite(MeasureParticipationAttachment m)
        {
            return GetPermission(m.MeasureParticipation, true);
        }

        protected override bool CanRead(MeasureParticipationAttachment m)
        {
            return GetPermission(m.MeasureParticipation, false);
        }

        /// <summary>
        /// Chooses the Schreiben flag for write checks or the Lesen flag for read checks. It
        /// considers only person permissions whose OptionsFlag contains every bit of that flag,
        /// then asks _userPermissions for the user's ContactData permission type in each entry's
        /// owner group. It returns true on the first entry that qualifies. For instance, with
        /// OptionsFlag 6 and flag 2, (6 &amp; 2) == 2 keeps the entry, while flag 8 gives 0 and
        /// drops it.
        /// </summary>
        private bool GetPermission(MeasureParticipation m, bool checkWritePermission)
        {
            int flag;
            if (checkWritePermission)
                flag = ContactDataPermission.Schreiben.GetVal();
            else
                flag = ContactDataPermission.Lesen.GetVal();
            
            foreach (var personPermission in m.Person.PersonPermissions.Where(
                         n => ((int)n.OptionsFlag & flag) == flag))
            {
                var permissionType = _userPermissions.GetPermissionType(
                    ts_DataPermission.ts_PermissionArea.ContactData, 
                    personPermission.OwnerGroupId,
                    (int)personPermission.OptionsFlag);

                if (checkWritePermission)
                {
                    // A non-Write result on one entry does not decide the outcome; the loop moves
                    // on to the next entry.
                    if (permissionType != UserPermissions.PermissionType.Write)
                        continue;
                    else
                        return true;
                }
                else if (permissionType != UserPermissions.PermissionType.None)
                    return true;
            }

            // Reached when no entry qualifies, including when the person has no permissions at
            // all.
            return false;
        }

        protected override int GetAttachmentParentId(MeasureParticipationPartialAttachment m)
        {
            return m.MeasureParticipationId;
        }

        /// <summary>
        /// Adding requires write permission on the parent participation.
        /// </summary>
        protected override bool CanAdd(MeasureParticipation parent, MeasureParticipationPartialAttachment m)
        {
            return GetPermission(parent, true);
        }

        /// <summary>
        /// New attachments get no owner group.
        /// </summary>
        protected override int? GetAttachmentOwnerGroupId(MeasureParticipationPartialAttachment m, MeasureParticipation parent)
        {
            return null;
        }
    }
}
