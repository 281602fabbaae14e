/*
 * Exports function records as CSV rows in the 1.7 layout. Each row lists a function with its
 * SubdivisionId, name, sort position and gender-sorting flag, followed by the modification
 * columns.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
{
  /// <summary>
  /// SortByGender is the only boolean column here. It goes through ConvertBoolToString, the same
  /// helper the activity export uses for its print and publish flags. Name and Sort are written as
  /// raw property values, and only the flag, date and user columns go through ExportHelper.
  /// </summary>
  protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
  {
    return
    [
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "FunctionId",
        data => data.FunctionId),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "SubdivisionId",
        data => data.SubdivisionId),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "Name",
        data => data.Name),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "Sort",
        data => data.Sort),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "SortByGender",
        data => ExportHelper.ConvertBoolToString(data.SortByGender)),
      
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.UserModified))
    ];
  }
}
