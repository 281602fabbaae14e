/*
 * Per-person appointment queries for a Zeitraum period, one method per source: duty roster, cast,
 * absence, travel, tour and overnight steps.
 */
namespace Jalbeno.Dispo.Appointments
{
	using System.Collections.Generic;

    using DataClasses;
    using DataClasses.Dispo;
	using DataClasses.Personal;
	using DataClasses.Security;
	using Framework;
	using Framework.Annotations;
    using Framework.Tools;

	public interface IPersonAppointmentRepository
	{
		/// <summary>
		/// Contracts narrow the roster lookup; the optional user context defaults to null.
		/// </summary>
		IEnumerable<IAppointment> GetDutyRosterAppointments(Zeitraum period, [NotNull] ts_DataPerson person, IEnumerable<ts_DataContract> contracts, [CanBeNull] ts_DataUser context = null);

		/// <summary>
		/// Contracts, activity types, variants and context may be null. The three bool flags choose
		/// canceled cast and basic-cast handling. upToUndestudyPosition defaults to 0.
		/// </summary>
		IEnumerable<IAppointment> GetCastAppointments(Zeitraum period, [NotNull] ts_DataPerson person, [CanBeNull] IEnumerable<ts_DataContract> contracts,
			[CanBeNull] IEnumerable<ts_DataActivityType> activityTypes, [CanBeNull] IEnumerable<ts_DataVariant> variants,
			bool withCanceledCast, bool withActivitiesByBasicCast, bool onlyPerformancesByBasicCast, [CanBeNull] ts_DataUser context = null,
			int upToUndestudyPosition = 0);

		IEnumerable<IAppointment> GetAbsenceAppointments(Zeitraum period, [NotNull] ts_DataPerson person, [CanBeNull] ts_DataUser context = null);

		IEnumerable<IAppointment> GetTravelTravelStepAppointments(Zeitraum period, [NotNull] ts_DataPerson person, IEnumerable<ts_DataContract> contracts);

		IEnumerable<IAppointment> GetTourAppointments(Zeitraum period, [NotNull] ts_DataPerson person, IEnumerable<ts_DataContract> contracts);

		IEnumerable<IAppointment> GetTravelOvernightStepAppointments(Zeitraum period, [NotNull] ts_DataPerson person, IEnumerable<ts_DataContract> contracts);

		/// <summary>
		/// Unlike its siblings, this returns raw ts_DataTravelStep objects in a list rather than
		/// IAppointment values.
		/// </summary>
		IList<ts_DataTravelStep> GetOvernightAndTravelStepAppointments(Zeitraum period, [NotNull] ts_DataPerson person, IEnumerable<ts_DataContract> contracts);
    }
}
