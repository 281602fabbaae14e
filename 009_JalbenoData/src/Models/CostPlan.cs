/*
 * Holds a row tied to one OwnerGroup by a required int id and navigation, plus Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CostPlan
{
    public int CostPlanId { get; set; }

    public int OwnerGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }
}
