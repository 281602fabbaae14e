/*
 * Defines the CSV columns that link activities to season subscriptions. Each row pairs an
 * ActivityId with a SubscriptionId, plus the modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
{
    protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataActivitySubscription, object>>[]
        {  
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))

        };
    }
}
