// Stand-in for Aspose.Words.MailMerging.FieldMergingArgs (paid library, not served): Text, when set, is what the
// field is replaced with.
namespace Aspose.Words.MailMerging
{
    public class FieldMergingArgs : FieldMergingArgsBase
    {
        public string Text { get; set; }
    }
}
