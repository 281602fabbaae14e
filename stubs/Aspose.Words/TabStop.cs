// Stand-in for Aspose.Words.TabStop (paid library, not served).
namespace Aspose.Words
{
    public class TabStop
    {
        public TabStop(double position) { Position = position; }
        public TabStop(double position, TabAlignment alignment, TabLeader leader) { Position = position; Alignment = alignment; Leader = leader; }
        public double Position { get; }
        public TabAlignment Alignment { get; set; }
        public TabLeader Leader { get; set; }
    }
}
