/*
 * Links a Person to an Attachment as a stored row with a note, a sort position, an owner group and
 * an optional category and permission.
 */
using System;
using Jalbeno.Data.Interfaces;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Data.Models;

public partial class PersonAttachment : IHasAttachmentAndAttachmentId {
    public int PersonAttachmentsId { get; set; }

    public int PersonId { get; set; }

    public int AttachmentId { get; set; }

    public string? Note { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    /// <summary>
    /// Person.GetPublicProfilePicture chooses a row by Category, PublicPermission and Sort. A null
    /// Category keeps the row out of that choice.
    /// </summary>
    public SpecialUsages? Category { get; set; }

    public int Sort { get; set; }

    public PublicPermission PublicPermission { get; set; }

    public int OwnerGroupId { get; set; }

    public int? PersonAttachmentCategoryId { get; set; }

    public virtual Attachment Attachment { get; set; } = null!;

    public virtual Person Person { get; set; } = null!;

    public virtual PersonAttachmentCategory? PersonAttachmentCategory { get; set; }
}
