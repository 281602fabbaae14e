/*
 * Defines the CSV columns for the link between an activity and a season subscription: the two IDs
 * read straight from the record, plus the last-modified date and user.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
    {
        protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
        {
            // SeasonSubscriptionId is read from SubscriptionId, and both ID columns are returned
            // as they are, with no formatting.
            return new[]
                       {
                           Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
                           Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),

                           Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                               "LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                       };
        }
    }
}
