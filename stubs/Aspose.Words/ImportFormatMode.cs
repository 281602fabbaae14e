// Stand-in for Aspose.Words.ImportFormatMode (paid library, not served).
namespace Aspose.Words
{
    public enum ImportFormatMode { UseDestinationStyles, KeepSourceFormatting, KeepDifferentStyles }
}
