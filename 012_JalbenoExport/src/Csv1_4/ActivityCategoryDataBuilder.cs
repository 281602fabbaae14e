/*
 * Maps activity category records (ts_DataActivityType) to six named values for the 1.4 CSV export.
 * The values are the id, the category as a number, the name and print name with line breaks
 * converted, and the last-modified date and user. The base CsvDataBuilder receives this mapping
 * through the InitializeFunctions override.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
  // ReSharper disable once InconsistentNaming
  public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
  {
    protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
    {
      // The "D" format in the Type entry writes Category as a decimal digit string rather than as
      // a name.
      return
        new[]
        {
          Tuple.Create<string, Func<ts_DataActivityType, object>>("ActivityCategoryId", activityCategory => activityCategory.ActivityTypeId),
          Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
          Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
          Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
          Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
          Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
  }
}
