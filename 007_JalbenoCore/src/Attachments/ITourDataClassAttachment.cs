/*
 * Attachment tied to one tour by id, with a settable sort.
 */
using Jalbeno.DataClasses.Tours;

namespace Jalbeno.Core.Attachments;

public interface ITourDataClassAttachment : IDataClassAttachment
{
   int TourId { get; }
   int Sort { get; set; }
   ts_DataTour Tour { get; }
}
