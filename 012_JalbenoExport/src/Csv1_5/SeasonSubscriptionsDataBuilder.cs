/*
 * Defines the CSV 1.5 columns for ts_DataSubscription records, which tie a subscription type to a
 * season. The class returns header and extractor pairs for the inherited CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
    {
        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            // There are seven entries (5 + 2). The ids shift by one name: SeasonSubscriptionId
            // reads SubscriptionId, and SubscriptionId reads SubscriptionTypeId, the same property
            // SubscriptionsDataBuilder writes under that header. ShortName reads Name and Name
            // reads LongName, which is also the same mapping as in SubscriptionsDataBuilder.
            return new Tuple<string, Func<ts_DataSubscription, object>>[5 + 2]
            {
                Tuple.Create<string, Func<ts_DataSubscription, object>>("SeasonSubscriptionId", (ts_DataSubscription data) => data.SubscriptionId),
                Tuple.Create<string, Func<ts_DataSubscription, object>>("SubscriptionId", (ts_DataSubscription data) => data.SubscriptionTypeId),
                Tuple.Create<string, Func<ts_DataSubscription, object>>("SeasonId", (ts_DataSubscription data) => data.SeasonId),
                Tuple.Create<string, Func<ts_DataSubscription, object>>("ShortName", (ts_DataSubscription data) => ExportHelper.ConvertLineBreaks(data.Name)),
                Tuple.Create<string, Func<ts_DataSubscription, object>>("Name", (ts_DataSubscription data) => ExportHelper.ConvertLineBreaks(data.LongName)),
                Tuple.Create<string, Func<ts_DataSubscription, object>>("LastModifiedOn", (ts_DataSubscription data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataSubscription, object>>("LastModifiedBy", (ts_DataSubscription data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
