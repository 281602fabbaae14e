// Stand-in for Aspose.Words.Fields.FieldChar (paid library, not served): the start, separator and end marks of a field.
using System;

namespace Aspose.Words.Fields
{
    public abstract class FieldChar : Inline
    {
        protected FieldChar(DocumentBase doc, FieldType fieldType) : base(doc) { FieldType = fieldType; }

        public FieldType FieldType { get; internal set; }
        public bool IsDirty { get; set; }
        public bool IsLocked { get; set; }

        public Field GetField()
        {
            var start = this as FieldStart;
            for (Node n = this; start == null && n != null; n = n.PreviousPreOrder(Document))
                if (n is FieldStart s && s.FieldType == FieldType) start = s;
            return start == null ? null : start.FieldType == FieldType.FieldMergeField ? new FieldMergeField(start) : new Field(start);
        }

        // Sets the field type of a field's marks from the first word of its code.
        internal static void SetTypes(FieldStart start)
        {
            var field = new Field(start);
            var word = field.GetFieldCode().Trim().Split(' ', '\t')[0].ToUpperInvariant();
            // Only these code words get a type here, and any other word, such as HYPERLINK, gives
            // FieldNone; Aspose.Words recognises every Word field type.
            var type = word switch
            {
                "MERGEFIELD" => FieldType.FieldMergeField, "IF" => FieldType.FieldIf, "DOCPROPERTY" => FieldType.FieldDocProperty,
                "INCLUDETEXT" => FieldType.FieldIncludeText, "TIME" => FieldType.FieldTime, "DATE" => FieldType.FieldDate,
                "PAGE" => FieldType.FieldPage, "NUMPAGES" => FieldType.FieldNumPages, "PAGEREF" => FieldType.FieldPageRef,
                "STYLEREF" => FieldType.FieldStyleRef, "TOC" => FieldType.FieldTOC, "QUOTE" => FieldType.FieldQuote,
                "SEQ" => FieldType.FieldSequence, "REF" => FieldType.FieldRef, "NEXT" => FieldType.FieldNext, "NEXTIF" => FieldType.FieldNextIf,
                _ when word.StartsWith("=") => FieldType.FieldFormula,
                _ => FieldType.FieldNone
            };
            start.FieldType = type;
            if (field.Separator != null) field.Separator.FieldType = type;
            if (field.End != null) field.End.FieldType = type;
        }
    }
}
