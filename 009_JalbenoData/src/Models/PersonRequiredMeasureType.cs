using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Ties one Person to a MeasureType under a Contract through three required int ids, each paired
/// with a navigation property, and carries Lm, Um, Lc and Uc.
/// </summary>
public class PersonRequiredMeasureType
{
    public int PersonRequiredMeasureTypeId { get; set; }

    public int PersonId { get; set; }

    public int MeasureTypeId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual MeasureType MeasureType { get; set; }

    public virtual Contract Contract { get; set; }
}
