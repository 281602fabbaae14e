/*
 * XML-serializable options choosing which personal appointment kinds go into a web calendar and
 * how far it reaches, by default 90 days back and 730 days ahead.
 */
namespace Jalbeno.Dispo.WebCalendar
{
	using System.ComponentModel;
	using System.Xml.Serialization;

	[XmlRoot]
	public class PersonalAppointmentsWebCalendarSettings
	{
		private const int DaysOffsetInPastDefault = 90;
		private const int DaysOffsetInFutureDefault = 730;

		/// <summary>
		/// The constructor sets the same values the DefaultValue attributes declare. XmlSerializer
		/// skips writing properties equal to their DefaultValue, and an omitted element keeps the
		/// constructor's value on reading, so both must stay in step.
		/// </summary>
		public PersonalAppointmentsWebCalendarSettings()
		{
			IncludeCastAppointments = true;
			IncludeDutyRosterAppointments = true;
			IncludeAbsenceAppointments = true;
			IncludeTravelAppointments = true;
			DaysOffsetInPast = DaysOffsetInPastDefault;
			DaysOffsetInFuture = DaysOffsetInFutureDefault;
		}

		[DefaultValue(true)]
		public bool IncludeCastAppointments { get; set; }

		[DefaultValue(true)]
		public bool IncludeTravelAppointments { get; set; }

		[DefaultValue(true)]
		public bool IncludeDutyRosterAppointments { get; set; }

		[DefaultValue(true)]
		public bool IncludeAbsenceAppointments { get; set; }

		[DefaultValue(DaysOffsetInPastDefault)]
		public int DaysOffsetInPast { get; set; }

		[DefaultValue(DaysOffsetInFutureDefault)]
		public int DaysOffsetInFuture { get; set; }
	}
}
