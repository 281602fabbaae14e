/*
 * Holds the settings of a ComEntry field for Word output and turns them into a field format
 * string. It keeps its own ComEntryConverter, shared by every instance and moved once at type
 * load. ToFieldFormatString resets that converter before and after its use, so it is left at the
 * top-level position.
 */
using System;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	/// <summary>
	/// This is a setting class, used by the ListField-types
	/// </summary>
	public class ComEntryWordConverterFieldSettings : ListConverterFieldSettingBase, IFieldFormatBuilder
	{
		private static readonly ComEntryConverter s_converter = new ComEntryConverter((ts_DataKom)null); 

		static ComEntryWordConverterFieldSettings()
		{
			s_converter.MoveNext();
		}

		public ComEntryWordConverterFieldSettings()
		{
			Settings = new ComEntryWordConverterFieldInnerSettings();
		}

		public ComEntryWordConverterFieldInnerSettings XmlSetting
		{
			get { return Settings as ComEntryWordConverterFieldInnerSettings; }
			set { Settings = value; }
		}

		protected override IConverter GetConverter()
		{
			return s_converter;
		}

		/// <summary>
		/// Joins the tagged parts in a fixed order (item, format, separator) and skips empty ones.
		/// For example, ItemFilter "a", format "X" and Seperator ";" give
		/// "§item_a§format_X§separator_;", and all empty parts give an empty string.
		/// </summary>
		public string ToFieldFormatString()
		{
			// Synchronize top level expression
			s_converter.Reset();
			s_converter.MoveNext();

			String formatValue = ConverterTools.GetFormatValueForWord(this, s_converter);

			// Synchronize top level expression
			s_converter.Reset();
			s_converter.MoveNext();

			var fretval = String.Empty;

			var settings = XmlSetting;

			// XmlSetting is null if Settings holds another type; in that case the item part is
			// left out.
			if ((settings != null) && (!String.IsNullOrEmpty(settings.ItemFilter)))
			{
				fretval = "§item_" + settings.ItemFilter;
			}

			if (!String.IsNullOrEmpty(formatValue))
			{
				fretval = fretval + "§format_" + formatValue;
			}

			if (!String.IsNullOrEmpty(Seperator))
			{
				fretval = fretval + "§separator_" + Seperator;
			}

			return fretval;
		}
	}

	public class ComEntryWordConverterFieldInnerSettings
	{
		public string ItemFilter { get; set; }
	}
}
