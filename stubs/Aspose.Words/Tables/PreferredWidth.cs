// Stand-in for Aspose.Words.Tables.PreferredWidth (paid library, not served).
namespace Aspose.Words.Tables
{
    public sealed class PreferredWidth
    {
        private PreferredWidth(PreferredWidthType type, double value) { Type = type; Value = value; }
        public static readonly PreferredWidth Auto = new PreferredWidth(PreferredWidthType.Auto, 0);
        public static PreferredWidth FromPoints(double points) => new PreferredWidth(PreferredWidthType.Points, points);
        public PreferredWidthType Type { get; }
        public double Value { get; }
    }
}
