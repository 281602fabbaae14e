using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>An image of a document; Width and Height in points, null for the image's own size.</summary>
    public interface IImageElement : IElement
    {
        /// <summary>The image, or null when there is none or its data could not be read.</summary>
        Image Image { get; }

        int? Width { get; }

        int? Height { get; }

        /// <summary>The image may be stretched to the given size instead of keeping its ratio.</summary>
        bool ChangeRatio { get; }

        /// <summary>A smaller image is not enlarged.</summary>
        bool DisableResizing { get; }

        bool DisableZooming { get; }

        /// <summary>The image data was given but is no image.</summary>
        bool ConvertImageDataFailed { get; }

        /// <summary>No placeholder is shown for data that is no image.</summary>
        bool SuppressInvalidDataImage { get; }
    }
}
