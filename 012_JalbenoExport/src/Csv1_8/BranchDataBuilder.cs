/*
 * Exports main genre records (ts_DataMainGenre) under the heading Branch. BranchId comes from
 * MainGenreId, the name has its line breaks converted, and the last-modified date and user are
 * added.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_8
{
    public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
    {
        protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
        {
            // new Tuple<...> and Tuple.Create produce the same tuple type here.
            return new[]
                       {
                           new Tuple<string, Func<ts_DataMainGenre, object>>("BranchId", data => data.MainGenreId),
                           new Tuple<string, Func<ts_DataMainGenre, object>>("Name", data => data.Name.ConvertLineBreaks()),

                           new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                           new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                       };
        }
    }
}
