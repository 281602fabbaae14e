/*
 * Describes the CSV columns for activity categories. The override gives the CsvDataBuilder base a
 * list of header names, each paired with a lambda that reads one value from a ts_DataActivityType
 * record.
 */
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using System;

namespace Jalbeno.Export.Csv1_6;

public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
{
    protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataActivityType, object>>[]
        { 
            Tuple.Create<string, Func<ts_DataActivityType, object>>("ActivityCategoryId", (activityCategory) => activityCategory.ActivityTypeId),
            Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", (activityCategory) => activityCategory.Category.ToString("D")),
            Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", (activityCategory) => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
            Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", (activityCategory) => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
            Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
}
