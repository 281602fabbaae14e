/*
 * Plain holder of metadata for an attachment to a person: note, sort order, visibility, owner
 * group and optional category.
 */
using System.ComponentModel.DataAnnotations;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Data.Models;

public class PartialAttachmentPersonMetadata
{
    public int PersonId { get; set; }
    public string? Note { get; set; }
    public SpecialUsages? Category { get; set; }
    public int Sort { get; set; }
    public PublicPermission PublicPermission { get; set; }
    public int OwnerGroupId { get; set; }
    public int? PersonAttachmentCategoryId { get; set; }
}
