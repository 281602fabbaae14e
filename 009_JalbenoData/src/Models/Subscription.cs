/*
 * Represents a subscription within one season, with an optional type, person count, prices, code
 * and contact person. ActivitySubscriptions and SubscriptionProductions hold the rows that tie it
 * to activities and productions.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class Subscription
{
    public int SubscriptionId { get; set; }

    public int? SubscriptionTypeId { get; set; }

    public string? Name { get; set; }

    public int SeasonId { get; set; }

    public short? PersonCount { get; set; }

    /// <summary>
    /// AboPreis is a nullable float, while PricePercent is a non-nullable double that is 0 on a new
    /// instance.
    /// </summary>
    public float? AboPreis { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? LongName { get; set; }

    public double PricePercent { get; set; }

    public string? Code { get; set; }

    public string? LockoutPeriods { get; set; }

    /// <summary>
    /// ContactPersonId is optional and pairs with the ContactPerson navigation, which is of type
    /// Person.
    /// </summary>
    public int? ContactPersonId { get; set; }

    public virtual ICollection<ActivitySubscription> ActivitySubscriptions { get; set; } = new List<ActivitySubscription>();

    public virtual Person? ContactPerson { get; set; }

    public virtual Season Season { get; set; } = null!;

    public virtual SubscriptionType? SubscriptionType { get; set; }

    public virtual ICollection<SubscriptionProduction> SubscriptionProductions { get; set; } = new List<SubscriptionProduction>();
}
