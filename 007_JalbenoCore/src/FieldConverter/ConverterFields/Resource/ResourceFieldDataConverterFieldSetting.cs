namespace Jalbeno.Core.FieldConverter.ConverterFields.Resource
{
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
    using Jalbeno.Core.FieldConverter.Converter;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Framework.Converter;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Framework.Extensions;

    /// <summary>
    ///  Includes the settings for a resource field data converter field.
    /// </summary>
    public class ResourceFieldDataConverterFieldSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        /// <summary>
        /// Gets the converter.
        /// </summary>
        private static readonly ResourceFieldDataConverter m_converter;

        /// <summary>
        /// One data-less converter is shared by all instances and is positioned on its first
        /// element, because it only serves to resolve formats.
        /// </summary>
        static ResourceFieldDataConverterFieldSetting()
        {
            m_converter = new ResourceFieldDataConverter((Jalbeno.DataClasses.IResourceFieldData)null);
            m_converter.MoveNext();
        }

        protected override IConverter GetConverter() => m_converter;

        /// <summary>
        /// Gets the Setting
        /// </summary>
        public ResourceFieldDataConverterFieldInnerSetting XmlSetting
        {
            get => this.Settings as ResourceFieldDataConverterFieldInnerSetting;
            set => this.Settings = value;
        }

        /// <summary>
        /// Configures the fields default values.
        /// </summary>
        public override void Configure()
        {
            if (ListSettings == null)
            {
                ListSettings = new();
            }

            // An empty list falls back to one entry that prints the field value.
            if (ListSettings.Count == 0)
            {
                // Default initialization
                ListSettings.Add(new ConverterFieldContentSetting
                {
                    Order = 5,
                    OutputFormat = "[Value]",
                    OutputPath = "Value"
                });
            }
        }

        /// <summary>
        /// Converts the settings to Aspose field format string.
        /// </summary>
        /// <returns>The field format string.</returns>
        public string ToFieldFormatString()
        {
            // Rewinding before and after building the format leaves the shared converter on its
            // first element for the next caller.
            m_converter.Reset();
            m_converter.MoveNext();

            var format = ConverterTools.GetFormatValueForWord(this, m_converter);


            m_converter.Reset();
            m_converter.MoveNext();

            // The parts are added in this order: item, format, separator, group, types.
            var parameters = string.Empty;

            var inner = XmlSetting;

            if (inner != null && !string.IsNullOrEmpty(inner.ItemFilter))
            {
                parameters = $"§item_{inner.ItemFilter}";
            }

            if (!string.IsNullOrEmpty(format))
            {
                parameters += $"§format_{format}";
            }

            if (!string.IsNullOrEmpty(Seperator))
            {
                parameters += $"§separator_{Seperator}";
            }

            if (inner != null && !string.IsNullOrEmpty(inner.GroupFilter))
            {
                parameters += $"§Group_{inner.GroupFilter}";
            }

            // Type ids are joined with '|', for example ids 4 and 7 give "§types_4|7".
            if (inner != null && inner.ResourceFieldTypeIds.Count > 0)
            {
                parameters += $"§types_{inner.ResourceFieldTypeIds.JoinToString("|")}";
            }

            return parameters;
        }
    }
}
