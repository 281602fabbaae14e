/*
 * Renders an activity's journey timetable entries as a list field that can be limited to outward
 * or return journeys. The base list field does the listing, and this class adds a direction rule
 * on two paths. Raw field parameters reach it through the ProcessCustomFilterParameters event,
 * where a "direction" value is read and applied to the list data. Typed settings go through
 * GetValue, which loads the list itself and filters it by the settings' direction. It then hands
 * the list to the base output filtering and conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.JourneyTimetable;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Timetable;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class JourneyTimeTableConverterField
			: DynamicListConverterField<ts_DataActivity, ts_DataJourneyTimetable, JourneyTimetableConverter>
	{
		/// <summary>
		/// Kept here as well as passed to the base, because the typed-settings path loads the list
		/// itself.
		/// </summary>
		private readonly Func<ts_DataActivity, IEnumerable<ts_DataJourneyTimetable>> m_getListFunction;

		public JourneyTimeTableConverterField([NotNull] string name,
			[NotNull] Func<ts_DataActivity, IEnumerable<ts_DataJourneyTimetable>> getListFunction,
			[NotNull] Func<ts_DataActivity, IEnumerable<ts_DataJourneyTimetable>, IConverter> getConverterFunction,
			[NotNull] Func<ts_DataJourneyTimetable, string[], bool> equalsItemFunction)
				: base(name, getListFunction, getConverterFunction, equalsItemFunction)
		{
			m_getListFunction = getListFunction;

			// Subscribed in the constructor, so every instance applies the direction rule to
			// parameter-based requests.
			ProcessCustomFilterParameters += OnProcessCustomFilterParameters;
		}

		private void OnProcessCustomFilterParameters(ProcessCustomFilterParametersEventArgs args)
		{
			JourneyDirectionFilter filter = GetDirectionFilter(args.Parameters);

			args.ListData = FilterJourneyTimetableByDirection(args.ListData, filter);
		}

		[NotNull]
		public override Type SettingsType => typeof(JourneyTimeTableConverterFieldSettings);

		/// <summary>
		/// Only journey timetable settings take this class's own path; any other setting goes to
		/// the base class unchanged.
		/// </summary>
		public override string GetValue(ts_DataActivity data, IConverterFieldSetting parameter,
			IDictionary<string, object> settingsDictionary)
		{
			if (parameter is JourneyTimeTableConverterFieldSettings journeyTimeTableConverterFieldSettings)
			{
				return GetValueViaJourneyTimeTableConverterFieldSettings(data, journeyTimeTableConverterFieldSettings, settingsDictionary);
			}

			return base.GetValue(data, parameter, settingsDictionary);
		}

		private JourneyDirectionFilter GetDirectionFilter(FieldConverterParameters parameters)
		{
			// Without a "direction" parameter all journeys are kept. Names are matched ignoring
			// case and digits exactly, and an unknown value such as "3" also keeps all journeys.
			if (!parameters.Parameters.TryGetValue("direction", out string str)) return JourneyDirectionFilter.All;

			if (string.Equals("OutwardJourney", str, StringComparison.OrdinalIgnoreCase)
				|| string.Equals("Outward", str, StringComparison.OrdinalIgnoreCase)
				|| string.Equals("1", str))
			{
				return JourneyDirectionFilter.OutwardJourney;
			}

			if (string.Equals("ReturnJourney", str, StringComparison.OrdinalIgnoreCase)
				|| string.Equals("Return", str, StringComparison.OrdinalIgnoreCase)
				|| string.Equals("2", str))
			{
				return JourneyDirectionFilter.ReturnJourney;
			}

			return JourneyDirectionFilter.All;
		}

		private string GetValueViaJourneyTimeTableConverterFieldSettings(ts_DataActivity data, JourneyTimeTableConverterFieldSettings settings,
			[CanBeNull] IDictionary<string, object> settingsDictionary)
		{
			IEnumerable<ts_DataJourneyTimetable> journeyTimeTableData = m_getListFunction(data);

			journeyTimeTableData = FilterJourneyTimetableByDirection(journeyTimeTableData, settings.XmlSettings.DirectionFilter);

			// If the output filtering yields null, the string it put out becomes the result and no
			// conversion runs.
			journeyTimeTableData = FilterListDataByOutputFunction(settings.XmlSettings, journeyTimeTableData, out string returnValue);

			return journeyTimeTableData == null ? returnValue : GetValueViaConverterFieldSetting(data, settings, settingsDictionary, journeyTimeTableData);
		}

		private static IEnumerable<ts_DataJourneyTimetable> FilterJourneyTimetableByDirection(IEnumerable<ts_DataJourneyTimetable> journeyTimeTableData, JourneyDirectionFilter directionFilter)
		{
			// All, and any other value, returns the sequence untouched; the filters are lazy Where
			// calls that run only when the list is enumerated.
			switch (directionFilter)
			{
				case JourneyDirectionFilter.OutwardJourney:
					journeyTimeTableData = journeyTimeTableData.Where(l => l.Direction == JourneyDirection.FromStartLocationToDestination);
					break;

				case JourneyDirectionFilter.ReturnJourney:
					journeyTimeTableData = journeyTimeTableData.Where(l => l.Direction == JourneyDirection.FromDestinationToStartLocation);
					break;
			}

			return journeyTimeTableData;
		}
	}
}
