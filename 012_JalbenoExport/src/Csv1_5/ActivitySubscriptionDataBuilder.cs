/*
 * Maps an activity-to-subscription link record to four CSV columns. The first two are the activity
 * id and the subscription id, the latter under the header SeasonSubscriptionId. The last two are
 * the modification date and user, formatted through ExportHelper.GetInvariantLongDate and
 * GetUserName. Only the column array is defined here, and CsvDataBuilder handles the rest.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class ActivitySubscriptionDataBuilder
    : CsvDataBuilder<ts_DataActivitySubscription>
{
    protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
    {
        // Both ids are returned exactly as read and get no null handling or formatting.
        return new Tuple<string, Func<ts_DataActivitySubscription, object>>[]
               {
                   Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                       "ActivityId",
                       data => data.ActivityId
                   ),
                   Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                       "SeasonSubscriptionId",
                       data => data.SubscriptionId
                   ),
                   Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModified
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   )
               };
    }
}
