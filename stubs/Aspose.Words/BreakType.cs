// Stand-in for Aspose.Words.BreakType (paid library, not served).
namespace Aspose.Words
{
    public enum BreakType { ParagraphBreak, PageBreak, ColumnBreak, SectionBreakContinuous, SectionBreakNewColumn, SectionBreakNewPage, SectionBreakEvenPage, SectionBreakOddPage, LineBreak }
}
