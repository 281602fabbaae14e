/*
 * An immutable record for the span of a leave request: start and end day, each with an optional
 * time. Equality, hashing and comparer-based equality all go through Fields, so all four values
 * count. Two periods with the same days but different times are therefore unequal, even though
 * ToString prints them the same.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>The days a leave request covers: first and last day, each optionally from or until a time of day.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Period : IEquatable<Period>, IStructuralEquatable
{
    public Period(DateOnly startDate, FSharpOption<TimeOnly> startDayPart, DateOnly endDate, FSharpOption<TimeOnly> endDayPart)
    {
        this.startDate = startDate; this.startDayPart = startDayPart; this.endDate = endDate; this.endDayPart = endDayPart;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public DateOnly startDate { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<TimeOnly> startDayPart { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public DateOnly endDate { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<TimeOnly> endDayPart { get; }

    /// <summary>
    /// A new array is built on each call. The field order must be the same for both sides of a
    /// comparison.
    /// </summary>
    private object[] Fields => new object[] { startDate, startDayPart, endDate, endDayPart };
    /// <summary>
    /// Prints only the two dates in year-month-day form; the times are left out.
    /// </summary>
    public override string ToString() => $"{startDate:yyyy-MM-dd} - {endDate:yyyy-MM-dd}";
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
    public override int GetHashCode() => Structural.Hash(Fields);
    public bool Equals(Period obj) => obj != null && Structural.Equal(Fields, obj.Fields);
    public bool Equals(object obj, IEqualityComparer comp) => obj is Period p && Structural.Equal(Fields, p.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as Period);
}
