// Stand-in for Aspose.Words.Properties.PropertyType (paid library, not served).
namespace Aspose.Words.Properties
{
    public enum PropertyType { Boolean, DateTime, Double, Number, String, StringArray, ObjectArray, ByteArray, Other }
}
