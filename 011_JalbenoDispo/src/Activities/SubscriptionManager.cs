/*
 * Plans performances for subscriptions on one stage within m_period. ScheduleSubscriptions loads
 * the period's dispo activities for the stage into m_activities and works out the usable week
 * count after block periods. It then runs Schedule for each subscription and shows the collected
 * messages in one information box. FindDate walks weeks outward from a Monday, FoundWeekday
 * rotates through the subscription's weekdays, and CheckDate attaches the subscription to an
 * existing activity that day or creates a new one. The ref arguments lastUsedWeekdayIndex and
 * lastActi carry the rotation and spacing state from one call to the next.
 */
namespace Jalbeno.Dispo.Activities;

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

public partial class SubscriptionManager
{
    private readonly Zeitraum m_period;
    private readonly IEnumerable<ts_DataSubscription> m_subscriptions;
    /// <summary>
    /// Null until ScheduleSubscriptions runs; new performances and subscription links are added
    /// here, so Performances shows them.
    /// </summary>
    private ts_DataActivity_C m_activities;
    private readonly Random m_random;
    private int m_weeks;

    public bool AllowMultiSubscritionPerformances { get; set; }

    public List<Zeitraum> BlockPeriods { get; set; }

    public ts_DataActivityType PerformanceType { get; set; }

    public ts_DataLocation Stage { get; set; }

    public ts_DataProduction Production { get; set; }

    public void ScheduleSubscriptions()
    {
        m_activities = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(m_period)
        {
            BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Dispo,
            Stage = Stage,
            Preload = ActivityFilter.PreLoading.Subscriptions
        });

        // Example: a 10-week period with block periods of 2 and 1 weeks leaves 7 weeks; a negative
        // result ends scheduling before any subscription is handled.
        m_weeks = m_period.GetTotalWeeks();
        var sum = BlockPeriods.Sum(n => n.GetTotalWeeks());
        m_weeks -= sum;

        if (m_weeks < 0)
        {
            return;
        }

        var message = string.Empty;

        foreach (ts_DataSubscription sub in m_subscriptions)
        {
            // Results are joined with newlines so that one combined message is shown at the end
            // instead of one per subscription.
            message = message.Add(this.Schedule(sub), "\n");
        }

