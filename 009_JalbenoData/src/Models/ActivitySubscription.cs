using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Join between an activity and a subscription. Both keys are nullable, so a row can exist with
/// either side missing.
/// </summary>
public class ActivitySubscription
{
    /// <summary>
    /// identifier and primary key of the table
    /// </summary>
    public int ActivitySubscriptionId { get; set; }

    public int? SubscriptionId { get; set; }

    public int? ActivityId { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    /// <summary>
    /// Optional because ActivityId is nullable; check for null before use.
    /// </summary>
    public virtual Activity? Activity { get; set; }

    public virtual Subscription? Subscription { get; set; }
}
