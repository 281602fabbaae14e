/*
 * Exports subscription types as CSV rows, with one header and selector pair per column over a
 * ts_DataSubscriptionType.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
    {
        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            // SubscriptionId is read from SubscriptionTypeId, the same field
            // SeasonSubscriptionsDataBuilder writes under that header. ShortName comes from Name
            // and Name from LongName, and both pass through ConvertLineBreaks.
            return new[]
                {
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("SubscriptionId", data => data.SubscriptionTypeId),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                };
        }
    }
}
