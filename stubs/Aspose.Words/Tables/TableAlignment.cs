// Stand-in for Aspose.Words.Tables.TableAlignment (paid library, not served).
namespace Aspose.Words.Tables
{
    public enum TableAlignment { Left, Center, Right }
}
