/*
 * Holds one calendar entry for web calendar output, with a Sequence number computed from the
 * timestamp given to the constructor.
 */
using Jalbeno.Core.Calendar;

namespace Jalbeno.Dispo.WebCalendar;

public class CalendarEventData : ICalendarEventData {
	private readonly DateTime _timestamp;

	public CalendarEventData(DateTime start, DateTime end, string summary, DateTime timestamp, string uniqueId) {
		Start = start;
		End = end;
		Summary = summary;
		_timestamp = timestamp;
		UniqueId = uniqueId;
	}


	public IEnumerable<string> Categories { get; set; }

	public string Description { get; set; }

	public string Summary { get; set; }

	public DateTime Start { get; set; }

	public DateTime End { get; set; }

	public string Location { get; set; }

	public string UniqueId { get; set; }

	public int Sequence => CreateSequenceNumber(_timestamp);

	public static int CreateSequenceNumber(DateTime timestamp) {
		if (timestamp.Year < 2000) {
			timestamp = new DateTime(2000, 1, 1);
		}

		// The int year offset is concatenated as text with the three-digit day of year and the
		// four-digit minute of day. For example, 2023-03-05 10:30 gives "23"+"064"+"0630", which
		// parses to 230640630, and any time before 2000 is clamped to 2000-01-01, which gives
		// "0"+"001"+"0000", or 10000.
		var seq = (timestamp.Year - 2000) + timestamp.DayOfYear.ToString("000") + timestamp.TimeOfDay.TotalMinutes.ToString("0000");
		var result = int.Parse(seq);

		return result;
	}
}
