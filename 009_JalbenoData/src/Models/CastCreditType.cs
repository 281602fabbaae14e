/*
 * Named type for cast credits, listing the CastCredit rows of this type through CastCredits.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CastCreditType
{
    public int CastCreditTypeId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual ICollection<CastCredit> CastCredits { get; set; } = new List<CastCredit>();
}
