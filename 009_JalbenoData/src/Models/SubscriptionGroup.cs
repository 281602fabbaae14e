/*
 * A named grouping of subscription types: SubscriptionTypes holds each SubscriptionType whose
 * SubscriptionGroupId points here, and a type may belong to no group.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class SubscriptionGroup
{
    public int SubscriptionGroupId { get; set; }

    public string? Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<SubscriptionType> SubscriptionTypes { get; set; } = new List<SubscriptionType>();
}
