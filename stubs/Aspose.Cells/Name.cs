// Stand-in for Aspose.Cells.Name (paid library, not served): a named range.
namespace Aspose.Cells
{
    public class Name
    {
        internal Name(string text, Range range) { Text = text; Range = range; }
        public string Text { get; }
        private Range Range { get; }
        public Range[] GetRanges() => Range == null ? null : new[] { Range };
    }
}
