/*
 * Supplies one person's appointments to the web calendar export. The provider reads its settings
 * as PersonalAppointmentsWebCalendarSettings and builds a window of days around today. It asks the
 * person appointment repository for each enabled kind of appointment, merges the results and wraps
 * each in AppointmentCalendarEventData. The extension method exports a profile using the Publish
 * calendar method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalbeno.Core.Calendar;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.WebCalendar;
using Jalbeno.Dispo.Appointments;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.WebCalendar
{
	public static class WebCalendarServiceExtensions
	{
		public static void ExportAppointments(this IWebCalendarService service, ts_DataWebCalendarProfile profile, System.IO.Stream target)
		{
			service.ExportAppointments(profile, target, CalendarMethod.Publish);
		}
	}

	/// <summary>
	/// The settings type and settings page are named by assembly-qualified strings, so renaming or
	/// moving those classes requires updating these strings as well.
	/// </summary>
	[ExportSettingsType("Jalbeno.Dispo.WebCalendar.PersonalAppointmentsWebCalendarSettings, TS_Dispo")]
	[ExportSettingsPage("Jalbeno.Dispo.Forms.WebCalendar.WebCalendarProfileGeneralSettingsPage, TS_Dispo.Forms", 0)]
	public class PersonalAppointmentsWebCalendarProvider : IWebCalendarDataProvider, IExportProvider
	{
		private readonly IPersonAppointmentRepository m_personAppointmentRepository;

		public PersonalAppointmentsWebCalendarProvider(
			IPersonAppointmentRepository personAppointmentRepository)
		{
			m_personAppointmentRepository = personAppointmentRepository;
		}

		public const string ProviderId = "PersonalAppointmentsWebCalendarProvider";
		public string Id => ProviderId;
		public string Name => Properties.Resources.PersonalAppointmentsWebCalendarProvider_Name;
		public string Description => Properties.Resources.PersonalAppointmentsWebCalendarProvider_Description;
		public string Version => "1.0";
		public string Revision => "0";
		public bool IsObsolete => false;
		
		[CanBeNull]
		public string ObsoleteDescription => null;

		/// <summary>
		/// Marks the provider as tied to one user; GetCalendarEventIterator needs that user and the
		/// user's person.
		/// </summary>
		public bool IsPersonal => true;

		public object CreateDefaultSettings()
		{
			return new PersonalAppointmentsWebCalendarSettings();
		}

		public Type SettingsType => typeof(PersonalAppointmentsWebCalendarSettings);

		public IEnumerable<ICalendarEventData> GetCalendarEventIterator(object settings, [NotNull] ts_DataUser user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("PersonalAppointmentsWebCalendarProvider requires a 'user'");
			}
			if (user.PersObject == null)
			{
				throw new ArgumentNullException("PersonalAppointmentsWebCalendarProvider 'user' requires a 'person'");
			}
			var person = user.PersObject;

			// A settings object of another type throws InvalidCastException, and null settings
			// throw NullReferenceException on the next line.
			var settings_ = (PersonalAppointmentsWebCalendarSettings)settings;
			// Math.Abs makes the sign of both offsets irrelevant. Offsets of 7 and 30, or of -7
			// and -30, both give a period from today minus 7 days to today plus 30 days.
			var min = DateTime.Today.AddDays(-1 * Math.Abs(settings_.DaysOffsetInPast));
			var max = DateTime.Today.AddDays(Math.Abs(settings_.DaysOffsetInFuture));
			var period = new Framework.Tools.Zeitraum(min, max);

			var variants = new[] { ts_DataVariant_C.GetMasterVariant() };

			// Union merges the enabled sources and drops appointments that the default equality
			// comparer sees as equal, so one found in two sources is exported once.
			var result = Enumerable.Empty<IAppointment>();
			if (settings_.IncludeCastAppointments)
			{
				result = result.Union(m_personAppointmentRepository.GetCastAppointments(period, person, person.Contracts, null, null, true, false, false, user));
			}
			if (settings_.IncludeDutyRosterAppointments)
			{
				// Duty roster appointments only use contracts whose owner group belongs to the
				// Plan module and that have a department within the period.
				var contractsToDutyRoster = person.Contracts.Where(n => n.OwnerGroup.Modul == ts_Module.Plan && n.GetContractDepartment(period) != null);
				result = result.Union(m_personAppointmentRepository.GetDutyRosterAppointments(period, person, contractsToDutyRoster, user));
			}
			if (settings_.IncludeAbsenceAppointments)
			{
				result = result.Union(m_personAppointmentRepository.GetAbsenceAppointments(period, person, user));
			}
			if (settings_.IncludeTravelAppointments)
			{
				result = result.Union(m_personAppointmentRepository.GetOvernightAndTravelStepAppointments(period, person, person.Contracts));
			}

			// The projection is deferred, so the Union chain is evaluated each time the returned
			// sequence is enumerated.
			return from a in result
				   select new AppointmentCalendarEventData(a, null, null);
		}
	}
}
