using System;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>A leave request as the requester files it: the approval configuration (workflow) chosen, the reason, the days and a note.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class RequestAbsentApproval
{
    public RequestAbsentApproval(int configId, ShiftTypeId requestId, DateOnly startDate, FSharpOption<TimeOnly> startDayPart, DateOnly endDate,
        FSharpOption<TimeOnly> endDayPart, FSharpOption<string> comment)
    {
        this.configId = configId; this.requestId = requestId; this.startDate = startDate; this.startDayPart = startDayPart;
        this.endDate = endDate; this.endDayPart = endDayPart; this.comment = comment;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public int configId { get; }
    /// <summary>The reason of the absence (a shift type of the configuration's reason list).</summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)] public ShiftTypeId requestId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public DateOnly startDate { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<TimeOnly> startDayPart { get; }
    [CompilationMapping(SourceConstructFlags.Field, 4)] public DateOnly endDate { get; }
    [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpOption<TimeOnly> endDayPart { get; }
    [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpOption<string> comment { get; }
}
