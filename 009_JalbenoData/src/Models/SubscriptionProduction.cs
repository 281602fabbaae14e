/*
 * Refers to a subscription through a required SubscriptionId; it carries no production id, only
 * the Subscription navigation set to null!.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class SubscriptionProduction
{
    public int SubscriptionProductionId { get; set; }

    public int SubscriptionId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Subscription Subscription { get; set; } = null!;
}
