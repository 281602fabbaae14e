/*
 * Ties a partial attachment to a travel step by id, with sort position and optional note.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.ApiServer.TravelSteps;

public class PartialTravelStepAttachment : IHasPartialAttachment
{
    public int TravelStepId { get; set; }
    public PartialAttachment Attachment { get; set; }
    public short Sort { get; set; }
    public string? Note { get; set; }
}
