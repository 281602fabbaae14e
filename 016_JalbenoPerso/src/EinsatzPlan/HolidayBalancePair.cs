/*
 * Pairs a worked holiday with the day given in return for it, each held either as a DutyDay or as
 * a forwarded text, and renders both sides as display strings. CountValue compares which side has
 * text to yield -1, 1 or 0.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
	/// <summary>
	/// Represents a holiday and its holiday balance
	/// </summary>
	public class HolidayBalancePair
	{
		public HolidayBalancePair() { }

		// Feiertag
		public DutyDay Holiday { get; set; }

		// Ausgleichstag
		public DutyDay Balance { get; set; }

		public string BalanceForward { get; set; }

		public string HolidayForward { get; set; }

		/// <summary>
		/// With a Holiday set, returns its date in short date format, adding the holiday's name in
		/// brackets only when requested and found in the cache for that date; otherwise it falls
		/// back to HolidayForward.
		/// </summary>
		public string GetHoliday(bool withHolidayName)
		{
			if(Holiday != null)
			{
				ts_DataHoliday holiday = null;
				if(withHolidayName)
					ts_evt.BasicCache.Holidays.TryGetValue(Holiday.Date, out holiday);

				var result = Holiday.Date.ToString("d");
				if(holiday != null)
				{
					result = result.AddWithBrackets(holiday.Name);
				}
				return result;
			}

			return HolidayForward;
		}

		public string GetHolidayWorkingTime()
		{
			if(Holiday != null)
			{
				return Holiday.TotalWorkingMinutes.ToHourString() + " h";
			}

			return string.Empty;
		}

		public string GetHoliday()
		{
			return GetHoliday(false);
		}

		public string GetHolidayBalance()
		{
			if(Balance != null)
			{
				return Balance.Date.ToString("d");
			}

			return BalanceForward;
		}

		public int CountValue
		{
			get
			{
				// Returns -1 when only the balance side has text, 1 when only the holiday side
				// has, and 0 when both or neither do.
				if(string.IsNullOrEmpty(GetHoliday()) && !string.IsNullOrEmpty(GetHolidayBalance()))
					return -1;
				if(!string.IsNullOrEmpty(GetHoliday()) && string.IsNullOrEmpty(GetHolidayBalance()))
					return 1;
				return 0;
			}
		}
	}
}
