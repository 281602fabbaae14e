/*
 * Supplies public activity appointments to the web calendar export. GetCalendarEventIterator
 * adjusts the activity filter from the settings, loads activities through ts_DataActivity_C, and
 * wraps each one in AppointmentCalendarEventData together with a subject provider and a body
 * provider. The subject is a format template evaluated through ActivityConverter. The body uses
 * the same mechanism, or, when a print plan is configured, renders that plan for the single
 * activity into plain text. The attributes register the settings pages and the settings type used
 * to edit this provider.
 */
namespace Jalbeno.Dispo.WebCalendar
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using Jalbeno.Core.Calendar;
	using Jalbeno.Core.Export;
	using Jalbeno.Core.FieldConverter;
	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Dispo;
	using Jalbeno.DataClasses.Security;
	using Jalbeno.Framework;
	using Jalbeno.Framework.Annotations;
	using Jalbeno.Dispo.Cast;
	using Jalbeno.DataClasses.Perso;
	using Aspose.Words;

	[ExportSettingsPageAttribute("Jalbeno.Dispo.Forms.WebCalendar.WebCalendarProfileGeneralSettingsPage, GardeNix.Forms", 0)]
	[ExportSettingsPageAttribute("Jalbeno.Dispo.Forms.WebCalendar.PublicActivityWebCalendarActivityFilterSettingsPage, GardeNix.Forms", 10)]
	[ExportSettingsPageAttribute("Jalbeno.Dispo.Forms.WebCalendar.PublicActivityWebCalendarContentSettingsPage, GardeNix.Forms", 20)]
	[ExportSettingsTypeAttribute("Jalbeno.Dispo.WebCalendar.PublicActivityWebCalendarSettings, Jalbeno.Dispo")]
	public class PublicActivityWebCalendarDataProvider : IWebCalendarDataProvider
	{
		/// <summary>
		/// Fallback templates. The subject one is reapplied whenever a stored SubjectFormat is
		/// empty. The body one is only put into new default settings.
		/// </summary>
		public static readonly string DefaultBodyFormat = "[note§f_\\n][noteTechnical§f_\\n][noteLong§f_\\n][statusName][lastModifiedOn§b_ //]";
		public static readonly string DefaultSubjectFormat = "[typeNameShort§f_ ][title]";

		public string Id => nameof(PublicActivityWebCalendarDataProvider);
		public string Name => Properties.Resources.PublicActivityWebCalendarDataProvider_Name;
		public string Description { get; }
		public string Version => "1.0";
		public string Revision => "1.0";
		public bool IsObsolete => false;
		[CanBeNull]
		public string ObsoleteDescription => null;
		public bool IsPersonal => false;

		/// <summary>
		/// New settings start with every stage and activity type from the caches, and only those
		/// genres whose WorkTyp has the Program flag.
		/// </summary>
		public object CreateDefaultSettings()
		{
			return new PublicActivityWebCalendarSettings
			{
				ActivityFilter = new ActivityFilter
				{
					Stages = DataClasses.Global.ts_evt.BasicCache.Stages(),
					Categories = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>(),
					Genre = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Program))
				},
				SubjectFormat = DefaultSubjectFormat,
				BodyFormat = DefaultBodyFormat
			};
		}

		/// <summary>
		/// settings must be a PublicActivityWebCalendarSettings or the cast throws. The filter
		/// taken from it is changed in place, so the Persons and Preload assignments stay on that
		/// settings instance.
		/// </summary>
		public IEnumerable<ICalendarEventData> GetCalendarEventIterator(object settings, [CanBeNull] ts_DataUser user = null)
		{
			var webCalendarSettings = (PublicActivityWebCalendarSettings)settings;
			var filter = webCalendarSettings.ActivityFilter;

			// Persons is replaced only when names are given; otherwise the filter's existing
			// Persons is used.
			if (webCalendarSettings.CollectiveNodeNames != null && webCalendarSettings.CollectiveNodeNames.Count > 0)
				filter.Persons = TreeViewHelper.GetCollectivesByNames(webCalendarSettings.CollectiveNodeNames);

			// Reading BodyContentSettingPlan can query the database. Extended data is preloaded
			// only when a plan exists to render the body.
			if (webCalendarSettings.BodyContentSettingPlan != null)
			{
				filter.Preload = ActivityFilter.PreLoading.LoadMinimalAndExtended;
			}
			else
			{
				filter.Preload = ActivityFilter.PreLoading.LoadMinimal;
			}

			var dataActivity_C = new ts_DataActivity_C(DataClasses.Global.ts_evt.aktConnection, filter, user);
			var descriptionProvider = CreateDescriptionProvider(webCalendarSettings);
			var subjectProvider = CreateSubjectProvider(webCalendarSettings);

			// Select is deferred: each wrapper is created only as the caller enumerates, and
			// created again on every new enumeration.
			return dataActivity_C
				.Select(appointment => new AppointmentCalendarEventData(appointment, descriptionProvider, subjectProvider));
		}

		/// <summary>
		/// When the settings hold a plan with DispoActivityCastPlanSettings, the body is that plan
		/// rendered as text for just this activity. Otherwise BodyFormat is evaluated with an empty
		/// default, so an empty BodyFormat gives an empty body.
		/// </summary>
		[CanBeNull]
		private static Func<IAppointment, string> CreateDescriptionProvider(PublicActivityWebCalendarSettings webCalendarSettings)
		{
			var printSettings = webCalendarSettings?.BodyContentSettingPlan?.DispoActivityCastPlanSettings;

			if(printSettings != null)
			{
				// Es liegt ein Druckplan vor
				return (IAppointment appointment) =>
				{
					// Every appointment handed in must be a ts_DataActivity, or this cast throws.
					ts_DataActivity ta = (ts_DataActivity)appointment;

					using(MemoryStream ms = new MemoryStream(1024))
					{
						var tmp = new[] { ta };

						// Wer sollte in irgendeinem Plan auch die Abteilungs Info nutzen...
						ts_DataDepartment department = null;

						PrintActivityCastDocument.CreateCastDocument(
							tmp,
							department,
							printSettings,
							ms,
							SaveFormat.Text);

						var body = ms.ToArray();

						// The rendered bytes are decoded as UTF-8. The 1024 passed above is only
						// the stream's initial capacity.
						var result = Encoding.UTF8.GetString(body, 0, body.Length);

						return result;
					}

				};
			}
			else
			{
				// Nur konvertieren
				return CreateEvaluateConverterProvider(webCalendarSettings.BodyFormat, string.Empty);
			}
		}

		/// <summary>
		/// An empty or null SubjectFormat falls back to DefaultSubjectFormat.
		/// </summary>
		[CanBeNull]
		private static Func<IAppointment, string> CreateSubjectProvider(PublicActivityWebCalendarSettings webCalendarSettings)
		{
			return CreateEvaluateConverterProvider(webCalendarSettings.SubjectFormat, DefaultSubjectFormat);
		}

		/// <summary>
		/// The format is chosen once, here, and captured by the returned function. When both format
		/// and defaultFormat are null or empty, every call returns an empty string.
		/// </summary>
		private static Func<IAppointment, string> CreateEvaluateConverterProvider(string format, string defaultFormat)
		{
			if(string.IsNullOrEmpty(format))
				format = defaultFormat;

			if(string.IsNullOrEmpty(format))
			{
				return appointment => string.Empty;
			}
			else
			{
				return appointment =>
				{
					// A new converter is built for each appointment and advanced once with
					// MoveNext before the template is evaluated.
					var activityConverter = new ActivityConverter((ts_DataActivity)appointment);
					((ConverterBase<ts_DataActivity>)activityConverter).MoveNext();

					return ((ConverterBase<ts_DataActivity>)activityConverter).EvaluateString(format);
				};
			}
		}

		/// <summary>
		/// The manager uses this type to serialize the result of CreateDefaultSettings into a new
		/// profile's XML.
		/// </summary>
		public Type SettingsType
		{
			get { return typeof(PublicActivityWebCalendarSettings); }
		}
	}
}
