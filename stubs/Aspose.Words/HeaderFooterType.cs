// Stand-in for Aspose.Words.HeaderFooterType (paid library, not served).
namespace Aspose.Words
{
    public enum HeaderFooterType { HeaderEven, HeaderPrimary, FooterEven, FooterPrimary, HeaderFirst, FooterFirst }
}
