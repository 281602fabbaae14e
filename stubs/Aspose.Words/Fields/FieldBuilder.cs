// Part of the Aspose.Words stand-in: puts a field's marks, code and result into a paragraph.
namespace Aspose.Words.Fields
{
    internal static class FieldBuilder
    {
        public static Field Insert(Paragraph paragraph, Node before, string fieldCode, string result, Font font = null)
        {
            var doc = paragraph.Document;
            var start = new FieldStart(doc, FieldType.FieldNone);
            Node[] nodes = { start, new Run(doc, fieldCode), new FieldSeparator(doc, FieldType.FieldNone), new Run(doc, result ?? string.Empty), new FieldEnd(doc, FieldType.FieldNone) };
            foreach (var node in nodes)
            {
                if (font != null && node is Inline inline) font.CopyTo(inline.Font);
                paragraph.InsertBefore(node, before);
            }
            FieldChar.SetTypes(start);
            var field = start.GetField();
            if (result == null)
            {
                if (field.Type == FieldType.FieldMergeField) field.Result = "«" + MailMerging.MailMerge.FieldNameOf(fieldCode) + "»";
                else field.Update();
            }
            return field;
        }
    }
}
