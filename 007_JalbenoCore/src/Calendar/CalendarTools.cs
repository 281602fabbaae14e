/*
 * Builds an iCalendar document as a list of unfolded lines (calendar header, one VEVENT block per
 * event, closing line), then folds each line, encodes the text once as UTF-8 and writes it to the
 * stream. Values are escaped while the list is built, before folding adds its own line breaks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Framework;

namespace Jalbeno.Core.Calendar
{
    /// <summary>
    /// Writes calendars as iCalendar (RFC 5545): times in UTC, texts escaped, lines folded after 75 octets.
    /// </summary>
    public static class CalendarTools
    {
        private const string JalbenoCategory = "Jalbeno";

        /// <summary>
        /// Writes the calendar to the stream as UTF-8 (without byte order mark); the stream stays open.
        /// </summary>
        public static void ExportCalendarData(Stream stream, ICalendarCreationParameters parameters)
        {
            // CALSCALE defaults to GREGORIAN, and any Method but Request is written as PUBLISH.
            var lines = new List<string>
            {
                "BEGIN:VCALENDAR",
                "VERSION:2.0",
                "PRODID:-//Jalbeno//Jalbeno Calendar//EN",
                "CALSCALE:" + (string.IsNullOrEmpty(parameters.Scale) ? "GREGORIAN" : parameters.Scale),
                "METHOD:" + (parameters.Method == CalendarMethod.Request ? "REQUEST" : "PUBLISH"),
            };
            if (!string.IsNullOrEmpty(parameters.CalendarName)) lines.Add("X-WR-CALNAME:" + Escape(parameters.CalendarName));
            if (!string.IsNullOrEmpty(parameters.CalendarDescription)) lines.Add("X-WR-CALDESC:" + Escape(parameters.CalendarDescription));
            // A set interval goes on two lines, the standard property and the X- variant; 60 gives
            // PT60M on both.
            if (parameters.UpdateInterval is int minutes)
            {
                lines.Add("REFRESH-INTERVAL;VALUE=DURATION:PT" + minutes + "M");
                lines.Add("X-PUBLISHED-TTL:PT" + minutes + "M");
            }

            // Read once, so all events of one export share one DTSTAMP; transparency is likewise
            // one value for all events.
            string stamp = FormatTime(DateTime.UtcNow);
            string transparency = parameters.Transparency == BusyState.Free ? "TRANSPARENT" : "OPAQUE";
            foreach (ICalendarEventData data in parameters.CalendarEvents ?? Enumerable.Empty<ICalendarEventData>())
            {
                lines.Add("BEGIN:VEVENT");
                lines.Add("UID:" + Escape(data.UniqueId));
                lines.Add("DTSTAMP:" + stamp);
                lines.Add("DTSTART:" + FormatTime(data.Start));
                // An end before the start is clamped to the start, giving a zero-length event.
                lines.Add("DTEND:" + FormatTime(data.End < data.Start ? data.Start : data.End));
                lines.Add("SEQUENCE:" + data.Sequence.ToString(CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(data.Summary)) lines.Add("SUMMARY:" + Escape(data.Summary));
                if (!string.IsNullOrEmpty(data.Description)) lines.Add("DESCRIPTION:" + Escape(data.Description));
                if (!string.IsNullOrEmpty(data.Location)) lines.Add("LOCATION:" + Escape(data.Location));
                // Null and empty names are dropped; with none left and no added category, no
                // CATEGORIES line is written.
                var categories = (data.Categories ?? Enumerable.Empty<string>()).Where(c => !string.IsNullOrEmpty(c)).ToList();
                if (parameters.AddJalbenoCategory) categories.Add(JalbenoCategory);
                if (categories.Count > 0) lines.Add("CATEGORIES:" + string.Join(",", categories.Select(Escape)));
                lines.Add("TRANSP:" + transparency);
                lines.Add("END:VEVENT");
            }

            lines.Add("END:VCALENDAR");

            var builder = new StringBuilder();
            foreach (string line in lines)
            {
                Fold(builder, line);
            }

            byte[] bytes = new UTF8Encoding(false).GetBytes(builder.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        /// <summary>Local times (and unspecified ones, taken as local) are written in UTC.</summary>
        private static string FormatTime(DateTime time)
            => (time.Kind == DateTimeKind.Utc ? time : time.ToUniversalTime()).ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);

        /// <summary>
        /// Backslashes are doubled first so later escapes aren't escaped again, and CRLF is
        /// replaced before lone LF and CR so it becomes one \n; null gives an empty value.
        /// </summary>
        private static string Escape(string text)
            => (text ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

        /// <summary>Ends the line with CRLF, continuing it on lines starting with a space after 75 octets (never inside a character).</summary>
        private static void Fold(StringBuilder builder, string line)
        {
            int octets = 0;
            foreach (char c in line)
            {
                int size = Encoding.UTF8.GetByteCount(new[] { c });
                // A lone surrogate would count as a replacement character's three bytes, so each
                // half counts 2 and a pair counts its 4 UTF-8 octets.
                if (char.IsLowSurrogate(c)) size = 2;
                else if (char.IsHighSurrogate(c)) size = 2;
                // No break goes before a low surrogate, keeping pairs whole; the leading space is
                // the new line's first octet, so 80 ASCII characters give 75, then a space and 5.
                if (octets + size > 75 && !char.IsLowSurrogate(c))
                {
                    builder.Append("\r\n ");
                    octets = 1;
                }
                builder.Append(c);
                octets += size;
            }
            builder.Append("\r\n");
        }
    }
}
