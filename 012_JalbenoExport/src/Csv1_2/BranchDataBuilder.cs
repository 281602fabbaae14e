/*
 * Exports main genre records as Branch rows: BranchId from MainGenreId, the name with line breaks
 * converted, and the last modification date and user.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2;

public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
{
    protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions() =>
    [
        new("BranchId", data => data.MainGenreId),
        new("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];
}
