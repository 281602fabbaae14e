// Stand-in for Aspose.Words.TextureIndex (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum TextureIndex { TextureNone = 0, TextureSolid = 1, TextureDiagonalDown = 15, TextureDiagonalUp = 16 }
}
