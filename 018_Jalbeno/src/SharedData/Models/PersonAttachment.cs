/*
 * Links an attachment to a person. Besides the note, sort order and the Lc, Uc, Lm and Um fields,
 * it holds an optional special-usage category, a public permission value, an owner group and an
 * optional category id.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class PersonAttachment : IAttachmentMetadata, IHasAttachment
    {
        public int PersonAttachmentsId { get; set; }
        public int PersonId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }
        public Nullable<Jalbeno.DataClasses.Personal.SpecialUsages> Category { get; set; }
        public int Sort { get; set; }
        public Jalbeno.DataClasses.Personal.PublicPermission PublicPermission { get; set; }
        public int OwnerGroupId { get; set; }
        public Nullable<int> PersonAttachmentCategoryId { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns PersonId, not PersonAttachmentsId, as the container key, so generic attachment
        /// code groups these rows by person.
        /// </summary>
        public int GetContainerId()
        {
            return PersonId;
        }
    }
}
