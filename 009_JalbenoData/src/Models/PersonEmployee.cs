using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds a row whose only id is PersonId, tied to one Person through its navigation, plus Lm, Um,
/// Lc and Uc.
/// </summary>
public class PersonEmployee
{
    public int PersonId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;
}
