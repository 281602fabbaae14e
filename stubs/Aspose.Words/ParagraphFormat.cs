// Stand-in for Aspose.Words.ParagraphFormat (paid library, not served).
namespace Aspose.Words
{
    public class ParagraphFormat
    {
        public ParagraphAlignment Alignment { get; set; }
        public double FirstLineIndent { get; set; }
        public double LeftIndent { get; set; }
        public bool KeepTogether { get; set; }
        public bool KeepWithNext { get; set; }
        public bool PageBreakBefore { get; set; }
        /// <summary>
        /// Style, StyleName and StyleIdentifier don't track each other here; in Aspose.Words,
        /// setting one changes the others.
        /// </summary>
        public Style Style { get; set; } = new Style { Name = "Normal" };
        public string StyleName { get; set; } = "Normal";
        public StyleIdentifier StyleIdentifier { get; set; }
        public BorderCollection Borders { get; private set; } = new BorderCollection();
        public Shading Shading { get; private set; } = new Shading();
        public TabStopCollection TabStops { get; private set; } = new TabStopCollection();

        internal ParagraphFormat Copy()
        {
            var copy = (ParagraphFormat)MemberwiseClone();
            copy.Borders = Borders.Copy();
            copy.Shading = Shading.Copy();
            copy.TabStops = TabStops.Copy();
            return copy;
        }
    }
}
