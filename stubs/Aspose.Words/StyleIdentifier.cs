// Stand-in for Aspose.Words.StyleIdentifier (paid library, not served).
namespace Aspose.Words
{
    public enum StyleIdentifier { Normal = 0, Heading1 = 1, Heading2 = 2, Heading3 = 3, Title = 62, User = 4094, Nil = 4095 }
}
