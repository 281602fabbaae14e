namespace Jalbeno.Dispo.Activities;

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

/// <summary>The constructor and the scheduling of one subscription, whose first-commit half is absent from the tree.</summary>
public partial class SubscriptionManager
{
    public SubscriptionManager(Zeitraum period, IEnumerable<ts_DataSubscription> subscriptions)
    {
        m_period = period;
        m_subscriptions = subscriptions;
        m_random = new Random();
        BlockPeriods = new List<Zeitraum>();
    }

    /// <summary>
    /// Spreads the subscription's CountPerformances evenly over the free weeks of the period (one every
    /// m_weeks / CountPerformances weeks, from a random week of the first such stretch and a random one of its week
    /// days); returns a line naming the performances that found no date, or an empty string.
    /// </summary>
    private string Schedule(ts_DataSubscription sub)
    {
        var count = sub.SubscriptionMain?.CountPerformances ?? 0;
        if (count == 0)
            return string.Empty;

        var weekdays = GetDayOfWeekList(sub);
        var weekPeriod = Math.Max(1, m_weeks / count);
        var monday = m_period.Start.GetFirstDayInWeek().AddDays(7 * m_random.Next(weekPeriod));
        var lastUsedWeekdayIndex = weekdays.Count > 0 ? m_random.Next(weekdays.Count) - 1 : -1;
        var lastActi = DateTime.MinValue;
        var missing = 0;

        for (var i = 0; i < count; i++, monday = monday.AddDays(7 * weekPeriod))
        {
            if (!FindDate(sub, weekPeriod, weekdays, monday, ref lastUsedWeekdayIndex, ref lastActi))
                missing++;
        }

        return missing > 0 ? $"{sub}: {missing}/{count}" : string.Empty;
    }
}
