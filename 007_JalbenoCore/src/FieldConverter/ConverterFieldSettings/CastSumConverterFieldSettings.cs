/*
 * Wraps a CastSumConverterFieldInnerSettings, created in the constructor, as the base Settings
 * object and exposes it typed through XmlSettings, which gives null if Settings is replaced by
 * another type.
 */
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CastSumConverterFieldSettings : ConverterFieldSettingBase
    {
        public CastSumConverterFieldSettings()
        {
            Settings = new CastSumConverterFieldInnerSettings();
        }

        public CastSumConverterFieldInnerSettings XmlSettings
        {
            get { return Settings as CastSumConverterFieldInnerSettings; }
            set { Settings = value; }
        }
    }
}
