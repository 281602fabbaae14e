/*
 * Holds an export value exactly as it is given, with no padding or truncation, so the caller must
 * supply it at the correct width.
 */
namespace Jalbeno.Perso.Export.BSO.Fields
{
    public class ConstantField : IExportField
    {
        public ConstantField(string name, string value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }
}
