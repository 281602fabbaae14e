/*
 * Maps each ts_DataMainGenre to one CSV row by returning ordered column names and value functions
 * to the base CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>
    /// DataBuilder für Branchen
    /// </summary>
    public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
    {
        /// <summary>
        /// Die Funktionen zur Generierung der zu exportierenden Daten
        /// </summary>
        protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
        {
            // Columns are written in this order. BrancheId takes MainGenreId. The name goes
            // through ConvertLineBreaks, and the modification date and user go through the
            // invariant-date and user-name helpers.
            return new[]
                   {
                       new Tuple<String, Func<ts_DataMainGenre, object>>("BrancheId", data => data.MainGenreId),
                       new Tuple<String, Func<ts_DataMainGenre, object>>("Name", data => data.Name.ConvertLineBreaks()),
                       new Tuple<String, Func<ts_DataMainGenre, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                       new Tuple<String, Func<ts_DataMainGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                   };
        }
    }
}
