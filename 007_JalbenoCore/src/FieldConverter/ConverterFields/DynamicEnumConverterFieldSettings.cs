/*
 * Holds an EnumValueParameter as the settings object of an enum field and exposes it both as
 * XmlSetting and through Pattern, which reads and writes its Format. ToFieldFormatString writes
 * format and culture name as §-prefixed tokens. For example, Format "name" with CultureName
 * "de-DE" gives "§format_name§culture_de-DE".
 */
using System.Text;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Allgemeine Parameter speziell für die Differenzierung von Enums.
    /// </summary>
    public class DynamicEnumConverterFieldSettings : ConverterFieldSettingBase, IFieldFormatBuilder
    {
        /// <summary>
        /// Ensures XmlSetting is not null for a new instance.
        /// </summary>
        public DynamicEnumConverterFieldSettings()
        {
           Settings = new EnumValueParameter();
        }

        /// <inheritdoc />
        public override string Pattern
        {
            get => XmlSetting.Format;
            set => XmlSetting.Format = value;
        }

        /// <summary>
        /// Die Einstellungen für die Enum-Ausgabe
        /// </summary>
        public EnumValueParameter XmlSetting
        {
            // Yields null when Settings holds another type, and ToFieldFormatString then returns
            // an empty string.
            get => Settings as EnumValueParameter;
            set => Settings = value;
        }

        public string ToFieldFormatString()
        {
            var setting = XmlSetting;
            if (setting == null)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            // Formatierung anhängen
            if (!string.IsNullOrEmpty(setting.Format))
            {
                // Empty parts are skipped, so a setting with neither part produces an empty
                // string.
                result.Append("§format_").Append(setting.Format);
            }

            // CultureName anhängen
            if (!string.IsNullOrEmpty(setting.CultureName))
            {
                result.Append("§culture_").Append(setting.CultureName);
            }

            return result.ToString();
        }
    }
}