        if (!message.IsNullOrEmpty())
        {
            Dependency.Resolve<IMessageService>().ShowInformation(message);
        }
    }

    public IList<ts_DataActivity> Performances => m_activities;

    private static IList<DayOfWeek> GetDayOfWeekList(ts_DataSubscription sub)
    {
        IList<DayOfWeek> list = new List<DayOfWeek>();

        // GetValues returns the days in value order, so the list runs from Sunday to Saturday and
        // keeps only the days flagged in WeekDays.
        foreach (var value in Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>())
        {
            if (sub.SubscriptionMain.WeekDays.HasFlag(value.GetDayOfWeekFlagByWeekday()))
            {
                list.Add(value);
            }
        }

        return list;
    }

    private bool FindDate(ts_DataSubscription sub, int weekPeriod, IList<DayOfWeek> weekdays, DateTime monday, ref int lastUsedWeekdayIndex, ref DateTime lastActi)
    {
        // find date for this subscription
        var findNextMonday = false;

        // Weeks are tried alternately backward and forward. With weekPeriod 2 the offsets are 0,
        // +7 and -7 days; with weekPeriod 1 only the given Monday is tried.
        for (var offsetIndex = 0; offsetIndex < weekPeriod;)
        {

            int daysToAdd;

            if (findNextMonday)
            {
                // try a later week
                daysToAdd = offsetIndex * 7;
            }
            else
            {
                // try this or an earlier week
                daysToAdd = offsetIndex * -7;
                // The offset advances only on the backward step, so the next forward step reuses
                // this offset.
                offsetIndex++;
            }

            findNextMonday = !findNextMonday;

            var monday2 = monday.AddDays(daysToAdd);

            // check if monday is fine to plan
            if (!m_period.ContainsDate(monday2))
            {
                continue;
            }

            // Spacing is measured from the candidate Monday, not from the final weekday. With
            // DaysBetween 10, a Monday 7 days after lastActi is skipped.
            if ((monday2.Subtract(lastActi)).TotalDays < sub.SubscriptionMain.DaysBetween)
            {
                continue;
            }

            if (FoundWeekday(sub, monday2, weekdays, ref lastUsedWeekdayIndex, ref lastActi))
            {
                return true;
            }

        }

        return false;
    }

    private bool FoundWeekday(ts_DataSubscription sub, DateTime monday, IList<DayOfWeek> weekdays, ref int lastUsedWeekdayIndex, ref DateTime lastActi)
    {
        foreach (var day in weekdays)
        {
            // Rotation starts after the last used weekday. With 3 weekdays and index 2, the index
            // wraps to 0, and each weekday is tried once per call.
            lastUsedWeekdayIndex++;

            if (lastUsedWeekdayIndex + 1 > weekdays.Count)
            {
                lastUsedWeekdayIndex = 0;
            }

            var date = monday.GetNextWeekday(weekdays[lastUsedWeekdayIndex]);

            if (BlockPeriods.Any(n => n.ContainsDate(date)))
            {
                continue;
            }

            if (CheckDate(sub, new Date(date)))
            {
                // The index stays on the used weekday, so the next call starts with the following
                // one.
                lastActi = date;
                return true;
            }
        }

        return false;
    }

    private bool CheckDate(ts_DataSubscription sub, Date date)
    {
        IList<ts_DataActivity> performances = m_activities.Where(n => n.Date2 == date).ToList();

        // All checks apply except lock state, performance type settings and stage/production
        // settings.
        var checks = ts_DataActivitySubscription.SubscriptionChecks.All;
        checks &= ~ts_DataActivitySubscription.SubscriptionChecks.LockedPerformance;
        checks &= ~ts_DataActivitySubscription.SubscriptionChecks.PerformanceTypeSettings;
        checks &= ~ts_DataActivitySubscription.SubscriptionChecks.StageProductionSettings;

        Jalbeno.DataClasses.Dispo.ts_DataActivity performance;
        if (performances.Count > 0)
        {
            // An existing activity is reused only if it has no subscriptions yet (unless multiple
            // are allowed) and passes every selected check.
            performance = performances.FirstOrDefault(n => (n.Subscriptions.Count == 0 || AllowMultiSubscritionPerformances) && ts_DataActivitySubscription.GetCheckMessages(sub, n, checks).Count == 0);
            if (performance == null)
            {
                // If activities exist that day but none fits, the date is rejected and no new
                // activity is created.
                return false;
            }
        }
        else
        {
            if (ts_DataActivitySubscription.GetDateCheckMessages(sub, date, checks: checks).Count > 0)
            {
                return false;
            }

            performance = m_activities.GetNew();
            performance.Stage = Stage;
            performance.Production = Production;
            performance.ActivityType = PerformanceType;
            performance.ActivityStatus = ts_DataActivityStatus_C.GetDefaultUnconfirmedStatus();
            performance.PrintStartTime = true;

            // Evening takes precedence over Afternoon when both flags are set; a rule with neither
            // gets the 11–13 slot.
            if (sub.SubscriptionMain.TimeOfDayRule == ts_DataSubscriptionType.TimeOfDay.Any ||
                sub.SubscriptionMain.TimeOfDayRule.HasFlag(ts_DataSubscriptionType.TimeOfDay.Evening))
            {
                performance.Start = date.AddHours(20);
                performance.End = date.AddHours(22);
            }
            else if (sub.SubscriptionMain.TimeOfDayRule.HasFlag(ts_DataSubscriptionType.TimeOfDay.Afternoon))
            {
                performance.Start = date.AddHours(15);
                performance.End = date.AddHours(17);
            }
            else
            {
                performance.Start = date.AddHours(11);
                performance.End = date.AddHours(13);
            }
        }

        // A link record ties the subscription to the chosen activity and is added to that
        // activity's Subscriptions.
        var subscription = ts_evt.DataCache.GetDataNew<ts_DataActivitySubscription_C, ts_DataActivitySubscription>();
        subscription.Subscription = sub;
        subscription.Activity = performance;
        performance.Subscriptions.Add(subscription);
        return true;
    }
}
