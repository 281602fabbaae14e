/*
 * Combines one activity with an optional list of cast entries, and derives cast time, working
 * time, setup times, creditability and status from those entries. When the list is null, each
 * value falls back to the activity or to false or 0. All other members pass straight through to
 * the activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan;

public class ActivityCastData : IActivity
{

    /// <summary>
    /// When null, every cast-based property below uses the activity's values or returns false or 0.
    /// </summary>
    [CanBeNull]
    private readonly IList<ts_DataCast> m_cast;

    public Zeitraum CastTime
    {
        get
        {
            if (m_cast != null)
            {
                // Spans the earliest cast start to the latest cast end, e.g. entries 10:00–12:00
                // and 11:00–14:00 give 10:00–14:00.
                return new Zeitraum(m_cast.Min(n => n.Start), m_cast.Max(n => n.End));
            }

            return Activity.Period;
        }
    }

    public bool IsCreditable
    {
        get
        {
            if (m_cast == null)
            {
                return false;
            }

            // True as soon as one entry is creditable.
            return m_cast.Any(n => n.IsCreditableValue);
        }
    }

    public Zeitraum WorkingTime
    {
        get
        {
            if (m_cast != null)
            {
                // Same span as CastTime, but built from the offset-adjusted start and end of each
                // entry.
                return new Zeitraum(m_cast.Min(n => n.StartWithOffset), m_cast.Max(n => n.EndWithOffset));
            }

            return Activity.Period;
        }
    }

    public int SetupTimeBeforeStart
    {
        get
        {
            if (m_cast != null)
            {
                // A missing start mask counts as 0, so the smallest value is taken and made
                // positive, e.g. masks -30 and -15 give 30.
                return Math.Abs(m_cast.Min(c => c.StartMaskTimeMinutes.GetValueOrDefault()));
            }
            else
            {
                return 0;
            }
        }
    }

    public int SetupTimeAfterEnd
    {
        get
        {
            if (m_cast != null)
            {
                // Takes the largest end mask as a positive number, e.g. 10 and 20 give 20.
                return Math.Abs(m_cast.Max(c => c.EndMaskTimeMinutes));
            }
            else
            {
                return 0;
            }
        }
    }

    [NotNull]
    public ts_DataActivity Activity { get; }

    [NotNull]
    public ts_DataPerson Person { get; }

    [NotNull]
    public IList<ts_DataRole> Roles { get; }

    public IList<Jalbeno.Dispo.Cast.FeeCastItems> Fees { get; set; }

    [CanBeNull]
    public IList<ts_DataCast> Cast => m_cast;

    public int ProductionId => Activity.ProductionId;

    public ts_DataActivityType ActivityType => Activity.ActivityType;

    public ts_DataActivityStatus ActivityStatus
    {
        get
        {
            if (m_cast != null)
            {
                // Only when every entry is canceled does the default cancel status replace the
                // activity's own status.
                if (m_cast.All(n => n.IsCanceled))
                {
                    return ts_DataActivityStatus_C.GetDefaultCancelStatus();
                }
            }

            return Activity.ActivityStatus;
        }
    }

    public ts_DataProduction Production => Activity.Production;

    public ts_DataLocation Stage => Activity.Stage;

    public int ActivityId => Activity.ActivityId;

    public BackAndForeColor SubscriptionColors => Activity.SubscriptionColors;

    public IEnumerable<object> RoleCastOrNns { get; internal set; }
}
