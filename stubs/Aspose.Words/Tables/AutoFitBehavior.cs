// Stand-in for Aspose.Words.Tables.AutoFitBehavior (paid library, not served).
namespace Aspose.Words.Tables
{
    public enum AutoFitBehavior { AutoFitToContents, AutoFitToWindow, FixedColumnWidths }
}
