/*
 * Maps activity category records to CSV columns for the Csv1_2 export. Each tuple pairs a column
 * header with a function that reads one value from a ts_DataActivityType, with ExportHelper
 * formatting the text and dates.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2;

public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
{
    protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions() =>
    [
        new("ActivityCategoryId", activityCategory => activityCategory.ActivityTypeId),
        new("Type", activityCategory => activityCategory.Category.ToString("D")),
        new("Name", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
        new("PublishName", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];
}
