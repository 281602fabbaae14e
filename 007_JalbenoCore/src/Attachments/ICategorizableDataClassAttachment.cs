/*
 * Attachment that can carry a category, and the category may be null.
 */
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Attachments;

public interface ICategorizableDataClassAttachment : IDataClassAttachment
{
    [CanBeNull]
    IAttachmentCategory AttachmentCategory { get; set; }
}
