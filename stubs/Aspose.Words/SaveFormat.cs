// Stand-in for Aspose.Words.SaveFormat (paid library, not served). A saved document is its text whatever the format.
namespace Aspose.Words
{
    public enum SaveFormat
    {
        Unknown = 0, Doc = 10, Dot = 11, Docx = 20, Docm = 21, Dotx = 22, Dotm = 23, FlatOpc = 24, Rtf = 30, WordML = 31,
        Pdf = 40, Xps = 41, XamlFixed = 42, Svg = 44, HtmlFixed = 45, OpenXps = 46, Ps = 47, Pcl = 48,
        Html = 50, Mhtml = 51, Epub = 52, Odt = 60, Ott = 61, Text = 70, Tiff = 100, Png = 101, Bmp = 102, Emf = 103, Jpeg = 104
    }
}
