/*
 * Exports BuehnenJahrbuch department records as five named values for the 1.4 CSV format: the id,
 * the name, the sort order, and the last-modified date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
  public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
  {
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
    {
      // Name and Sort are returned as stored, so unlike the Branch and activity category names,
      // line breaks in Name are not converted.
      return
        new[]
        {
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("DepartmentId", data => data.DepartmentId),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Name", data => data.Name),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Sort", data => data.Sort),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
  }
}
