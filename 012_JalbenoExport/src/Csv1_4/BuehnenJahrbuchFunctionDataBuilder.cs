/*
 * Exports BuehnenJahrbuch function records for the 1.4 CSV format. Each record is linked to a
 * subdivision by SubdivisionId and carries a name, a sort value, the SortByGender flag, and the
 * last-modified date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
  public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
  {
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
    {
      // SortByGender is the only boolean here and goes through ConvertBoolToString, as the
      // activity flags do. The ids, Name and Sort are returned as raw objects without any
      // ExportHelper formatting.
      return
        new[]
        {
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("FunctionId", data => data.FunctionId),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SubdivisionId", data => data.SubdivisionId),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Name", data => data.Name),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Sort", data => data.Sort),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SortByGender", data => ExportHelper.ConvertBoolToString(data.SortByGender)),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
          Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
  }
}
