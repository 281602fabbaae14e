/*
 * Attachment linked to one resource by id, with a settable sort position.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Attachments;

public interface IResourceDataClassAttachment : IDataClassAttachment
{
    int ResourceId { get; }
    int Sort { get; set; }

    ts_DataResource Resource { get; }
}
