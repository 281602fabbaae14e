// Stand-in for the namespace DevExpress.Utils.Serializing (DevExpress, not served), which 011 imports without using a
// type of it.
namespace DevExpress.Utils.Serializing
{
    internal static class SerializingNamespace
    {
    }
}
