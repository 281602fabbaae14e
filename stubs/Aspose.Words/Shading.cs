// Stand-in for Aspose.Words.Shading (paid library, not served).
using System.Drawing;

namespace Aspose.Words
{
    public class Shading
    {
        public Color BackgroundPatternColor { get; set; } = Color.Empty;
        public Color ForegroundPatternColor { get; set; } = Color.Empty;
        public Drawing.TextureIndex Texture { get; set; }
        internal Shading Copy() => (Shading)MemberwiseClone();
    }
}
