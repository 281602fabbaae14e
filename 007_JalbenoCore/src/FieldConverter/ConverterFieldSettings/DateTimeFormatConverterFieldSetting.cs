/*
 * Wraps a DateTimeFormatConverterFieldInnerSetting, made in the constructor, as the base Settings
 * object and exposes it typed through XmlSetting, which yields null if Settings is set to another
 * type.
 */
using Newtonsoft.Json;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class DateTimeFormatConverterFieldSetting : ConverterFieldSettingBase
    {
        public DateTimeFormatConverterFieldSetting()
        {
            Settings = new DateTimeFormatConverterFieldInnerSetting();
        }

        public DateTimeFormatConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as DateTimeFormatConverterFieldInnerSetting; }
            set { Settings = value; }
        }
    }
}
