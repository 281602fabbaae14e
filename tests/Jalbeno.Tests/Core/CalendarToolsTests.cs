/*
 * Exports calendar events as iCalendar text into a memory stream and checks the output: CRLF line
 * ends, escaped semicolons, commas and newlines in texts, UTC times with a Z suffix, folding of
 * lines over 75 bytes, and the TRANSP value taken from the busy state. EventData is a minimal
 * ICalendarEventData with init-only properties and a fixed UniqueId.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Calendar;
using Jalbeno.Framework;
using Xunit;

namespace Jalbeno.Tests.Core;

public class CalendarToolsTests
{
    private sealed class EventData : ICalendarEventData
    {
        public IEnumerable<string> Categories { get; init; }
        public string Description { get; init; }
        public string Summary { get; init; }
        public DateTime Start { get; init; }
        public DateTime End { get; init; }
        public string Location { get; init; }
        public string UniqueId { get; init; } = "Activity1";
        public int Sequence { get; init; }
    }

    /// <summary>
    /// Decoded as UTF-8 so byte counts can be measured again on the resulting string.
    /// </summary>
    private static string Export(CalendarCreationParameters parameters)
    {
        using var stream = new MemoryStream();
        CalendarTools.ExportCalendarData(stream, parameters);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    [Fact]
    public void EventTextsAreEscapedAndTimesWrittenInUtc()
    {
        // Kind Utc, so DTSTART keeps the clock time, 193000Z, and the end three hours later is
        // 223000Z.
        var start = new DateTime(2026, 3, 1, 19, 30, 0, DateTimeKind.Utc);
        string ics = Export(new CalendarCreationParameters
        {
            CalendarEvents = new[] { new EventData { Summary = "Faust; Teil 1, Premiere\nGroße Bühne", Start = start, End = start.AddHours(3) } },
        });

        Assert.StartsWith("BEGIN:VCALENDAR\r\n", ics);
        Assert.Contains("\r\nSUMMARY:Faust\\; Teil 1\\, Premiere\\nGroße Bühne\r\n", ics);
        Assert.Contains("\r\nDTSTART:20260301T193000Z\r\nDTEND:20260301T223000Z\r\n", ics);
        Assert.EndsWith("END:VEVENT\r\nEND:VCALENDAR\r\n", ics);
    }

    [Fact]
    public void LongLinesAreFoldedAfter75Octets()
    {
        // The phrase is 22 characters but 23 bytes, because ü takes two, so twenty copies make 460
        // bytes and must fold over several lines.
        string description = string.Concat(Enumerable.Repeat("Probe mit Orchester ü ", 20));
        string ics = Export(new CalendarCreationParameters
        {
            CalendarEvents = new[] { new EventData { Description = description, Start = DateTime.UtcNow, End = DateTime.UtcNow } },
        });

        // Every physical line, continuation lines included, must be at most 75 UTF-8 bytes; bytes
        // are counted, not characters.
        Assert.All(ics.Split("\r\n"), line => Assert.True(Encoding.UTF8.GetByteCount(line) <= 75, line));
        // Removing CRLF followed by a space undoes the folding; the text has no characters to
        // escape, so it must reappear whole.
        Assert.Contains("DESCRIPTION:" + description, ics.Replace("\r\n ", string.Empty));
    }

    /// <summary>
    /// Free maps to TRANSPARENT, Busy to OPAQUE.
    /// </summary>
    [Theory]
    [InlineData(BusyState.Free, "TRANSP:TRANSPARENT")]
    [InlineData(BusyState.Busy, "TRANSP:OPAQUE")]
    public void TransparencyFollowsTheBusyState(BusyState state, string expected)
    {
        string ics = Export(new CalendarCreationParameters
        {
            Transparency = state,
            CalendarEvents = new[] { new EventData { Start = DateTime.UtcNow, End = DateTime.UtcNow } },
        });

        Assert.Contains("\r\n" + expected + "\r\n", ics);
    }
}
