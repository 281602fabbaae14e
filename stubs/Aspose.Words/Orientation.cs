// Stand-in for Aspose.Words.Orientation (paid library, not served).
namespace Aspose.Words
{
    public enum Orientation { Portrait = 1, Landscape = 2 }
}
