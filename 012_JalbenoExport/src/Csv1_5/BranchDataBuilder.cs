/*
 * Exports ts_DataMainGenre entries under the Branch headings, with BranchId taken from
 * MainGenreId. Name is passed through ConvertLineBreaks, and the modification date and user go
 * through GetInvariantLongDate and GetUserName. As in the sibling builders, only the
 * header/selector pairs are defined here, and CsvDataBuilder does the rest.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
{
    protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataMainGenre, object>>[]
               {
                   new Tuple<string, Func<ts_DataMainGenre, object>>(
                       "BranchId",
                       data => data.MainGenreId
                   ),
                   new Tuple<string, Func<ts_DataMainGenre, object>>(
                       "Name",
                       // ReSharper disable once ConvertClosureToMethodGroup
                       data => ExportHelper.ConvertLineBreaks(data.Name)
                   ),
                   new Tuple<string, Func<ts_DataMainGenre, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModified
                       )
                   ),
                   new Tuple<string, Func<ts_DataMainGenre, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   )
               };
    }
}
