/*
 * Describes an attachment on a person and carries more than the other partial types. Besides the
 * usual fields, it holds an optional SpecialUsages category, a public permission, an owner group
 * id and an optional category id.
 */
using Jalbeno.DataClasses.Personal;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Attachments
{
    public class PartialPersonAttachment : IHasPartialAttachment
    {
        public PartialAttachment Attachment { get; set; }
        public int PersonId { get; set; }
        public string? Note { get; set; }
        public SpecialUsages? Category { get; set; }
        /// <summary>
        /// Sort is an int here, whereas the other partial attachment types use short.
        /// </summary>
        public int Sort { get; set; }
        public PublicPermission PublicPermission { get; set; }
        public int OwnerGroupId { get; set; }
        public int? PersonAttachmentCategoryId { get; set; }
    }
}
