/*
 * Works out how many parallel lanes a day-based timeline needs and assigns items to lanes.
 * GetMaxRowCount estimates the lane count from runs of overlapping items. GetSortetPeriods places
 * items in input order, each into the first lane whose day range is still free, using one set of
 * used cells per call that is compared by overlap rather than by equality.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Gantt;

public static class TimelineHelper
{
    /// <summary>
    /// For each item, counts it plus the following items that overlap it, stopping at the first one
    /// that does not, and returns the largest count. A null, empty or single-item list gives 1. For
    /// example, if the first item overlaps the next two and not the fourth, that run gives 3.
    /// </summary>
    public static int GetMaxRowCount(List<IAppointment> appointments)
    {
        if (appointments == null || appointments.Count <= 1)
            return 1;

        var maxRows = 0;

        for (var sourceIndex = 0; sourceIndex < appointments.Count; sourceIndex++)
        {
            var sourcePeriod = GetComparePeriod(appointments[sourceIndex]);
            var currentRows = 1;
            for (var compIndex = (sourceIndex + 1); compIndex < appointments.Count; compIndex++)
            {
                var comparePeriod = GetComparePeriod(appointments[compIndex]);
                var overlaps = sourcePeriod.OverlapsWith(comparePeriod, PeriodComparisonType.OverlapsWith);
                if (!overlaps)
                    break;

                currentRows++;
            }
            maxRows = Math.Max(maxRows, currentRows);
        }
        return maxRows;
    }

    public static int GetMaxRowCount(List<IProductionTask> appointments)
    {
        if (appointments == null || appointments.Count <= 1)
            return 1;

        var maxRows = 0;

        for (var sourceIndex = 0; sourceIndex < appointments.Count; sourceIndex++)
        {
            var sourcePeriod = new DatePeriod(Date.FromDateTime(appointments[sourceIndex].StartDateTime), Date.FromDateTime(appointments[sourceIndex].EndDateTime));
            var currentRows = 1;
            for (var compIndex = (sourceIndex + 1); compIndex < appointments.Count; compIndex++)
            {
                var comparePeriod = new DatePeriod(Date.FromDateTime(appointments[compIndex].StartDateTime), Date.FromDateTime(appointments[compIndex].EndDateTime));
                // Uses the default comparison of OverlapsWith, unlike the appointment overload.
                var overlaps = sourcePeriod.OverlapsWith(comparePeriod);
                if (!overlaps)
                    break;

                currentRows++;
            }
            maxRows = Math.Max(maxRows, currentRows);
        }
        return maxRows;
    }

    /// <summary>
    /// An end at exactly 00:00 moves back one day and the start is cut to its date, so Mon 00:00 to
    /// Wed 00:00 becomes Mon to Tue.
    /// </summary>
    static Zeitraum GetComparePeriod(IAppointment appointment)
    {
        if (appointment.Period.End.Hour != 0 || appointment.Period.End.Minute != 0)
            return appointment.Period;

        // Period looks like one day to long because of midnight (00:00);
        return new Zeitraum(appointment.Start.Date, appointment.End.AddDays(-1));
    }

    static Zeitraum GetComparePeriod(Zeitraum period)
    {
        if (period.End.Hour != 0 || period.End.Minute != 0)
            return period;

        // Period looks like one day to long because of midnight (00:00);
        return new Zeitraum(period.Start.Date, period.End.AddDays(-1));
    }

    public static int GetAppointmentRowIndex(int baseColumnIndex, int maxOffset, int startRow, int endRow, HashSet<Rectangle> usedCellsSet)
    {
        for (var newOffset = 0; newOffset <= maxOffset; newOffset++)
        {
            // The rectangle has zero width and spans the rows. The comparer counts it as taken
            // when it touches a used rectangle in the same column, so items sharing a day collide
            // and items on consecutive days do not.
            var cellRect = new Rectangle(baseColumnIndex + newOffset, startRow, 0, endRow - startRow);

            if (!usedCellsSet.Contains(cellRect))
            {
                usedCellsSet.Add(cellRect);
                return baseColumnIndex + newOffset;
            }
        }

        // Reached when all maxOffset + 1 lanes are taken for these rows.
        throw new Exception("Not enought columns to find a place for the appointment");
    }

    public static List<(int, IAppointment)> GetSortetAppointments(IEnumerable<IAppointment> appointments, int maxRows, Zeitraum period)
    {
        return GetSortetPeriods(appointments.Select(n => new Tuple<Zeitraum, object>(new Zeitraum(n.Start, n.End), n)), maxRows, period)
        .Select(n => (n.Item1, (IAppointment)n.Item2)).ToList();
    }

    public static List<(int, object)> GetSortetPeriods(IEnumerable<Tuple<Zeitraum, object>> appointments, int maxRows, Zeitraum period)
    {
        var result = new List<(int, object)>();
        var usedCells = new HashSet<Rectangle>(new RectangleOverlappingEqualityComparer());

        foreach (var appointmentTuple in appointments)
        {
            var appointment = appointmentTuple.Item1;

            var appointmentPeriod = GetComparePeriod(appointment);
            var overlappingPeriod = appointmentPeriod.GetOverlappingPeriod(period);
            if (overlappingPeriod.HasValue)
            {
                var partPeriod = new Zeitraum(period.Start, overlappingPeriod.Value.Start);
                // Each row is a day count less one: the start row comes from the span between the
                // visible start and the clipped start, and the end row adds the clipped length.
                var startRow = partPeriod.NumDays - 1;
                var endRow = (startRow + overlappingPeriod.Value.NumDays) - 1;
                //add offset 1 for description column
                var offset = GetAppointmentRowIndex(1, maxRows, startRow, endRow, usedCells);
                // Subtracting the base column gives a zero-based lane. Items outside the visible
                // period get no entry.
                result.Add((offset - 1, appointmentTuple.Item2));
            }
        }

        return result;
    }

    sealed class RectangleOverlappingEqualityComparer : IEqualityComparer<Rectangle>
    {
        public bool Equals(Rectangle x, Rectangle y)
        {
            return Rectangle.Intersect(x, y) != Rectangle.Empty;
        }

        public int GetHashCode(Rectangle r)
        {
            // A constant hash puts every rectangle in one bucket, so each lookup falls through to
            // the overlap test in Equals.
            return 1;
        }
    }
}
