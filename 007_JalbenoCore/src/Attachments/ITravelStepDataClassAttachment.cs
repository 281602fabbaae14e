/*
 * Attachment linked to one travel step; it has no sort property.
 */
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Attachments;

public interface ITravelStepDataClassAttachment : IDataClassAttachment
{
   int TravelStepId { get; }
   ts_DataTravelStep TravelStep { get; }
}
