/*
 * Holds the settings for the activity content field: a list of output entries plus an inner
 * settings object. Through GetConverter it supplies one ActivitySceneConverter that every instance
 * shares. Configure fills in defaults for a missing or empty output list and for missing inner
 * settings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class ActivityContentConverterFieldSettings : ListConverterFieldSettingBase
    {
        private static IConverter m_converter;

        /// <summary>
        /// Runs once for the type. The converter is built over a null descriptor and advanced once
        /// with MoveNext, so all settings objects get this same instance from GetConverter.
        /// </summary>
        static ActivityContentConverterFieldSettings()
        {
            m_converter = new ActivitySceneConverter((IActivityContentDescriptor)null);
            m_converter.MoveNext();
        }

        protected override IConverter GetConverter()
        {
            return m_converter;
        }

        public ActivityContentConverterFieldSettings()
        {
            Settings = new ActivityContentConverterFieldInnerSettings();
        }

        public class ActivityContentConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
        {
        }

        /// <summary>
        /// Die einzelnen Einstellungen des XML-Feldes.
        /// </summary>
        public ActivityContentConverterFieldInnerSettings XmlSetting
        {
            // The as-cast yields null both when Settings is unset and when it holds an object of
            // another type.
            get => Settings as ActivityContentConverterFieldInnerSettings;
            set => Settings = value;
        }

        public override bool HasInnerSettings => true;

        public override void Configure()
        {
            if (ListSettings == null)
			{
				ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>();
			}

			// Only an empty list receives the default entry, which writes the plain value to the
			// output path "content" with order 5. Existing entries are left untouched.
			if (ListSettings.Count == 0)
			{
				ListSettings.Add(new Framework.Converter.ConverterFieldContentSetting
				                 {
					                 Order = 5,
					                 OutputFormat = "[Value]",
					                 OutputPath = "content"
				                 });
			}

            // This also replaces Settings when it held an object of another type, because the
            // getter reports that case as null.
            if (XmlSetting == null)
            {
                XmlSetting = new ActivityContentConverterFieldInnerSettings();
            }
        }

    }
}
