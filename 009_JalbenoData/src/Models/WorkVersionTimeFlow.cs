/*
 * One named, positioned segment of a work version's time flow, with a duration and an optional
 * note.
 */
using System;

namespace Jalbeno.Data.Models;

public class WorkVersionTimeFlow
{
    public int WorkVersionTimeFlowId { get; set; }

    public int WorkVersionId { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Position and Duration are short, so each holds at most 32767.
    /// </summary>
    public short Position { get; set; }

    public short Duration { get; set; }

    public string? Note { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual WorkVersion WorkVersion { get; set; } = null!;
}
