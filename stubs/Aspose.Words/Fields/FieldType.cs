// Stand-in for Aspose.Words.Fields.FieldType (paid library, not served).
namespace Aspose.Words.Fields
{
    /// <summary>
    /// Members number from 0 in the order listed, unlike Aspose.Words, where each member holds the
    /// fixed number of its Word field type.
    /// </summary>
    public enum FieldType
    {
        FieldNone, FieldCannotParse, FieldMergeField, FieldIf, FieldDocProperty, FieldIncludeText, FieldTime, FieldDate, FieldFormula,
        FieldNumPages, FieldPage, FieldPageRef, FieldStyleRef, FieldTOC, FieldQuote, FieldSequence, FieldNextIf, FieldNext, FieldRef
    }
}
