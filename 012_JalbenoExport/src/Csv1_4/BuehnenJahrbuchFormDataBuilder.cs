/*
 * Exports BuehnenJahrbuch form records for the 1.4 CSV format. Each record carries the
 * DepartmentId of its department alongside its own id, name, display name and sort value, plus the
 * last-modified date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
  public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>
  {
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
    {
      // The Sort column is taken from OrderIndex, and Name and DisplayName are both written
      // without line-break conversion.
      return
        new[]
        {
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("FormId", data => data.FormId),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("DepartmentId", data => data.DepartmentId),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("Name", data => data.Name),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("Sort", data => data.OrderIndex),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("DisplayName", data => data.DisplayName),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
  }
}
