/*
 * Defines the CSV 1.5 columns for ts_DataSubscriptionType records, giving each subscription type's
 * id and two names plus audit fields. The class returns the pairs that the inherited
 * CsvDataBuilder consumes.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
    {
        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            // There are five entries (3 + 2). The SubscriptionId header reads SubscriptionTypeId,
            // matching the SubscriptionId column of SeasonSubscriptionsDataBuilder, so rows of the
            // two exports share that value. ShortName reads Name and Name reads LongName, and both
            // go through ConvertLineBreaks.
            return new Tuple<string, Func<ts_DataSubscriptionType, object>>[3 + 2]
            {
                Tuple.Create<string, Func<ts_DataSubscriptionType, object>>("SubscriptionId", (ts_DataSubscriptionType data) => data.SubscriptionTypeId),
                Tuple.Create<string, Func<ts_DataSubscriptionType, object>>("ShortName", (ts_DataSubscriptionType data) => ExportHelper.ConvertLineBreaks(data.Name)),
                Tuple.Create<string, Func<ts_DataSubscriptionType, object>>("Name", (ts_DataSubscriptionType data) => ExportHelper.ConvertLineBreaks(data.LongName)),
                Tuple.Create<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", (ts_DataSubscriptionType data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataSubscriptionType, object>>("LastModifiedBy", (ts_DataSubscriptionType data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
