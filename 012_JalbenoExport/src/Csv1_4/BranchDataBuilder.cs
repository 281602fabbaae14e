/*
 * Maps main genre records (ts_DataMainGenre) to the Branch entries of the 1.4 CSV export.
 * MainGenreId becomes BranchId, the name has its line breaks converted, and the last-modified date
 * and user are formatted through ExportHelper.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
  public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
  {
    protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
    {
      // new Tuple is used here instead of Tuple.Create; both produce the same name and function
      // pairs.
      return
        new[]
        {
          new Tuple<string, Func<ts_DataMainGenre, object>>("BranchId", data => data.MainGenreId),
          new Tuple<string, Func<ts_DataMainGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
          new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
          new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
  }
}
