// Stand-in for Aspose.Words.TabAlignment (paid library, not served).
namespace Aspose.Words
{
    public enum TabAlignment { Left, Center, Right, Decimal, Bar, List, Clear }
}
