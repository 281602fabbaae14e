/*
 * Links one activity to one subscription as a row of ActivitySubscriptions and checks that link
 * against the subscription's other rows. Both methods load the subscription's rows through
 * ts_DataActivitySubscription_C, filtered by SubscriptionId, and resolve each row's activity, so
 * the results depend on the stored rows of that subscription.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An activity in a subscription (table ActivitySubscriptions).</summary>
    [ts_Table("ActivitySubscriptionId", "ActivitySubscriptions", "ActivitySubscription")]
    public partial class ts_DataActivitySubscription : ts_DataBase
    {
        public int SubscriptionActivityId => Get<int>("ActivitySubscriptionId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int SubscriptionId { get => Get<int>("SubscriptionId"); set => Set("SubscriptionId", value); }
        /// <summary>The number of the subscription the activity belongs to ("zu Abo-Nr.").</summary>
        public int zuAboNr => SubscriptionId;
        /// <summary>
        /// Resolved through the data cache on this row's connection; assigning null stores key 0.
        /// </summary>
        public ts_DataActivity Activity { get => ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, ActivityId); set => ActivityId = value?.ActivityId ?? 0; }
        public ts_DataSubscription Subscription { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSubscription_C, ts_DataSubscription>(SubscriptionId); set => SubscriptionId = value?.SubscriptionId ?? 0; }

        /// <summary>The place of the activity among the subscription's activities, by start (1 for the first).</summary>
        public int GetRunningNumber()
        {
            // A new row has no place yet and yields 0, as does a row whose activity cannot be
            // resolved.
            if (IsNew) return 0;
            // Falls back to the global connection when the row carries none.
            var con = Connection ?? ts_evt.aktConnection;
            var own = Activity;
            if (own == null) return 0;
            // Rows whose activity is not found drop out, so they neither count nor shift the
            // others.
            var activities = System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(new ts_DataActivitySubscription_C(con, new ByColumn("SubscriptionId", SubscriptionId)), n => n.Activity), n => n != null);
            // The own activity is in the list too, so counting starts at 1, and equal starts are
            // ordered by ActivityId. Example: own id 7 at 11:00, others id 5 at 9:00 and id 3 at
            // 11:00 give 3.
            return System.Linq.Enumerable.Count(activities, n => n.Start < own.Start || n.Start == own.Start && n.ActivityId <= own.ActivityId);
        }

        /// <summary>The problems of the entry: another activity of the same subscription on the same day.</summary>
        public System.Collections.Generic.IList<Jalbeno.Framework.Message> GetCheckMessages()
        {
            var result = new System.Collections.Generic.List<Jalbeno.Framework.Message>();
            var own = Activity;
            // Without an activity or a subscription key there is nothing to compare, so the list
            // stays empty.
            if (own == null || SubscriptionId == 0) return result;
            var con = Connection ?? ts_evt.aktConnection;
            // Rows for the same activity are skipped, which excludes this row; only the calendar
            // day of Date counts, and each clash adds one warning.
            foreach (var other in new ts_DataActivitySubscription_C(con, new ByColumn("SubscriptionId", SubscriptionId)))
                if (other.ActivityId != ActivityId && other.Activity is { } a && a.Date.Date == own.Date.Date)
                    result.Add(new Jalbeno.Framework.Message(Jalbeno.Framework.MessageType.Warning, true, $"{Subscription} {a}"));
            return result;
        }
    }
}
