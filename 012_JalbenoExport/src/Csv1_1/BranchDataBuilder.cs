using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;


namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    /// Exports main genres under the exchange name "Branch": BranchId is taken from MainGenreId.
    /// </summary>
    public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>
    {
        /// <summary>
        /// Initializes all columns that will processed for each <see cref="ts_DataMainGenre"/> to create
        /// the CSV file after the call of <see cref="BuildCsvStream(List{ts_DataMainGenre})"/>
        /// </summary>
        /// <returns></returns>
        protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
        {
            // Line breaks in the name are converted so that a multi-line name cannot split one
            // record across several CSV lines.
            return new Tuple<string, Func<ts_DataMainGenre, object>>[] {
                new Tuple<string, Func<ts_DataMainGenre, object>>("BranchId", (data) => data.MainGenreId),
                new Tuple<string, Func<ts_DataMainGenre, object>>("Name",(data) => ExportHelper.ConvertLineBreaks(data.Name)),                
                new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedOn",(data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedBy",(data) => ExportHelper.GetUserName(data.UserModified)),                
            };
        }
    }
}
