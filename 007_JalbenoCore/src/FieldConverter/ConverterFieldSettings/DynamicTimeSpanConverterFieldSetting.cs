/*
 * Wraps a DynamicTimeSpanConverterFieldInnerSetting as the Settings object and exposes it typed
 * through XmlSetting.
 */
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class DynamicTimeSpanConverterFieldSetting : ConverterFieldSettingBase
    {
        public DynamicTimeSpanConverterFieldSetting()
        {
            Settings = new DynamicTimeSpanConverterFieldInnerSetting();
        }

        public DynamicTimeSpanConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as DynamicTimeSpanConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        public override string Pattern
        {
            // Pattern reads and writes the inner TimeFormat directly, so it needs XmlSetting to be
            // non-null, that is, Settings holding the inner type.
            get { return XmlSetting.TimeFormat; }
            set { XmlSetting.TimeFormat = value; }
        }
    }
}
