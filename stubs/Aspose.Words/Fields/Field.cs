// Stand-in for Aspose.Words.Fields.Field (paid library, not served): a view over the nodes from a field's start to
// its end; the code is the text before the separator, the result the text after it.
using System.Collections.Generic;
using System.Text;

namespace Aspose.Words.Fields
{
    public class Field
    {
        internal Field(FieldStart start) { Start = start; FindMarks(); }

        internal Field(FieldEnd end)
        {
            int depth = 0;
            for (Node n = end.PreviousPreOrder(end.Document); n != null; n = n.PreviousPreOrder(end.Document))
            {
                if (n is FieldEnd) depth++;
                else if (n is FieldStart s) { if (depth == 0) { Start = s; break; } depth--; }
            }
            if (Start != null) FindMarks();
        }

        public FieldStart Start { get; }
        public FieldSeparator Separator { get; private set; }
        public FieldEnd End { get; private set; }
        public FieldType Type => Start.FieldType;
        public bool IsLocked { get; set; }
        public bool IsDirty { get; set; }

        private void FindMarks()
        {
            int depth = 0;
            for (Node n = Start.NextPreOrder(Start.Document); n != null; n = n.NextPreOrder(Start.Document))
            {
                if (n is FieldStart) depth++;
                else if (n is FieldSeparator sep && depth == 0) Separator = sep;
                else if (n is FieldEnd end) { if (depth == 0) { End = end; return; } depth--; }
            }
        }

        // The nodes between two marks of this field, at any depth.
        internal IEnumerable<Node> Between(Node from, Node to)
        {
            for (Node n = from?.NextPreOrder(Start.Document); n != null && n != to; n = n.NextPreOrder(Start.Document)) yield return n;
        }

        private static string TextOf(IEnumerable<Node> nodes)
        {
            var sb = new StringBuilder();
            foreach (var n in nodes) if (n is Run || n is FieldChar) sb.Append(n.GetText());
            return sb.ToString();
        }

        public string GetFieldCode() => GetFieldCode(true);

        /// <summary>
        /// The includeChildFieldCodes argument is ignored, so nested field codes are always
        /// included; in Aspose.Words, false leaves them out.
        /// </summary>
        public string GetFieldCode(bool includeChildFieldCodes) => TextOf(Between(Start, (Node)Separator ?? End));

        public string Result
        {
            get => Separator == null ? string.Empty : DocumentText.ToPlain(TextOf(Between(Separator, End)));
            set
            {
                if (Separator == null)
                {
                    Separator = new FieldSeparator(Start.Document, Type);
                    End.ParentNode.InsertBefore(Separator, End);
                }
                foreach (var n in new List<Node>(Between(Separator, End))) n.Remove();
                var run = new Run(Start.Document, value ?? string.Empty);
                End.ParentNode.InsertBefore(run, End);
            }
        }


        // Removes the field's nodes; returns the node that followed the field.
        public Node Remove()
        {
            if (Start.ParentNode == null) return null;
            var after = End?.NextSibling;
            var nodes = new List<Node> { Start };
            nodes.AddRange(Between(Start, End));
            if (End != null) nodes.Add(End);
            foreach (var n in nodes) if (!(n is CompositeNode)) n.Remove();
            return after;
        }

        public bool Unlink()
        {
            if (Start.ParentNode == null) return false;
            var nodes = new List<Node> { Start };
            nodes.AddRange(Between(Start, (Node)Separator ?? End));
            if (Separator != null) nodes.Add(Separator);
            if (End != null) nodes.Add(End);
            foreach (var n in nodes) if (!(n is CompositeNode)) n.Remove();
            return true;
        }

        /// <summary>
        /// Only QUOTE fields get a new result here, and every other type keeps its current result;
        /// Aspose.Words computes results for the field types it supports.
        /// </summary>
        public void Update()
        {
            if (Type == FieldType.FieldQuote)
            {
                var arg = GetFieldCode().Trim().Substring(5).Trim().Trim('"');
                Result = int.TryParse(arg, out var code) ? ((char)code).ToString() : arg;
            }
        }
    }
}
