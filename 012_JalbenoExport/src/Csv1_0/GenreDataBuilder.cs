/*
 * Defines the columns of the genre CSV: each tuple pairs a header name with a function that reads
 * that column's value from a genre. Names, booleans, dates and users are formatted through
 * ExportHelper.
 */
namespace Jalbeno.Export.Csv1_0;

using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

public class GenreDataBuilder : CsvDataBuilder<ts_DataGenre>
{
    protected override Tuple<string, Func<ts_DataGenre, object>>[] InitializeFunctions()
    {
        // Header names do not always match property names: BrancheId is filled from MainGenreId,
        // and IsSpecial is filled from IsSpezialEvent.
        return [
                   new Tuple<string, Func<ts_DataGenre, object>>("GenreId", data => data.GenreId),
                   new Tuple<string, Func<ts_DataGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                   new Tuple<string, Func<ts_DataGenre, object>>("BrancheId", data => data.MainGenreId),
                   new Tuple<string, Func<ts_DataGenre, object>>("IsSpecial", data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
                   new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                   new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
               ];
    }
}
