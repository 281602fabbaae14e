/*
 * Attachment that belongs to one resource object, identified by id, with a settable sort order.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Attachments
{
    public interface IResourceObjectDataClassAttachment : IDataClassAttachment
    {
        int ResourceObjectId { get; }
        int Sort { get; set; }

        ts_DataResourceObject ResourceObject { get; }
    }
}
