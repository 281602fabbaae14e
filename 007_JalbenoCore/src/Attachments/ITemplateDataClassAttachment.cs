/*
 * Attachment linked to a single template, given as id and object.
 */
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Attachments
{
    public interface ITemplateDataClassAttachment : IDataClassAttachment
    {
        int TemplateId { get; }

        ts_DataTemplate Template { get; }
    }
}
