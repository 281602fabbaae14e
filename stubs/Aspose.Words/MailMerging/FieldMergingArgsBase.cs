// Stand-in for Aspose.Words.MailMerging.FieldMergingArgsBase (paid library, not served).
using Aspose.Words.Fields;

namespace Aspose.Words.MailMerging
{
    /// <summary>
    /// This stub has no RecordIndex, unlike Aspose.Words, whose args carry the index of the record
    /// being merged.
    /// </summary>
    public abstract class FieldMergingArgsBase
    {
        public Document Document { get; internal set; }
        public string TableName { get; internal set; }
        public string FieldName { get; internal set; }
        public string DocumentFieldName { get; internal set; }
        public object FieldValue { get; set; }
        public FieldMergeField Field { get; internal set; }
    }
}
