namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System.ComponentModel;
    using Jalbeno.Framework.Converter;

    /// <summary>
    /// Holds the Word field options that are written into the field code by
    /// ActivityTimeFlowConverterFieldWordSettings.ToFieldFormatString.
    /// </summary>
    public class ActivityContentConverterFieldWordInnerSettings
    {
        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>
        /// The item.
        /// </value>
        public string Item { get; set; }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [only breaks].
        /// </summary>
        /// <value>
        /// <c>true</c> if [only breaks]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool? BreaksOnly { get; set; }
    }
}
