/*
 * Persisted absence configuration row whose settings sit in the Data string, with an active flag
 * and an optional Modules value.
 */
using System;


namespace Jalbeno.Data.Models;

public class AbsenceConfig
{
    public int AbsenceConfigId { get; set; }

    public bool IsActive { get; set; }

    public string Data { get; set; } = null!;

    public int? Modules { get; set; }

    public DateTime Lc { get; set; }

    public DateTime Lm { get; set; }

    public int? Uc { get; set; }

    public int? Um { get; set; }
}
