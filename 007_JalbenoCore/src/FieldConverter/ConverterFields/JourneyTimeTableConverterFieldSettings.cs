/*
 * Settings for the journey timetable list field, which add a direction choice to the dynamic list
 * options.
 */
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.Converter.JourneyTimetable;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using System.Xml.Serialization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class JourneyTimeTableConverterFieldSettings : ListConverterFieldSettingBase
	{
		/// <summary>
		/// One converter is created once for the type with a null timetable and advanced once by
		/// MoveNext; GetConverter returns it for every settings instance.
		/// </summary>
		private static readonly JourneyTimetableConverter s_converter;

		static JourneyTimeTableConverterFieldSettings()
		{
			s_converter = new JourneyTimetableConverter((Jalbeno.DataClasses.Dispo.Timetable.ts_DataJourneyTimetable)null);

			s_converter.MoveNext();
		}

		public JourneyTimeTableConverterFieldSettings()
		{
			Settings = new JourneyTimeTableConverterFieldInnerSettings();
		}

		public JourneyTimeTableConverterFieldInnerSettings XmlSettings
		{
			// The as cast returns null if Settings holds some other type.
			get => Settings as JourneyTimeTableConverterFieldInnerSettings;
			set => Settings = value;
		}

		protected override IConverter GetConverter() => s_converter;
	}

	public class JourneyTimeTableConverterFieldInnerSettings
			: DynamicListConverterFieldInnerSettings
	{
		[LocalizedDisplayName("JourneyTimeTableConverterFieldInnerSettings_Direction_DisplayName")]
		[LocalizedCategory("DataDisplay")]
		[XmlElement("GroupBy")]
		public JourneyDirectionFilter DirectionFilter { get; set; }
	}
}
