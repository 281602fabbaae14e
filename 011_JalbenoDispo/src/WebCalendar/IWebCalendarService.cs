using System;
using System.Collections.Generic;
using System.IO;
using Jalbeno.Core.Calendar;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.WebCalendar;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.WebCalendar {
	/// <summary>
	/// Service definition.
	/// </summary>
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	public interface IWebCalendarService {
		#region Methoden

		/// <summary>
		/// Deliver all valid public profiles.
		/// </summary>
		/// <returns>A list of the valid public profiles. May be empty, but not null</returns>
		[NotNull]
		[ItemNotNull]
		IList<ts_DataWebCalendarProfile> GetPublicProfiles();

		/// <summary>
		/// Deliver all valid personal profiles for a user.
		/// </summary>
		/// <param name="user">The user to deliver the profiles to.</param>
		/// <returns>A list of the valid personal profiles. May be empty, but not null</returns>
		[NotNull]
		[ItemNotNull]
		IList<ts_DataWebCalendarProfile> GetPersonalProfiles(ts_DataUser user);

		/// <summary>
		/// Deliver the profile with the corresponding <paramref name="profileId"/>.
		/// </summary>
		/// <param name="profileId">The guid of the corresponding profile.</param>
		[CanBeNull]
		ts_DataWebCalendarProfile GetProfile(Guid profileId);

		/// <summary>
		/// Deletes the profile <paramref name="profile"/> from the system.
		/// </summary>
		void DeleteProfile([NotNull] ts_DataWebCalendarProfile profile);

		/// <summary>
		/// Saves the profile <paramref name="profile"/> and all <see cref="ts_DataWebCalendarProfileSettings"/> for this profile.
		/// </summary>
		void SaveProfile([NotNull] ts_DataWebCalendarProfile profile);

		/// <summary>
		/// Exports all calender events with the profile <paramref name="profile"/> into a 
		/// <paramref name="method"/> to the <paramref name="target"/> stream. 
		/// </summary>
		void ExportAppointments([NotNull] ts_DataWebCalendarProfile profile, [NotNull] Stream target, CalendarMethod method);

		/// <summary>
		/// Liefert das Profil zur <paramref name="profileId"/>. Wird kein Profil gefunden, wird <c>null</c> geliefert.
		/// </summary>
		[CanBeNull]
		ts_DataWebCalendarProfile GetProfile(int profileId);

		#endregion Methoden
	}
}
