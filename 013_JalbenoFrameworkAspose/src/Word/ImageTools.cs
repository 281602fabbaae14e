using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalbeno.Framework.Aspose.Word
{
    internal static class ImageTools
    {
        /// <summary>
        /// Draws the image into a new bitmap of the given pixel size; the resolution (DPI) stays
        /// that of the source.
        /// </summary>
        public static Image ResizeImage(Image image, Size newSize)
        {
            var result = new Bitmap(newSize.Width, newSize.Height);
            result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, newSize.Width, newSize.Height);
            }
            return result;
        }
    }
}
