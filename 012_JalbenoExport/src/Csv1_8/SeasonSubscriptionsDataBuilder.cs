/*
 * Defines the CSV columns for season subscriptions from ts_DataSubscription: its own id, the
 * subscription type it belongs to, its season, the short and long names with line breaks
 * converted, and the modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
{
    protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
    {
        // The names are shifted here. SubscriptionId is written as SeasonSubscriptionId,
        // SubscriptionTypeId as SubscriptionId, Name as ShortName and LongName as Name, the same
        // SubscriptionId, ShortName and Name columns that SubscriptionsDataBuilder writes for the
        // type itself.
        return new[]
        {
            new Tuple<string, Func<ts_DataSubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
            new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", data => data.SubscriptionTypeId),
            new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
            new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataSubscription, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
            new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
        };
    }
}
