/*
 * Builds seven CSV columns for ts_DataSubscription records, each of which ties a subscription type
 * to a season. The columns are emitted in this order: two ids, the season id, two text names
 * passed through ConvertLineBreaks, and the modification date and user.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;


namespace Jalbeno.Export.Csv1_4
{
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
    {
        override protected Tuple<String, Func<ts_DataSubscription, Object>>[] InitializeFunctions()
        {
            // Header names are offset from property names: SeasonSubscriptionId reads
            // SubscriptionId, SubscriptionId reads SubscriptionTypeId, ShortName reads Name and
            // Name reads LongName. SubscriptionsDataBuilder writes the same SubscriptionTypeId
            // property into its own SubscriptionId column.
            return new[]
            {
                // E1
                new Tuple<String, Func<ts_DataSubscription, object>>("SeasonSubscriptionId",
                    data => data.SubscriptionId),
           
                // E2
                new Tuple<String, Func<ts_DataSubscription, object>>("SubscriptionId",
                    data => data.SubscriptionTypeId),

                // E3
                new Tuple<String, Func<ts_DataSubscription, object>>("SeasonId",
                    data => data.SeasonId),

                // E4
                new Tuple<String, Func<ts_DataSubscription, object>>("ShortName",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
     
                // E5
                new Tuple<String, Func<ts_DataSubscription, object>>("Name", 
                    data => ExportHelper.ConvertLineBreaks(data.LongName)),

                // E6
                new Tuple<String, Func<ts_DataSubscription, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),

                // E7
                new Tuple<String, Func<ts_DataSubscription, object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }

}
