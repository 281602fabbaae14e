using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan;

// The half of ArtisticDutyRosterManager the first commit lacks: the duty days of the cast shifts.
public static partial class ArtisticDutyRosterManager
{
	/// <summary>
	/// The duty days of the contract with the cast shifts of their days: each given day gets the shifts of its date,
	/// and each date with shifts but no day gets a new duty day; in date order.
	/// </summary>
	private static IEnumerable<DutyDay> CreateCastBasedDutyEntries([NotNull] ts_DataContract contract, IEnumerable<DutyDay> dutyEntries, HashSet<CastShift> castShifts)
	{
		var entries = dutyEntries.ToList();
		foreach (var day in castShifts.GroupBy(n => n.Activity.Date2))
		{
			var entry = entries.FirstOrDefault(n => n.Date2 == day.Key);
			if (entry == null)
			{
				entry = new DutyDay(day.Key, contract, new List<AbsentWorkShift>());
				entry.ArtisticAbsentWorkShift = null;
				entries.Add(entry);
			}
			entry.CastShift = day.ToList();
		}
		return entries.OrderBy(n => n.Date);
	}
}
