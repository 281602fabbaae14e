/*
 * Bundles an image with a width and a height given as doubles.
 */
using System.Drawing;

namespace Jalbeno.Framework.Aspose.Word
{
    public class ImageMergingData
    {
        public Image Image { get; set; }
        public double ImageWidth { get; set; }
        public double ImageHeight { get; set; }
    }
}
