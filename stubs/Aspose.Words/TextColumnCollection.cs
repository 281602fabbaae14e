// Stand-in for Aspose.Words.TextColumnCollection (paid library, not served).
namespace Aspose.Words
{
    public class TextColumnCollection
    {
        public int Count { get; private set; } = 1;
        public double Spacing { get; set; } = 36;
        public void SetCount(int newCount) => Count = newCount;
    }
}
