// Stand-in for Aspose.Words.Style (paid library, not served): a named style.
namespace Aspose.Words
{
    public class Style
    {
        public string Name { get; set; }
        public StyleIdentifier StyleIdentifier { get; set; }
        public Font Font { get; } = new Font();
        public ParagraphFormat ParagraphFormat => m_paragraphFormat ?? (m_paragraphFormat = new ParagraphFormat());
        private ParagraphFormat m_paragraphFormat;
    }
}
