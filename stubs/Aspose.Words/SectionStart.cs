// Stand-in for Aspose.Words.SectionStart (paid library, not served).
namespace Aspose.Words
{
    public enum SectionStart { Continuous, NewColumn, NewPage, EvenPage, OddPage }
}
