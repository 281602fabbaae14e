// Stand-in for Aspose.Words.Saving.ImageSaveOptions (paid library, not served). The stand-in renders no images: a
// document saved with it is written as its text like any other.
namespace Aspose.Words.Saving
{
    public class ImageSaveOptions : SaveOptions
    {
        public ImageSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
        public override SaveFormat SaveFormat { get; set; }
        public PageSet PageSet { get; set; }
        public float Resolution { get; set; } = 96;
    }
}
