/*
 * Maps activity type records to CSV rows for the 1.7 column layout: InitializeFunctions hands the
 * CsvDataBuilder base an array in which each entry pairs a column header with a delegate that
 * reads one value from a record.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
{
  /// <summary>
  /// The record's ActivityTypeId is written under the header ActivityCategoryId. Category is
  /// formatted with the "D" specifier, which for an enum or an integer gives the decimal number
  /// rather than a name. Both name columns go through ExportHelper.ConvertLineBreaks.
  /// </summary>
  protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
  {
    return
    [
      Tuple.Create<string, Func<ts_DataActivityType, object>>(
        "ActivityCategoryId",
        activityCategory => activityCategory.ActivityTypeId),
      Tuple.Create<string, Func<ts_DataActivityType, object>>(
        "Type",
        activityCategory => activityCategory.Category.ToString("D")),
      Tuple.Create<string, Func<ts_DataActivityType, object>>(
        "Name",
        activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
      Tuple.Create<string, Func<ts_DataActivityType, object>>(
        "PublishName",
        activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
      Tuple.Create<string, Func<ts_DataActivityType, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      Tuple.Create<string, Func<ts_DataActivityType, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.UserModified))
    ];
  }
}
