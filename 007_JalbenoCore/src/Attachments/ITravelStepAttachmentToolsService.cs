/*
 * Travel step attachment service on the non-generic base; it lists the attachments of one travel
 * step.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments;

public interface ITravelStepAttachmentToolsService : IAttachmentToolsService
{
    OperationResult<IList<ITravelStepDataClassAttachment>> GetAttachments(ts_DataTravelStep travelStep);
}
