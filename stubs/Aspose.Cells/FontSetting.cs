// Stand-in for Aspose.Cells.FontSetting (paid library, not served): the font of a run of characters.
namespace Aspose.Cells
{
    public class FontSetting
    {
        internal FontSetting(int startIndex, int length) { StartIndex = startIndex; Length = length; }
        public int StartIndex { get; }
        public int Length { get; }
        public Font Font { get; } = new Font();
    }
}
