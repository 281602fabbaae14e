/*
 * Groups a production, a person and an owner group through three required int ids and their
 * navigations; none of the navigations has an initializer, so all of them start null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceObjectBorrowSet
{
    public int ResourceObjectBorrowSetId { get; set; }

    public int ProductionId { get; set; }

    public int PersonId { get; set; }

    public int OwnerGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production Production { get; set; }

    public virtual Person Person { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }
}
