/*
 * Exports main genre records as CSV "Branch" rows in the 1.7 layout: MainGenreId becomes BranchId,
 * Name passes through ConvertLineBreaks, and the last two columns carry the modification date and
 * user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
{
  protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
  {
    return
    [
      new Tuple<string, Func<ts_DataMainGenre, object>>(
        "BranchId",
        data => data.MainGenreId),
      new Tuple<string, Func<ts_DataMainGenre, object>>(
        "Name",
        data => ExportHelper.ConvertLineBreaks(data.Name)),
      new Tuple<string, Func<ts_DataMainGenre, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      new Tuple<string, Func<ts_DataMainGenre, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.UserModified))
    ];
  }
}
