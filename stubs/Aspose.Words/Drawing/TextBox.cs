// Stand-in for Aspose.Words.Drawing.TextBox (paid library, not served).
namespace Aspose.Words.Drawing
{
    public class TextBox
    {
        public double InternalMarginTop { get; set; } = 3.6;
        public double InternalMarginBottom { get; set; } = 3.6;
        public double InternalMarginLeft { get; set; } = 7.2;
        public double InternalMarginRight { get; set; } = 7.2;
        internal TextBox Copy() => (TextBox)MemberwiseClone();
    }
}
