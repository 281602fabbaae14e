/*
 * Exports the links between activities and season subscriptions as ActivityId and
 * SeasonSubscriptionId pairs, plus the modification date and user formatted by ExportHelper.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2;

public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
{
    protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions() =>
    [
        new("ActivityId", data => data.ActivityId),
        new("SeasonSubscriptionId", data => data.SubscriptionId),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];
}
