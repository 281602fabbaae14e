// Stand-in for Aspose.Words.Drawing.ImageData (paid library, not served): the bytes of a shape's image.
using System.IO;

namespace Aspose.Words.Drawing
{
    public class ImageData
    {
        public byte[] ImageBytes { get; set; }

        public void SetImage(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                ImageBytes = copy.ToArray();
            }
        }

        public void SetImage(System.Drawing.Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, image.RawFormat);
                ImageBytes = stream.ToArray();
            }
        }

        public void Save(Stream stream) => stream.Write(ImageBytes ?? new byte[0], 0, ImageBytes?.Length ?? 0);

        internal ImageData Copy() => (ImageData)MemberwiseClone();
    }
}
