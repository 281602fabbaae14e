/*
 * Wraps a DynamicDateTimeConverterFieldInnerSetting as the Settings object, maps the base Pattern
 * onto its format, and builds the field format string from it.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class DynamicDateTimeConverterFieldSetting : ConverterFieldSettingBase, IFieldFormatBuilder
    {
        public DynamicDateTimeConverterFieldSetting()
        {
            Settings = new DynamicDateTimeConverterFieldInnerSetting();
            // This Culture belongs to the outer object and is not serialized; ToFieldFormatString
            // uses the inner CultureName, not this one.
            Culture = System.Globalization.CultureInfo.CurrentCulture;
        }

        public DynamicDateTimeConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as DynamicDateTimeConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        public override string Pattern
        {
            get { return XmlSetting.DateTimeFormat; }
            set { XmlSetting.DateTimeFormat = value; }
        }

        [XmlIgnore]
        public System.Globalization.CultureInfo Culture { get; set; }

        public string ToFieldFormatString()
        {
            DynamicDateTimeConverterFieldInnerSetting settings = XmlSetting;

            if (settings == null)
            {
                return string.Empty;
            }

            // With format "d" and culture "de-DE" this gives "§format_d§culture_de-DE"; with no
            // culture, the culture tag stays with nothing after it.
            return $"§format_{ settings.DateTimeFormat }§culture_{ settings.CultureName }";
        }
    }
}
