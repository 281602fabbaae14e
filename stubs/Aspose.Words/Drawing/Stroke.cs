// Stand-in for Aspose.Words.Drawing.Stroke (paid library, not served): a shape's outline.
namespace Aspose.Words.Drawing
{
    public class Stroke
    {
        public bool On { get; set; } = true;
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Black;
        internal Stroke Copy() => (Stroke)MemberwiseClone();
    }
}
