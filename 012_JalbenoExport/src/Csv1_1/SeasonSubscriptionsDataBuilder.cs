/*
 * Writes one CSV row per ts_DataSubscription, each tied to a season through SeasonId.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
    {
        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            // Header and field names are offset: SeasonSubscriptionId comes from SubscriptionId,
            // SubscriptionId from SubscriptionTypeId, ShortName from Name, and Name from LongName.
            // The SubscriptionId column is therefore read from the same field as the
            // SubscriptionId column of SubscriptionsDataBuilder.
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
}
