// Stand-in for Aspose.Words.StyleCollection (paid library, not served): a document's styles and defaults.
namespace Aspose.Words
{
    public class StyleCollection
    {
        public Font DefaultFont { get; private set; } = new Font();

        internal StyleCollection Copy() => new StyleCollection { DefaultFont = DefaultFont.Copy() };
    }
}
