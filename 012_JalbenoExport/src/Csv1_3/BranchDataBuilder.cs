/*
 * Turns ts_DataMainGenre records into branch CSV rows. MainGenreId is exported under the header
 * BranchId, together with the line-break-converted name and the last-modified date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;
public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
{
    protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
    {
        return
        [
            new("BranchId",data => data.MainGenreId),
            new ("Name", data => data.Name.ConvertLineBreaks()),
            new ("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
            new ("LastModifiedBy", data => data.UserModified.GetUserName())
        ];
    }
}
