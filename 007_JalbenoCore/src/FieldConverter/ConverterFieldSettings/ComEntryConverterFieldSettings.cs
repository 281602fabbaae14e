/*
 * Holds the settings of a ComEntry list field. The base Settings object is a
 * ComEntryConverterFieldInnerSettings, GetConverter returns one ComEntryConverter shared by every
 * instance, and Configure makes sure a content list exists.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// This is a setting class, used by the ListField-types
    /// </summary>
    public class ComEntryConverterFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly ComEntryConverter s_converter = new ComEntryConverter((ts_DataKom)null);

        static ComEntryConverterFieldSettings()
        {
            // Advanced once before any instance is made, so the shared converter is handed out
            // already moved.
            s_converter.MoveNext();
        }

        public ComEntryConverterFieldSettings()
        {
            Settings = new ComEntryConverterFieldInnerSettings();
        }

        public ComEntryConverterFieldInnerSettings XmlSetting
        {
            get { return Settings as ComEntryConverterFieldInnerSettings; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return s_converter;
        }

        public override void Configure()
        {
            if (ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }

            // Only an empty list gets the single default entry: Order 5, with output format
            // [Value] taken from the Value path. Existing entries stay untouched.
            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting { Order = 5, OutputFormat = "[Value]", OutputPath = "Value" });
            }
        }
    }
}
