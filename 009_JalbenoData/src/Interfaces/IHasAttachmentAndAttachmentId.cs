/*
 * Adds a non-nullable integer attachment id beside the nullable attachment.
 */
namespace Jalbeno.Data.Interfaces
{
    public interface IHasAttachmentAndAttachmentId : IHasAttachment
    {
        public int AttachmentId { get; set; }
    }
}
