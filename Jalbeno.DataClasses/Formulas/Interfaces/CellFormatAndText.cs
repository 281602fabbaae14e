namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>A roster cell's text with its look.</summary>
    public class CellFormatAndText : CellFormat
    {
        public string Text { get; set; }

        public override string ToString() => Text;
    }
}
