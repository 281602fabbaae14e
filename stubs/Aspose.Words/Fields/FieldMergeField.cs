// Stand-in for Aspose.Words.Fields.FieldMergeField (paid library, not served): a MERGEFIELD.
namespace Aspose.Words.Fields
{
    public class FieldMergeField : Field
    {
        internal FieldMergeField(FieldStart start) : base(start) { }

        public string FieldName => MailMerging.MailMerge.FieldNameOf(GetFieldCode());
    }
}
