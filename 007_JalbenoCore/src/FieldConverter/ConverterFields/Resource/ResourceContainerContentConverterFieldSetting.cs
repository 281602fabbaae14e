/*
 * Holds the list settings for resource container content fields and turns them into an Aspose
 * field format string. A single static ResourceConverter, created over a null resource and
 * advanced once, serves both GetConverter and the format building. Configure supplies a default
 * content entry that outputs each resource's Name.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields.Resource
{
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
    using Jalbeno.Core.FieldConverter.Converter;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Framework.Converter;
    using Jalbeno.Framework.Converter.Interfaces;

    public class ResourceContainerContentConverterFieldSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        /// <summary>
        /// Gets the converter.
        /// </summary>
        private static readonly ResourceConverter m_converter;

        /// <summary>
        /// Runs once for the type and advances the converter once before any use.
        /// </summary>
        static ResourceContainerContentConverterFieldSetting()
        {
            m_converter = new ResourceConverter((ts_DataResource)null);
            m_converter.MoveNext();
        }

        /// <summary>
        /// Every instance shares this converter, so resetting or moving it affects all of them.
        /// </summary>
        protected override IConverter GetConverter() => m_converter;

        /// <summary>
        /// Gets the Setting
        /// </summary>
        public ResourceContainerContentConverterFieldInnerSetting XmlSetting
        {
            get => this.Settings as ResourceContainerContentConverterFieldInnerSetting;
            set => this.Settings = value;
        }

        /// <summary>
        /// Configures the fields default values.
        /// </summary>
        public override void Configure()
        {
            // A missing list is created, and an empty list gets one entry with Order 5 that
            // outputs the Name path as [Value].
            if (ListSettings == null)
            {
                ListSettings = new();
            }

            if (ListSettings.Count == 0)
            {
                // Default initialization
                ListSettings.Add(new ConverterFieldContentSetting
                {
                    Order = 5,
                    OutputFormat = "[Value]",
                    OutputPath = "Name"
                });
            }
        }

        /// <summary>
        /// Converts the settings to Aspose field format string.
        /// </summary>
        /// <returns>The field format string.</returns>
        public string ToFieldFormatString()
        {
            // The shared converter is reset and advanced before formatting and again afterwards,
            // so the next user finds it in the same starting position.
            m_converter.Reset();
            m_converter.MoveNext();

            var format = ConverterTools.GetFormatValueForWord(this, m_converter);


            m_converter.Reset();
            m_converter.MoveNext();

            var parameters = string.Empty;

            // Parts are appended in a fixed order: item filter, format, separator, each prefixed
            // with § and a key. For example, ItemFilter "2" and separator "," give
            // "§item_2§separator_,".
            if (!string.IsNullOrEmpty(XmlSetting?.ItemFilter))
            {
                parameters = $"§item_{XmlSetting.ItemFilter}";
            }

            if (!string.IsNullOrEmpty(format))
            {
                parameters += $"§format_{format}";
            }

            if (!string.IsNullOrEmpty(Seperator))
            {
                parameters += $"§separator_{Seperator}";
            }

            // Empty when no part is set.
            return parameters;
        }
    }
}
