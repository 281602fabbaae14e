/*
 * Carries a single entity id for deleting an optional attachment.
 */
namespace Jalbeno.SharedData.Models
{
    public class DeleteEntityOptionalAttachmentRequest
    {
        public int EntityId { get; set; }
    }
}
