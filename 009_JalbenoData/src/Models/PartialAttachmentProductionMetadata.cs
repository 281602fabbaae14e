/*
 * Holds metadata for an attachment to a production: note, sort order, owner group and optional
 * category id.
 */
namespace Jalbeno.Data.Models
{
    public class PartialAttachmentProductionMetadata
    {
        public int ProductionIdId { get; set; }
        public string? Note { get; set; }
        public int Sort { get; set; }
        public int OwnerGroupId { get; set; }
        public int? ProductionAttachmentCategoryId { get; set; }

    }
}
