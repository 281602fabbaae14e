// Stand-in for Aspose.Cells.StyleFlag (paid library, not served).
namespace Aspose.Cells
{
    public class StyleFlag
    {
        public bool All { get; set; }
    }
}
