/*
 * Settings that filter images by attachment category, given as an optional id and as an object.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public interface IImageConverterCategoryFilterSettings
    {
        int? AttachmentCategoryId { get; }

        IAttachmentCategory AttachmentCategory { get; }
    }
}
