/*
 * Maps each genre to one CSV row by returning header names paired with value selectors for the
 * CsvDataBuilder base. BranchId carries MainGenreId, the id that branch rows are keyed on; the
 * name has its line breaks converted, and the flag, date and user fields go through ExportHelper.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using System;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Export.Csv1_1
{
	public class GenreDataBuilder : CsvDataBuilder<ts_DataGenre>
    {
        /// <summary>
        /// Each tuple pairs a column header with the function that reads its value from a genre.
        /// </summary>
        protected override Tuple<string, Func<ts_DataGenre, object>>[] InitializeFunctions()
        {
            return new[]
				{
					new Tuple < string, Func<ts_DataGenre, object>>("GenreId", data => data.GenreId),
					new Tuple<string, Func<ts_DataGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
					new Tuple<string, Func<ts_DataGenre, object>>("BranchId", data => data.MainGenreId),
					new Tuple<string, Func<ts_DataGenre, object>>("IsSpecial", data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
					new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
					new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
				};
        }
    }
}
