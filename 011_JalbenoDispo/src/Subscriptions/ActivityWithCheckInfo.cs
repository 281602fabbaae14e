/*
 * Wraps one activity together with a subscription so it can be shown as a one-line description and
 * the results of that subscription's rule checks. DisplayValue formats the activity.
 * SubscriptionString adds the codes of the other subscriptions that include the activity.
 * CheckInfo runs the static GetCheckInfo with a reduced set of checks. Equality, hashing and
 * ordering follow the wrapped activity.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using static Jalbeno.DataClasses.Dispo.ts_DataActivitySubscription;

namespace Jalbeno.Dispo.Subscriptions;

public class ActivityWithCheckInfo : IComparable
{
    private readonly ts_DataSubscription m_subscription;

    [CanBeNull]
    public ts_DataActivity? Activity { get; }

    public string DisplayValue =>
        Activity is { }
            ? $"{Activity.Date:d}, {Activity.Date:ddd} {Activity.Start:t} {Activity.Title} ({Activity.Stage.ShortName}) {Activity.ActivityType.PrintName}"
            : string.Empty;

    /// <summary>
    /// Appends the codes of every subscription of the activity except m_subscription, joined with
    /// "/". It is empty when there is no activity.
    /// </summary>
    public string SubscriptionString =>
        Activity is { }
            ? DisplayValue + " " +
              Activity.Subscriptions.Where(n => n.Subscription.SubscriptionId !=
                                                m_subscription.SubscriptionId).JoinToString("/",
                  n => n.Subscription.Code)
            : string.Empty;

    public string? CheckInfo
    {
        get
        {
            if (Activity is null)
                return null;
            // Starts from all checks and always removes the double-production check. It also
            // removes the last-played check when LastPlayedOn already holds a text. GetCheckInfo
            // then removes the days-between check as well.
            var checks = ts_DataActivitySubscription.SubscriptionChecks.All;
            if (LastPlayedOn is not null)
                checks &= ~ts_DataActivitySubscription.SubscriptionChecks.LastPlayedOn;
            checks &= ~ts_DataActivitySubscription.SubscriptionChecks.DoubleProduction;
            return LastPlayedOn.Add(GetCheckInfo(m_subscription, Activity, checks), ", ");
        }
    }

    public string? LastPlayedOn { get; set; }

    public static string GetCheckInfo(ts_DataSubscription subscription, ts_DataActivity activity,
        SubscriptionChecks checks = SubscriptionChecks.All)
    {
        if (activity is null)
            return string.Empty;
        // The days-between check is dropped for every caller. Each returned check message
        // contributes its Description, and the descriptions are joined with " / ".
        checks &= ~SubscriptionChecks.DaysBetween;
        return GetCheckMessages(subscription, activity, checks).JoinToString(" / ", n => n.Description!);
    }

    public override string ToString() => DisplayValue;

    public override bool Equals([CanBeNull] object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (GetType() != obj.GetType())
            return false;

        var other = (ActivityWithCheckInfo)obj;
        // Two instances without an activity are equal. Otherwise the result is the activity's own
        // Equals.
        if (other.Activity == null && Activity == null)
            return true;
        if (other.Activity == null && Activity != null)
            return false;
        if (!other.Activity!.Equals(Activity))
            return false;
        return true;
    }

    /// <summary>
    /// Hashes like the activity when there is one, matching Equals. Without one, the subscription's
    /// hash is negated.
    /// </summary>
    [DebuggerStepThrough]
    public override int GetHashCode() =>
        Activity is not null
            ? Activity.GetHashCode()
            : m_subscription.GetHashCode() * -1;

    public int CompareTo(object obj)
    {
        // Instances without an activity, or compared with a non-ActivityWithCheckInfo object, sort
        // after the others. Otherwise the activities' CompareTo decides the order.
        if (Activity is null || obj is not ActivityWithCheckInfo other)
            return 1;
        if (other.Activity is null)
            return -1;
        return Activity.CompareTo(other.Activity);
    }
}
