// Stand-in for Aspose.Words.MailMerging.IFieldMergingCallback (paid library, not served): called before a merge
// field is filled.
namespace Aspose.Words.MailMerging
{
    public interface IFieldMergingCallback
    {
        void FieldMerging(FieldMergingArgs args);
        void ImageFieldMerging(ImageFieldMergingArgs args);
    }
}
