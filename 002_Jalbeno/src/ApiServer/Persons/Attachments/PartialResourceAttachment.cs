/*
 * Carries a resource's link to an attachment, with its sort position and note, through
 * IHasPartialAttachment.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.ApiServer.Persons.Attachments;

public class PartialResourceAttachment : IHasPartialAttachment
{
    public int ResourceId { get; set; }
    public PartialAttachment Attachment { get; set; }
    public short Sort { get; set; }
    public string Note { get; set; }
}
