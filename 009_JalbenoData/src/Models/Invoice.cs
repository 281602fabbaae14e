/*
 * Ties one row to a Person and an OwnerGroup by required int ids and navigations, and gathers its
 * TravelSteps in a list that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Invoice
{
    public int InvoiceId { get; set; }

    public int PersonId { get; set; }

    public int OwnerGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }

    public virtual ICollection<TravelStep> TravelSteps { get; set; } = new List<TravelStep>();
}
