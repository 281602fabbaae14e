/*
 * Attachment service for templates. It reads one attachment per template and adds one from a
 * stream together with its original file name.
 */
using System.IO;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    public interface ITemplateAttachmentToolsService : IAttachmentToolsService
    {
        OperationResult<ITemplateDataClassAttachment> GetAttachment(ts_DataTemplate template);

        OperationResult<IDataClassAttachment> AddAttachment(ts_DataTemplate template, Stream stream, string originalFileName);
    }
}
