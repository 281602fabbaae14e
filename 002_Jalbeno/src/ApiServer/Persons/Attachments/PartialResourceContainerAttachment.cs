/*
 * Carries a resource container's link to an attachment, with sort position, note and an optional
 * attachment category id.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.ApiServer.Persons.Attachments;

public class PartialResourceContainerAttachment : IHasPartialAttachment
{
    public int ResourceContainerId { get; set; }
    public PartialAttachment Attachment { get; set; }
    public short Sort { get; set; }
    public string Note { get; set; }
    public int? ResourceContainerAttachmentsCategoryId { get; set; }
}
