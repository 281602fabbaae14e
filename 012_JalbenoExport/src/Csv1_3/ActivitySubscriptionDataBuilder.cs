/*
 * Writes the link between activities and season subscriptions as CSV. Each
 * ts_DataActivitySubscription yields its ActivityId, its SubscriptionId under the header
 * SeasonSubscriptionId, and the usual last-modified date and user columns.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;
public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
{
    protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
    {
        // The id values are returned unformatted as object, so turning them into text is left to
        // the code that consumes these pairs.
        return
        [
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                "ActivityId",
                data => data.ActivityId),

            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                "SeasonSubscriptionId",
                data => data.SubscriptionId),

            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName())
        ];
    }
}
