/*
 * Writes ts_DataBuehnenJahrbuchDepartment records as CSV rows in the 1.7 layout, pairing each
 * header with a delegate that reads one property.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
{
  /// <summary>
  /// Name is returned unchanged here, without the ConvertLineBreaks call that the branch and
  /// activity exports apply to their name columns. Sort is written as the raw property value, and
  /// only the date and user columns go through ExportHelper.
  /// </summary>
  protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
  {
    return
    [
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
        "DepartmentId",
        data => data.DepartmentId),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
        "Name",
        data => data.Name),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
        "Sort",
        data => data.Sort),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.UserModified))
    ];
  }
}
