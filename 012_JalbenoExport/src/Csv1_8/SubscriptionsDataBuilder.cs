/*
 * Lists the CSV columns for subscription types from ts_DataSubscriptionType. The type id is
 * written as SubscriptionId, Name as ShortName and LongName as Name, both names with line breaks
 * converted, followed by the modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
{
    protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataSubscriptionType, object>>[]
        {
            new("SubscriptionId", data => data.SubscriptionTypeId),
            new("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
            new("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
            new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
        };
    }
}
