/*
 * Pairs a string key with an integer value, and can be built without arguments for XML
 * serialization.
 */
namespace Jalbeno.Dispo.Plan
{
    [System.Xml.Serialization.XmlInclude(typeof(ColumGroupIndex))]
    public class ColumGroupIndex
    {
        public ColumGroupIndex(string key, int value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor, and this one leaves Key empty and Value
        /// at -1.
        /// </summary>
        public ColumGroupIndex()
        {
            Key = "";
            Value = -1;
        }

        public string Key { get; set; }

        public int Value { get; set; }
    }
}
