/*
 * Exports form records as CSV rows in the 1.7 layout. Each row carries a DepartmentId under the
 * same header name that the department export uses for its first column.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>
{
  /// <summary>
  /// Sort is filled from OrderIndex. Name and DisplayName are written as they are, with no
  /// ConvertLineBreaks call. The date and user columns go through GetInvariantLongDate and
  /// GetUserName, as in the other builders.
  /// </summary>
  protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
  {
    return
    [
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "FormId",
        data => data.FormId),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "DepartmentId",
        data => data.DepartmentId),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "Name",
        data => data.Name),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "Sort",
        data => data.OrderIndex),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "DisplayName",
        data => data.DisplayName),

      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.UserModified))
    ];
  }
}
