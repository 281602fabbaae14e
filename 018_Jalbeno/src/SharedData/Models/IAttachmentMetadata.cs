/*
 * Link rows expose a required attachment id and the id of their container.
 */
namespace Jalbeno.SharedData.Models
{
    public interface IAttachmentMetadata : IHasAttachment
    {
        int AttachmentId { get; set; }
        int GetContainerId();
    }
}
