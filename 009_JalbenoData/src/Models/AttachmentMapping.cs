/*
 * Two small shapes that pair an Attachment with the id of a measure participation or a measure
 * type, plus sort order and note, both exposed through IHasAttachment.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public class PartialMeasureParticipationAttachment : IHasAttachment
{
    public int MeasureParticipationId { get; set; }
    public Attachment Attachment { get; set; } = null!;
    public short Sort { get; set; }
    public string? Note { get; set; }
}

public class PartialMeasureTypeAttachment : IHasAttachment
{
    public int MeasureTypeId { get; set; }
    public Attachment Attachment { get; set; } = null!;
    public short Sort { get; set; }
    public string? Note { get; set; }
}
