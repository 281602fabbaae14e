using System;

namespace Jalbeno.Framework.Converter
{
    /// <summary>
    /// One part of a list field's output: the field path to read, the text around it ("[value]"
    /// stands for the value), its position, and the serialised settings of the field read.
    /// Parts sort by Order.
    /// </summary>
    [Serializable]
    public class ConverterFieldContentSetting : IComparable<ConverterFieldContentSetting>
    {
        public int Order { get; set; }

        public string OutputPath { get; set; }

        public string OutputFormat { get; set; }

        /// <summary>Whether the part is written when its value is empty.</summary>
        public bool OutputIfEmpty { get; set; }

        /// <summary>The XML of the settings object of the field at OutputPath.</summary>
        public string XmlSetting { get; set; }

        public int CompareTo(ConverterFieldContentSetting other)
        {
            return other == null ? 1 : Order.CompareTo(other.Order);
        }
    }
}
