// Stand-in for Aspose.Words.Saving.PageSet (paid library, not served).
namespace Aspose.Words.Saving
{
    public class PageSet
    {
        public PageSet(params int[] pages) { Pages = pages; }
        internal int[] Pages { get; }
    }
}
