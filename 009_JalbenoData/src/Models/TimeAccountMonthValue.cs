/*
 * Ties a contract to a time account through required ids. FromDifferentTimeAccountId is an
 * optional int? that can name a second time account, so both time account navigations point at
 * TimeAccount.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class TimeAccountMonthValue
{
    public int TimeAccountMonthValueId { get; set; }

    public int? FromDifferentTimeAccountId { get; set; }

    public int TimeAccountId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual TimeAccount FromDifferentTimeAccount { get; set; } = null!;

    public virtual TimeAccount TimeAccount { get; set; }

    public virtual Contract Contract { get; set; }
}
