/*
 * Front end for web calendar profiles. It fetches public, personal or single profiles, deletes and
 * saves them, and exports a profile's appointments as calendar data into a stream.
 * ExportAppointments finds the profile's provider through the manager and deserializes the stored
 * settings XML into the provider's settings type. It then asks the provider for events as the
 * owning user, or as the user named "public", and lets CalendarTools write the calendar.
 */
namespace Jalbeno.Dispo.WebCalendar
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Jalbeno.Core.Calendar;
	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Security;
	using Jalbeno.DataClasses.WebCalendar;
	using Jalbeno.Framework;
	using Jalbeno.Framework.Annotations;
	using Jalbeno.Framework.Tools;

	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
	public class WebCalendarService : IWebCalendarService
	{
		private readonly IWebCalendarDataProviderManager m_providerManager;
		private Dictionary<string, IWebCalendarDataProvider> m_dataProviderLookUp;

		public WebCalendarService(IWebCalendarDataProviderManager providerManager, IEnumerable<IWebCalendarDataProvider> webCalendarDataProviders)
		{
			m_providerManager = providerManager;
			// ToDictionary throws if two providers share the same Id.
			m_dataProviderLookUp = webCalendarDataProviders.ToDictionary(p => p.Id);
		}

		private const string WebCalendarProfileSettingsSection = "WebCalendarProfiles";

		public IList<ts_DataWebCalendarProfile> GetPublicProfiles()
		{
			return new ts_DataWebCalendarProfile_C(DataClasses.Global.ts_evt.aktConnection, true);
		}

		public IList<ts_DataWebCalendarProfile> GetPersonalProfiles(ts_DataUser user)
		{
			return new ts_DataWebCalendarProfile_C(DataClasses.Global.ts_evt.aktConnection, user);
		}

		/// <summary>
		/// Both GetProfile overloads return null when no profile matches the key.
		/// </summary>
		[CanBeNull]
		public ts_DataWebCalendarProfile GetProfile(Guid profileId)
		{
			return new ts_DataWebCalendarProfile_C(DataClasses.Global.ts_evt.aktConnection, profileId).FirstOrDefault();
		}

		[CanBeNull]
		public ts_DataWebCalendarProfile GetProfile(int profileId)
		{
			return new ts_DataWebCalendarProfile_C(DataClasses.Global.ts_evt.aktConnection, profileId).FirstOrDefault();
		}

		public void DeleteProfile(ts_DataWebCalendarProfile profile)
		{
			profile.Delete();
		}

		public void SaveProfile(ts_DataWebCalendarProfile profile)
		{
			profile.Save();
		}

		/// <summary>
		/// An unknown provider id throws before anything is written to target.
		/// </summary>
		public void ExportAppointments(ts_DataWebCalendarProfile profile, Stream target, CalendarMethod method)
		{
			var exportInfo = m_providerManager.GetExportInfo(profile.WebCalendarDataProvider);

			if (exportInfo == null)
				throw new Exception($"Unbekannter Provider, ID {profile.WebCalendarDataProvider}.");

			// If the provider declares no settings type, it receives null settings.
			var settings = string.IsNullOrEmpty(exportInfo.SettingsTypeName)
				? null
				: ts_Serialization.DeserializeFromXmlString(Type.GetType(exportInfo.SettingsTypeName), profile.WebCalendarDataProviderSettings);
			var provider = m_providerManager.GetProvider(exportInfo.ProviderId);

            // Profiles without an owner are exported as the user named "public"; if no such user
            // exists, user is null.
            var user = profile.OwningUser ?? new ts_DataUser_C(DataClasses.Global.ts_evt.aktConnection, "public").FirstOrDefault();

			var events = provider.GetCalendarEventIterator(settings, user);
			// For the public activity provider, subject and body rendering happen only when
			// ExportCalendarData enumerates these events.
			var parameters = new CalendarCreationParameters
			{
				CalendarDescription = profile.Description,
				CalendarName = profile.Name,
				UpdateInterval = 5,
				CalendarEvents = events,
				Method = method,
			};

			// The calendar is built fully in memory and copied to target only after
			// ExportCalendarData returns, so a failure while building it writes nothing to target.
			using (var ms = new MemoryStream())
			{
				CalendarTools.ExportCalendarData(ms, parameters);


				var bytes = ms.ToArray();
				target.Write(bytes, 0, bytes.Length);
			}

		}
	}
}
