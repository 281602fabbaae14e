/*
 * Ties a partial attachment to a tour by id, with sort position and optional note.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.ApiServer.Tours.Attachments;

public class PartialTourAttachment : IHasPartialAttachment
{
    public int TourId { get; set; }
    public PartialAttachment Attachment { get; set; }
    public short Sort { get; set; }
    public string? Note { get; set; }
}
