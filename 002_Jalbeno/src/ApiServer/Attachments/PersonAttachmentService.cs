/*
 * An ASP.NET Core controller that serves, lists, adds, edits, deletes and merges files attached to
 * persons, built on a generic attachment base class typed with Person and the PersonAttachment
 * link entity. Most read actions load a link row together with its Attachment, check read rights
 * through CanReadAttachment, and then either return the file or a thumbnail as a file result or
 * copy it into a contract response as bytes. A link is readable when it is not marked
 * PublicPermission.None or when the user holds some Persons permission for its owner group.
 * Creating links requires Write permission, checked in CanWriteAttachmentLinks. The context and
 * permissions are held in fields set once by the constructor and shared by every action.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Authentication;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts;
using PersonAttachment = Jalbeno.Data.Models.PersonAttachment;
using PersonAttachmentContract = Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts.PersonAttachment;
using PublicPermission = Jalbeno.DataClasses.Personal.PublicPermission;

namespace Jalbeno.ApiServer.Attachments
{
    [Authorize]
    [ApiController]
    [Route("api/PersonAttachments")]
    [Route("_api/v1/PersonAttachments")]
    public class PersonAttachmentService : AttachmentService<Person, PersonAttachment>, Shared.Contracts.AttachmentService.ServiceContracts.IPersonAttachmentService
    {
        /// <summary>
        /// The same context handed to the base class; all queries and SaveChanges calls in this
        /// controller go through it, so entity changes made here and in base helpers share one
        /// change tracker.
        /// </summary>
        private JalbenoContext aat;
        /// <summary>
        /// Consulted by CanReadAttachment and CanWriteAttachmentLinks to look up the user's Persons
        /// permission for an owner group.
        /// </summary>
        private UserPermissions aau;

        public PersonAttachmentService(JalbenoContext ctx, UserPermissions permissions, FilesAndAttachmentsService fileService, ILogger<PersonAttachmentService> log)
            : base(ctx, fileService, log) { aat = ctx; aau = permissions; }

        /// <summary>
        /// Hidden from API descriptions; takes the id from the body and delegates to Get, so it
        /// returns exactly the same 404/403/file results.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public ActionResult Post([FromBody]int personAttachmentId)
        {
            return Get(personAttachmentId);
        }

        [HttpGet("Get")]
        public ActionResult Get([FromQuery]int personAttachmentId)
        {
            // Id 0 is answered with 404 before any lookup, because GetAttachmentAndAttachmentLink
            // uses Single, which throws when no row matches.
            if (personAttachmentId == 0)
            {
                return NotFound("personAttachmentId 0");
            }

            // Only read rights are checked here; a denied read becomes a 403 that carries the
            // permission message.
            var getResult = GetAttachmentAndAttachmentLink(personAttachmentId, checkWritePermission: false);
            if (!getResult.Success)
            {
                return new ObjectResult(getResult.Message) { StatusCode = 403 };
            }

            // Item2 is the Attachment; its stored file name and category locate the file, while
            // the original file name supplies both the content type (via
            // FileUtils.GetFileMetaData) and the download name.
            var getFileResult = GetFileStream(getResult.ReturnValue.Item2.StoredFileName, getResult.ReturnValue.Item2.Category);
            if (getFileResult.Success)
            {
                return File(getFileResult.ReturnValue, FileUtils.GetFileMetaData(getResult.ReturnValue.Item2.OriginalFileName), getResult.ReturnValue.Item2.OriginalFileName);
            }

            // A missing file yields 404, distinct from the 403 returned for a permission failure.
            return NotFound(getFileResult.Message);
        }

        /// <summary>
        /// The min(1) route constraint keeps ids below 1 from matching this route at all; size and
        /// portrait go unchanged to the base thumbnail helper.
        /// </summary>
        [HttpGet("get-thumbnail/{personAttachmentId:int:min(1)}")]
        public ActionResult GetThumbnail(int personAttachmentId, int size = 64, bool portrait = false)
        {
            if (personAttachmentId == 0)
            {
                return NotFound("personAttachmentId 0");
            }
            
            var getResult = GetAttachmentAndAttachmentLink(personAttachmentId, checkWritePermission: false);
            if (!getResult.Success)
            {
                return new ObjectResult(getResult.Message) { StatusCode = 403 };
            }

            var getFileResult = GetAttachmentThumbnail(getResult.ReturnValue.Item2, size, portrait);
            if (getFileResult.Success)
            {
                return File(getFileResult.ReturnValue, FileUtils.GetFileMetaData(getResult.ReturnValue.Item2.OriginalFileName), getResult.ReturnValue.Item2.OriginalFileName);
            }

            return NotFound(getFileResult.Message);
        }

        /// <summary>
        /// Picks the person's first link, by ascending Sort, whose category is unset or Portrait
        /// and which is marked PublicPermission.Read, and returns its Attachment or null. For
        /// example, with a Sort 1 link that is not public and a Sort 2 Portrait link with Read, the
        /// Sort 2 attachment is returned. No user permission is consulted, so only publicly
        /// readable links qualify.
        /// </summary>
        private Attachment GetPublicProfilePicture(int personId)
        {
            var profilePictureLink = this.aat.PersonAttachments.Include(n => n.Attachment).OrderBy(n => n.Sort)
                        .Where(n => n.PersonId == personId
                                    && (n.Category == null || n.Category == SpecialUsages.Portrait)
                                    && n.PublicPermission == PublicPermission.Read)
                        .OrderBy(n => n.Sort)
                        .Select(n => n.Attachment).FirstOrDefault();
            return profilePictureLink;
        }
        
        /// <summary>
        /// A positive thumbnailSize returns a portrait-mode thumbnail of that size; zero or a
        /// negative value returns the full stored file instead. Both paths rely only on the
        /// public-read filter in GetPublicProfilePicture.
        /// </summary>
        [HttpGet("get-profile-picture")]
        public ActionResult GetProfilePictureThumbnail([FromQuery]int personId, int thumbnailSize = 64)
        {
            if (personId == 0)
            {
                return NotFound("personId 0");
            }

            var profilePictureLink = GetPublicProfilePicture(personId);
            if (profilePictureLink == null)
            {
                return NotFound($"personId {personId}");
            }

            if (thumbnailSize > 0)
            {
                var getFileResult = GetAttachmentThumbnail(profilePictureLink, thumbnailSize, portrait: true);
                if (getFileResult.Success)
                {
                    return File(getFileResult.ReturnValue, FileUtils.GetFileMetaData(profilePictureLink.OriginalFileName), profilePictureLink.OriginalFileName);
                }

                return NotFound(getFileResult.Message);
            }
            else
            {
                var getFileResult = GetFileStream(profilePictureLink.StoredFileName, profilePictureLink.Category);
                if (getFileResult.Success)
                {
                    return File(getFileResult.ReturnValue, FileUtils.GetFileMetaData(profilePictureLink.OriginalFileName), profilePictureLink.OriginalFileName);
                }

                return NotFound(getFileResult.Message);
            }

        }

        /// <summary>
        /// Applies the same read check as Get but returns only the link's metadata as a contract
        /// object, never file content.
        /// </summary>
        [HttpPost("GetPersonAttachment")]
        public GetPersonAttachmentResponse GetPersonAttachment(GetPersonAttachmentRequest request)
        {
            var getResult = GetAttachmentAndAttachmentLink(request.PersonAttachmentId, checkWritePermission: false);
            if (!getResult.Success)
            {
                return new GetPersonAttachmentResponse { Success = false, Message = getResult.Message };
            }

            return new GetPersonAttachmentResponse
            {
                PersonAttachment = GetPersonAttachment(getResult.ReturnValue.Item1),
                Success = true
            };
        }

        /// <summary>
        /// Loads the link with its Attachment via Single, so an unknown id throws rather than
        /// failing softly. Only the read check is applied in this body; checkWritePermission and
        /// newAttachmentLinkOwnerId are not consulted.
        /// </summary>
        protected override OperationResult<(PersonAttachment attachmentLink, Attachment attachment)> GetAttachmentAndAttachmentLink(int attachmentLinkId, bool checkWritePermission = false, int? newAttachmentLinkOwnerId = null)
        {
            PersonAttachment attachmentLink = aat.PersonAttachments.Include(n => n.Attachment).Single(n => n.PersonAttachmentsId == attachmentLinkId);
            if (!CanReadAttachment(attachmentLink, out var msg))
            {
                return OperationResult.Failed<(PersonAttachment attachmentLink, Attachment attachment)>(msg);
            }

            return OperationResult.Succeeded((attachmentLink, attachmentLink.Attachment));
        }

        [HttpPost("GetPersonAttachments")]
        public GetPersonAttachmentsResponse GetPersonAttachments(GetPersonAttachmentsRequest request)
        {
            // Person and category filters run in the database; AsEnumerable then switches to
            // in-memory evaluation so CanReadAttachment can call the permission service.
            // Unreadable links are silently left out instead of failing the whole request, so a
            // caller may receive fewer items than exist.
            var query = aat.PersonAttachments.Include(n=>n.Attachment)
                .Where(n => n.PersonId == request.PersonId);

            if (request.SpecialPictureUsage.HasValue)
            {
                query = query.Where(n => n.Category == (SpecialUsages)request.SpecialPictureUsage.Value);
            }

            return new GetPersonAttachmentsResponse
            {
                PersonAttachments = query.AsEnumerable().Where(n => CanReadAttachment(n, out var _)).Select(GetPersonAttachment).ToArray(), 
                Success = true
            };            
        }

        /// <summary>
        /// Same as GetPersonAttachments but for a set of person ids; Contains over the id list is
        /// translated by Entity Framework into a set-membership filter.
        /// </summary>
        [HttpPost("GetPersonsAttachments")]
        public GetPersonsAttachmentsResponse GetPersonsAttachments(GetPersonsAttachmentsRequest request)
        {
            var query = aat.PersonAttachments.Include(n => n.Attachment)
                .Where(n => request.PersonIds.Contains(n.PersonId));

            if (request.SpecialPictureUsage.HasValue)
            {
                query = query.Where(n => n.Category == (SpecialUsages)request.SpecialPictureUsage.Value);
            }

            return new GetPersonsAttachmentsResponse
            {
                PersonAttachments = query.AsEnumerable().Where(n => CanReadAttachment(n, out var _)).Select(GetPersonAttachment).ToArray(),
                Success = true
            };
        }

        /// <summary>
        /// Called with default arguments, so only read rights are checked before the file is
        /// fetched.
        /// </summary>
        [HttpPost("GetPersonAttachmentData")]
        public GetPersonAttachmentDataResponse GetPersonAttachmentData(GetPersonAttachmentDataRequest request)
        {
            var getResult = GetAttachmentAndAttachmentLink(request.PersonAttachmentId);
            if (!getResult.Success)
            {
                return new GetPersonAttachmentDataResponse { Success = false, Message = getResult.Message };
            }

            var getFileResult = GetFileStream(getResult.ReturnValue.attachment.StoredFileName, getResult.ReturnValue.attachment.Category);            
            if (!getFileResult.Success)
            {
                return new GetPersonAttachmentDataResponse { Success = false, Message = getFileResult.Message };
            }
            
            // The whole file is buffered into memory and returned as a byte array, so memory use
            // grows with file size.
            MemoryStream s = new MemoryStream();
            getFileResult.ReturnValue.CopyTo(s);
            s.Position = 0;

            return new GetPersonAttachmentDataResponse
            {
                Success = true,
                Stream = s.ToArray(),
            };
        }

        /// <summary>
        /// Uses the base overload that takes the link id directly, with size and portrait from the
        /// request, and returns the thumbnail bytes in the same response type as full data.
        /// </summary>
        [HttpPost("GetPersonAttachmentThumbnailData")]
        public GetPersonAttachmentDataResponse GetPersonAttachmentThumbnailData(GetPersonAttachmentThumbnailDataRequest request)
        {            
            var getResult = GetAttachmentThumbnail(request.PersonAttachmentId, request.Size, request.Portrait);
            if (!getResult.Success)
            {
                return new GetPersonAttachmentDataResponse { Success = false, Message = getResult.Message };
            }

            MemoryStream s = new MemoryStream();
            getResult.ReturnValue.CopyTo(s);
            s.Position = 0;

            return new GetPersonAttachmentDataResponse
            {
                Success = true,
                Stream = s.ToArray(),
            };
        }

        /// <summary>
        /// Wraps an incoming byte array in a stream so it can be passed to the stream-based base
        /// update helper.
        /// </summary>
        private Stream ToStream(byte[] array)
        {
            var stream = new MemoryStream(array);
            stream.Position = 0;

            return stream;
        }

        [HttpPost("AddPersonAttachment")]
        public AddPersonAttachmentResponse AddPersonAttachment(AddPersonAttachmentRequest request)
        {
            // Person id, file name and owner id are forwarded to the base helper;
            // CreateNewAttachmentLink later throws if the owner id is null.
            OperationResult<(PersonAttachment attachmentLink, Attachment attachment)> result = AddAttachmentAndAttachmentLink(request.PersonId, request.FileName, null, (int?)request.OwnerId);
            if (!result.Success)
            {
                // On failure, the error and the message are both logged, and the same message is
                // appended to the response text.
                m_log.LogError(result.Error, "AddAttachmentAndAttachmentLink Failed.".AddWithSpace(result.Message));
                return new AddPersonAttachmentResponse { Success = false, Message = "AddAttachment Failed.".AddWithSpace(result.Message) };
            }

            return new AddPersonAttachmentResponse
            {
                Success = true,
                PersonAttachment = GetPersonAttachment(result.ReturnValue.attachmentLink)
            };
        }

        /// <summary>
        /// Single throws for an unknown link id. The Attachment is handed to the base
        /// DeleteAttachment before the link row is removed, and a single SaveChanges persists the
        /// removal.
        /// </summary>
        [HttpPost("DeletePersonAttachment")]
        public DeletePersonAttachmentResponse DeletePersonAttachment(DeletePersonAttachmentRequest request)
        {
            PersonAttachment personAttachment = aat.PersonAttachments.Include(personAttachment => personAttachment.Attachment).Single(n => n.PersonAttachmentsId == request.PersonAttachmentId);

            DeleteAttachment(personAttachment.Attachment);
            aat.PersonAttachments.Remove(personAttachment);
            aat.SaveChanges();

            return new DeletePersonAttachmentResponse
            {
                Success = true
            };
        }


        [HttpPost("UpdatePersonAttachment")]
        public UpdatePersonAttachmentResponse UpdatePersonAttachment(UpdatePersonAttachmentRequest request)
        {
            PersonAttachment personAttachment = aat.PersonAttachments.Include(personAttachment => personAttachment.Attachment).Single(n => n.PersonAttachmentsId == request.PersonAttachment.PersonAttachmentId);

            // Overwrites every editable link field from the request, including casts of the
            // contract's numeric values to the entity enums; any field the caller omits is
            // replaced by its default rather than kept.
            Action<PersonAttachment> updater = attachmentLink =>
            {
                attachmentLink.OwnerGroupId = request.PersonAttachment.OwnerId;
                attachmentLink.PersonAttachmentCategoryId = request.PersonAttachment.CategoryId;
                attachmentLink.Category = (SpecialUsages)request.PersonAttachment.PictureUsage;
                attachmentLink.Note = request.PersonAttachment.Note;
                attachmentLink.PublicPermission = (PublicPermission)request.PersonAttachment.PublicPermission;
                attachmentLink.Sort = request.PersonAttachment.Sort;
            };

            updater(personAttachment);
            // The display name lives on the Attachment, not on the link, so it is set separately;
            // one SaveChanges persists both entities.
            personAttachment.Attachment.AttachmentName = request.PersonAttachment.Name;

            aat.SaveChanges();

            return new UpdatePersonAttachmentResponse { Success = true, PersonAttachment = GetPersonAttachment(personAttachment) };
        }


        [HttpPost("UpdatePersonAttachmentData")]
        public UpdatePersonAttachmentDataResponse UpdatePersonAttachmentData(UpdatePersonAttachmentDataRequest request)
        {
            // The base helper replaces the stored content of the given link; its result supplies
            // the updated link that is mapped into the response.
            var updateResult = UpdateAttachmentData(request.PersonAttachmentId, request.FileName, ToStream(request.Stream));
            if (!updateResult.Success)
            {
                return new UpdatePersonAttachmentDataResponse
                {
                    Success = false,
                    Message = updateResult.Message
                };
            }

            return new UpdatePersonAttachmentDataResponse
            {
                PersonAttachment = GetPersonAttachment(updateResult.ReturnValue.attachmentLink),
                Success = true
            };
        }

        [HttpPost("MergePersons")]
        public MergePersonAttachmentResponse MergePersons(MergePersonAttachmentRequest request) 
        {
            // Zero and identical ids are rejected before any data is touched.
            if (request.NotMergedPersonId == 0 || request.PersonId == 0)
            {
                return new MergePersonAttachmentResponse { Success = false, Message = "PersonId is '0'" };
            }

            if (request.NotMergedPersonId == request.PersonId)
            {
                return new MergePersonAttachmentResponse { Success = false, Message = $"PersonIds is identical '{request.PersonId}'" };
            }

            // Moves every link of the merged-away person to the kept person; for example,
            // NotMergedPersonId 7 and PersonId 3 turn all links with PersonId 7 into PersonId 3 in
            // one SaveChanges. The Attachment rows themselves are not modified.
            var attachmentsToChange = aat.PersonAttachments.Where(n => n.PersonId == request.NotMergedPersonId).ToList();
            foreach (var attachment in attachmentsToChange)
            {
                attachment.PersonId = request.PersonId;
            }

            aat.SaveChanges();

            return new MergePersonAttachmentResponse
            {
                Success = true
            };
        }


        /// <summary>
        /// Storage category name the base class uses for files created through this controller.
        /// </summary>
        protected override string AttachmentStorageCategory => "PersonAttachments";

        /// <summary>
        /// An owner group is mandatory; without it an ArgumentNullException is thrown. New links
        /// start as PublicPermission.None, so only users with permission on the owner group can
        /// read them until they are made public. Saving immediately lets the generated link id be
        /// read by callers.
        /// </summary>
        protected override PersonAttachment CreateNewAttachmentLink(Person attachmentParent, int attachmentId, int? attachmentOwnerId)
        {
            if (!attachmentOwnerId.HasValue)
            {
                throw new ArgumentNullException(nameof(attachmentOwnerId));
            }

            var attachmentLink = new PersonAttachment
            {
                AttachmentId = attachmentId,
                PersonId = attachmentParent.PersonId,
                PublicPermission = PublicPermission.None,
                OwnerGroupId = attachmentOwnerId.Value
            };

            aat.PersonAttachments.Add(attachmentLink);
            aat.SaveChanges();

            return attachmentLink;
        }


        /// <summary>
        /// Reading a parent's links is always allowed here; per-link filtering is done by
        /// CanReadAttachment.
        /// </summary>
        protected override OperationResult CanReadAttachmentLinks(Person attachmentParent)
        {
            return OperationResult.Succeeded();
        }

        /// <summary>
        /// The explicit new owner id takes precedence over the parent's owner group; for example,
        /// null with a parent owner group of 5 checks the Persons permission for group 5. Anything
        /// other than Write is refused and logged.
        /// </summary>
        protected override OperationResult CanWriteAttachmentLinks(Person attachmentParent, int? newAttachmentLinkOwnerId)
        {
            var ownerId = newAttachmentLinkOwnerId ?? attachmentParent.OwnerGroupId;
            var perm = aau.GetPermissionType(ts_DataPermission.ts_PermissionArea.Persons, ownerId);
            if (perm != UserPermissions.PermissionType.Write)
            {
                var msg = $"Permission denied to create attachment links for owner (ID {ownerId}).";
                m_log.LogError(msg);
                return OperationResult.Failed(msg);
            }

            return OperationResult.Succeeded();
        }


        /// <summary>
        /// Single throws if the person id does not exist.
        /// </summary>
        protected override Person GetAttachmentParent(int attachmentParentId)
        {
            return aat.Persons.Single(n => n.PersonId == attachmentParentId);
        }

        /// <summary>
        /// Maps a link and its loaded Attachment to the contract: CreatedOn is the earlier of the
        /// two Lc values and LastModifiedOn the later of the two Lm values, so an edit to either
        /// row counts as a modification. An unset category maps to the enum's default value. The
        /// Attachment must be loaded, or the mapping fails.
        /// </summary>
        private static PersonAttachmentContract GetPersonAttachment(PersonAttachment personAttachment) => new PersonAttachmentContract 
        {
            PersonId = personAttachment.PersonId, Name = personAttachment.Attachment.AttachmentName, PersonAttachmentId = personAttachment.PersonAttachmentsId, OwnerId = personAttachment.OwnerGroupId, CategoryId = personAttachment.PersonAttachmentCategoryId,
            CreatedOn = ts_DateTime.Min(personAttachment.Lc, personAttachment.Attachment.Lc), LastModifiedOn = ts_DateTime.Max(personAttachment.Lm, personAttachment.Attachment.Lm),
            FileLength = personAttachment.Attachment.FileLength, Note = personAttachment.Note,
            OriginalFileName = personAttachment.Attachment.OriginalFileName, PictureUsage = (SpecialPictureUsage)personAttachment.Category.GetValueOrDefault(), Sort = personAttachment.Sort, PublicPermission = (Shared.Contracts.AttachmentService.ServiceContracts.PublicPermission)personAttachment.PublicPermission                
        };

        /// <summary>
        /// Denies only when both hold: the link is PublicPermission.None and the user has no
        /// Persons permission for the owner group. For example, a Read link is readable by anyone,
        /// and a None link is readable by a user holding Read on its group.
        /// </summary>
        private bool CanReadAttachment(PersonAttachment attachment, out string msg)
        {
            if (attachment.PublicPermission == PublicPermission.None && aau.GetPermissionType(ts_DataPermission.ts_PermissionArea.Persons, attachment.OwnerGroupId) == UserPermissions.PermissionType.None)
            {
                msg = $"No read permissions for personAttachmentId: {attachment.PersonAttachmentsId}. OwnerGroupId: {attachment.OwnerGroupId}";
                return false;
            }

            msg = null;
            return true;
        }
    }
}
