// Stand-in for Aspose.Words.ParagraphAlignment (paid library, not served).
namespace Aspose.Words
{
    public enum ParagraphAlignment { Left, Center, Right, Justify, Distributed }
}
