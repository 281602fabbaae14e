// Stand-in for Aspose.Words.TabLeader (paid library, not served).
namespace Aspose.Words
{
    public enum TabLeader { None, Dots, Dashes, Line, Heavy, MiddleDot }
}
