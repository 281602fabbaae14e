/*
 * Exports subscription types with the short Name field in ShortName and LongName in Name, both
 * with line breaks converted, followed by the modification date and user.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_3;

public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
{
    protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions() =>
    [
        new("SubscriptionId", data => data.SubscriptionTypeId),
        new("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
        new("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];
}
