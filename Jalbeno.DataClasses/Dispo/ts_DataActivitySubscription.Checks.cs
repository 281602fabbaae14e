using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The rules a performance is checked against for a subscription, each over the subscription's activities.</summary>
    public partial class ts_DataActivitySubscription
    {
        /// <summary>The subscription rules to check; All checks every one.</summary>
        [Flags]
        public enum SubscriptionChecks
        {
            None = 0,
            /// <summary>Another activity of the subscription lies fewer than the type's DaysBetween days away.</summary>
            DaysBetween = 1,
            /// <summary>The subscription has another activity of the same production.</summary>
            DoubleProduction = 2,
            /// <summary>The subscription already had the production earlier: names the latest such date.</summary>
            LastPlayedOn = 4,
            /// <summary>The performance is locked (fixed status).</summary>
            LockedPerformance = 8,
            /// <summary>The activity's type is no performance.</summary>
            PerformanceTypeSettings = 16,
            /// <summary>The subscribers' places would pass the stage's MaxSubscribersPercent of its places.</summary>
            StageProductionSettings = 32,
            All = DaysBetween | DoubleProduction | LastPlayedOn | LockedPerformance | PerformanceTypeSettings | StageProductionSettings,
        }

        /// <summary>The problems of putting the activity into the subscription, for the checks asked for.</summary>
        public static IList<Message> GetCheckMessages(ts_DataSubscription subscription, ts_DataActivity activity, SubscriptionChecks checks = SubscriptionChecks.All)
        {
            var result = GetDateCheckMessages(subscription, activity.Date2, activity, checks);
            if (checks.HasFlag(SubscriptionChecks.LockedPerformance) && activity.IsLocked)
                result.Add(new Message(MessageType.Warning, true, $"{subscription}: {activity.Date:d} locked"));
            if (checks.HasFlag(SubscriptionChecks.PerformanceTypeSettings) && activity.ActivityType is { IsPerformance: false } type)
                result.Add(new Message(MessageType.Warning, true, $"{subscription}: {type.PrintName} is no performance"));
            if (checks.HasFlag(SubscriptionChecks.StageProductionSettings) && activity.Stage is { } stage && stage.Plaeze is short places && stage.MaxSubscribersPercent is byte percent)
            {
                var booked = activity.Subscriptions.Where(n => n.SubscriptionId != subscription.SubscriptionId).Sum(n => n.Subscription?.Places ?? 0) + (subscription.Places ?? 0);
                if (booked * 100 > places * percent)
                    result.Add(new Message(MessageType.Warning, true, $"{subscription}: {booked} > {percent}% of {places} ({stage})"));
            }
            return result;
        }

        /// <summary>
        /// The problems of a performance of the subscription on the date: DaysBetween, and (when the activity is given,
        /// it is left out of the comparison) DoubleProduction and LastPlayedOn by its production.
        /// </summary>
        public static IList<Message> GetDateCheckMessages(ts_DataSubscription subscription, Date date, ts_DataActivity activity = null, SubscriptionChecks checks = SubscriptionChecks.All)
        {
            var result = new List<Message>();
            var others = new ts_DataActivitySubscription_C(ts_evt.aktConnection, new ByColumn("SubscriptionId", subscription.SubscriptionId))
                .Where(n => activity == null || n.ActivityId != activity.ActivityId).Select(n => n.Activity).Where(n => n != null).ToList();
            var daysBetween = subscription.SubscriptionMain?.DaysBetween ?? 0;
            if (checks.HasFlag(SubscriptionChecks.DaysBetween))
                foreach (var other in others.Where(n => Math.Abs((n.Date.Date - date.ToDateTime()).TotalDays) < daysBetween))
                    result.Add(new Message(MessageType.Warning, true, $"{subscription}: {other.Date:d} < {daysBetween}"));
            if (activity == null || activity.ProductionId == 0)
                return result;
            var sameProduction = others.Where(n => n.ProductionId == activity.ProductionId).ToList();
            if (checks.HasFlag(SubscriptionChecks.DoubleProduction) && sameProduction.Count > 0)
                result.Add(new Message(MessageType.Warning, true, $"{subscription}: {activity.Title} {string.Join(", ", sameProduction.Select(n => n.Date.ToString("d")))}"));
            if (checks.HasFlag(SubscriptionChecks.LastPlayedOn) && sameProduction.Where(n => n.Start < activity.Start).OrderBy(n => n.Start).LastOrDefault() is { } last)
                result.Add(new Message(MessageType.Information, true, $"{subscription}: {last.Date:d}"));
            return result;
        }
    }
}
