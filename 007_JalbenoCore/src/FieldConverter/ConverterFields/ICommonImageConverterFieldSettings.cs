/*
 * Image output settings shared by converter fields: optional size, zoom and resize switches, ratio
 * handling, invalid-image suppression and an optional image number.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public interface ICommonImageConverterFieldSettings
    {
        int? Height { get; }

        int? Width { get; }

        bool DisableZooming { get; }

        bool DisableResizing { get; }

        bool ChangeRatio { get; }

        bool SuppressInvalidDataImage { get; }

        int? ImageNumber { get; }
    }
}
