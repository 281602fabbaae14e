using System;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Each member is a distinct bit, so checks combine with bitwise OR; for example
	/// DirectOverlapping | Absences is 0x9.
	/// </summary>
	[Flags]
	public enum OverlappingCheckTypes
	{
		DirectOverlapping = 0x1,
		NightRestPeriod = 0x2,
		RestPeriodBeforeActivity = 0x4,
		Absences = 0x8,
		// The names Jalbeno.Dispo's cast checks use.
		CheckOverlapping = DirectOverlapping,
		CheckAbsence = Absences,
		Night = NightRestPeriod,
		SameDay = RestPeriodBeforeActivity,
		/// <summary>The rest checks of the whole day (night and same day).</summary>
		WholeDay = NightRestPeriod | RestPeriodBeforeActivity,
		All = DirectOverlapping | NightRestPeriod | RestPeriodBeforeActivity | Absences
	}
}
