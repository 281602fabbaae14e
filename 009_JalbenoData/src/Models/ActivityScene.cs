using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Data.Models;

/// <summary>
/// Scene entry of an activity, positioned by offsets and printed with the chosen start and end
/// formats.
/// </summary>
public class ActivityScene
{
    public int ActivityScenesId { get; set; }

    public int ActivityId { get; set; }

    public int? ScheduledBasicCast { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// StartOffset is required while EndOffset may be null, so a scene can have an open end.
    /// </summary>
    public short StartOffset { get; set; }

    public short? EndOffset { get; set; }

    public bool InAddition { get; set; }

    public string? InstructionNotes { get; set; }

    /// <summary>
    /// Nullable enum alongside ScheduledBasicCast; either one may be absent.
    /// </summary>
    public BasicCastSelection? ScheduledBasicCastFlag { get; set; }

    public PrintStart StartFormatOption { get; set; }

    public PrintEnd EndFormatOption { get; set; }

    public string? PartContent { get; set; }

    public virtual Activity Activity { get; set; } = null!;
}
