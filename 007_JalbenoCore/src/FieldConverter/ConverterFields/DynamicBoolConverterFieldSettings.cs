/*
 * Wraps a BoolValueParameter as the settings for DynamicBoolConverterField. It exposes the
 * parameter for XML as XmlSetting, and as a format string both through Pattern and, with a
 * "§format_" prefix, through ToFieldFormatString.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class DynamicBoolConverterFieldSettings : ConverterFieldSettingBase, IFieldFormatBuilder
    {
        public DynamicBoolConverterFieldSettings()
        {
            Settings = new BoolValueParameter();
        }

        [CanBeNull]
        public BoolValueParameter XmlSetting
        {
            get => Settings as BoolValueParameter;
            set => Settings = value;
        }

        public string ToFieldFormatString()
        {
            var setting = XmlSetting;
            // A missing parameter or an empty format string both produce an empty result instead
            // of a bare prefix.
            if (setting == null)
            {
                return string.Empty;
            }

            var value = setting.GetFormatString();
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return "§format_" + value;
        }

        public override string Pattern
        {
            // If Settings holds another type, the getter returns null and the setter does nothing.
            get => XmlSetting?.GetFormatString();
            set => XmlSetting?.ConfigureFromFormatString(value);
        }
    }
}
