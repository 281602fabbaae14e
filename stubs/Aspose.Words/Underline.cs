// Stand-in for Aspose.Words.Underline (paid library, not served).
namespace Aspose.Words
{
    public enum Underline { None, Single, Words, Double, Dotted, Thick, Dash }
}
