// Stand-in for Aspose.Words.MailMerging.ImageFieldMergingArgs (paid library, not served).
using System.IO;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;

namespace Aspose.Words.MailMerging
{
    public class ImageFieldMergingArgs : FieldMergingArgsBase
    {
        public Stream ImageStream { get; set; }
        public System.Drawing.Image Image { get; set; }
        public Shape Shape { get; set; }
        public MergeFieldImageDimension ImageWidth { get; set; }
        public MergeFieldImageDimension ImageHeight { get; set; }
    }
}
