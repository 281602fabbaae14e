/*
 * Lists the CSV columns for branches, each built from a ts_DataMainGenre record. A row holds its
 * id, its name passed through ConvertLineBreaks, and the modification date and user.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
{
    protected override System.Tuple<string, System.Func<ts_DataMainGenre, object>>[] InitializeFunctions()
    {
        return new System.Tuple<string, System.Func<ts_DataMainGenre, object>>[]{
            new System.Tuple<string, System.Func<ts_DataMainGenre, object>>("BranchId", data => data.MainGenreId),
            new System.Tuple<string, System.Func<ts_DataMainGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
            new System.Tuple<string, System.Func<ts_DataMainGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new System.Tuple<string, System.Func<ts_DataMainGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
}
