/*
 * Pairs a day's actual duty with its optional planned duty, keeping the actual day's date as the
 * pair's date.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan
{
	public class ActualDebitDuty
	{
		public ActualDebitDuty([NotNull] DutyDay actual, [CanBeNull] DutyDay debit)
		{
			Actual = actual;
			Date = Actual.Date;
			Debit = debit;
		}

		public System.DateTime Date { get; }

		[NotNull] public DutyDay Actual { get; }

		[CanBeNull] public DutyDay Debit { get; }
	}
}
