/*
 * Adds a nullable attachment id for entities that may have no attachment.
 */
namespace Jalbeno.SharedData.Models;

public interface IHasOptionalAttachment : IHasAttachment
{
    int? AttachmentId { get; set; }
}
