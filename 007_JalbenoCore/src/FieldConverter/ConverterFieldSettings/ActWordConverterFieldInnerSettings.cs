/*
 * Item and filter texts for an act field in a Word template.
 */
using System.Xml.Serialization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ActWordConverterFieldInnerSettings
    {
        public string Item { get; set; }

        public string Filter { get; set; }
    }
}
