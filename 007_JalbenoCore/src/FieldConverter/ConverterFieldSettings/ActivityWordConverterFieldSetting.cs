/*
 * Builds a format string for an activity word field. ToFieldFormatString asks ConverterTools for a
 * format value, using this setting and a static ActivityConverter shared across instances. It then
 * joins the item filter, that value and the separator into one string of "§"-prefixed parts.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	public class ActivityWordConverterFieldSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
	{
		public ActivityWordConverterFieldSetting()
		{
			Settings = new ActivityWordConverterFieldInnerSettings();
			ListSettings = new System.Collections.Generic.List<Framework.Converter.ConverterFieldContentSetting>();
		}

		public ActivityWordConverterFieldSetting.ActivityWordConverterFieldInnerSettings XmlSetting
        {
            get => Settings as ActivityWordConverterFieldInnerSettings;
            set => Settings = value;
        }

        protected override IConverter GetConverter() => s_converter;

		public string ToFieldFormatString()
		{
			// The shared converter is reset and advanced before the call and again after it. That
			// way GetFormatValueForWord starts from the position the static constructor set, and
			// later users find the converter there as well.
			s_converter.Reset();
			s_converter.MoveNext();

			var func = ConverterTools.GetFormatValueForWord(this, s_converter);

			s_converter.Reset();
			s_converter.MoveNext();

			var format = string.Empty;

			var setting = XmlSetting;

			if (setting != null && !string.IsNullOrEmpty(setting.ItemFilter))
			{
				// Null or empty parts are skipped. For example, ItemFilter "A", func "B" and
				// Seperator "," give "§item_A§format_B§separator_,", and if all three are empty
				// the result is an empty string.
				format += "§item_" + setting.ItemFilter;
}

			if (!string.IsNullOrEmpty(func))
			{
				format += "§format_" + func;
}

			if (!string.IsNullOrEmpty(Seperator))
			{
				format += "§separator_" + Seperator;
			}

			return format;
		}

		public class ActivityWordConverterFieldInnerSettings
		{
			public string ItemFilter { get; set; }
		}

		private static readonly ActivityConverter s_converter;
		static ActivityWordConverterFieldSetting()
		{
			s_converter = new ActivityConverter(default(ts_DataActivity));
			s_converter.MoveNext();
		}
	}
}
