// Stand-in for Aspose.Words.HeightRule (paid library, not served).
namespace Aspose.Words
{
    public enum HeightRule { AtLeast, Exactly, Auto }
}
