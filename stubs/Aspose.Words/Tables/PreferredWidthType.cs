// Stand-in for Aspose.Words.Tables.PreferredWidthType (paid library, not served).
namespace Aspose.Words.Tables
{
    public enum PreferredWidthType { Auto, Percent, Points }
}
