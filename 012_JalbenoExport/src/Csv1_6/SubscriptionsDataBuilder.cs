/*
 * Exports ts_DataSubscriptionType records as five values through CsvDataBuilder: the type id, a
 * short and a long name with line breaks converted, and the last-change date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
    {
        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            // SubscriptionId comes from SubscriptionTypeId, the same property
            // SeasonSubscriptionsDataBuilder writes under SubscriptionId, so rows from both
            // builders share those values. ShortName reads Name and Name reads LongName.
            return new Tuple<string, Func<ts_DataSubscriptionType, object>>[5]
            {
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("SubscriptionId", data => data.SubscriptionTypeId),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("ShortName", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("Name", data => data.LongName.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedBy", data => data.UserModified.GetUserName())
            };
        }
    }
}
