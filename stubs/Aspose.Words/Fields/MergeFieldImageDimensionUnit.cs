// Stand-in for Aspose.Words.Fields.MergeFieldImageDimensionUnit (paid library, not served).
namespace Aspose.Words.Fields
{
    public enum MergeFieldImageDimensionUnit { Point, Percent }
}
