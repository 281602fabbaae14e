/*
 * Tour attachment service on the non-generic base; it lists the attachments of one tour.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments;

public interface ITourAttachmentToolsService : IAttachmentToolsService
{
    OperationResult<IList<ITourDataClassAttachment>> GetAttachments(ts_DataTour tour);
}
