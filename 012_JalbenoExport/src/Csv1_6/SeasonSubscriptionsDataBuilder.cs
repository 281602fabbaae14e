/*
 * Defines the seven values exported for each ts_DataSubscription record, drawn from its ids, two
 * names and last-change details, as label and selector pairs for CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
    {
        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            // Labels are shifted against property names: SeasonSubscriptionId reads
            // SubscriptionId, SubscriptionId reads SubscriptionTypeId as SubscriptionsDataBuilder
            // does, ShortName reads Name and Name reads LongName. Size 7 must match the entries.
            return new Tuple<string, Func<ts_DataSubscription, object>>[7]
            {
                new Tuple<string, Func<ts_DataSubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
                new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", data => data.SubscriptionTypeId),
                new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
                new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSubscription, object>>("Name", data => data.LongName.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedBy", data => data.UserModified.GetUserName())
            };
        }
    }
}
