/*
 * Maps ts_DataSubscriptionType records to five export values for the CsvDataBuilder base: the type
 * id, a short and a long name with line breaks converted, and the last-change date and user.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
{
    protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
    {
        // SubscriptionTypeId is exported as "SubscriptionId", the same name
        // SeasonSubscriptionsDataBuilder uses for that id. Name and LongName become "ShortName"
        // and "Name", so a type with Name "A" and LongName "Alpha" gives "A" and "Alpha".
        return new Tuple<string, Func<ts_DataSubscriptionType, object>>[]
        {
            new Tuple<string, Func<ts_DataSubscriptionType, object>>(
                "SubscriptionId",
                data => data.SubscriptionTypeId),
            new Tuple<string, Func<ts_DataSubscriptionType, object>>(
                "ShortName",
                data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataSubscriptionType, object>>(
                "Name",
                data => ExportHelper.ConvertLineBreaks(data.LongName)),
            new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
            ,
            new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            ,
        };
    }
}
