// Stand-in for Aspose.Words.Fields.MergeFieldImageDimension (paid library, not served).
namespace Aspose.Words.Fields
{
    public class MergeFieldImageDimension
    {
        public MergeFieldImageDimension(double value) : this(value, MergeFieldImageDimensionUnit.Point) { }
        public MergeFieldImageDimension(double value, MergeFieldImageDimensionUnit unit) { Value = value; Unit = unit; }
        public double Value { get; set; }
        public MergeFieldImageDimensionUnit Unit { get; set; }
    }
}
