using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// DataBuilder for producing the CSV-file containing all genres. 
    /// </summary>
    public class GenreDataBuilder :
        CsvDataBuilder<ts_DataGenre>,
        ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the CSV file.
        /// </summary>
        public const string FileName = "genres.csv";

        /// <summary>
        /// The name of the GenreId column.
        /// </summary>
        /// <remarks>
        /// This column is used by other CSV files as reference to the identity column. So changing this 
        /// constant may break other CSV files.
        /// </remarks>
        public const string IdentityColumnName = "GenreId";

        /// <summary>
        /// This method returns a list of functional descriptions for each column. Each function
        /// takes a genre data object and transforms it into a string for the CSV file.
        /// All strings will be put into double-quotes automatically.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// All columns will be exported (including the optional ones).
        /// </remarks>
        protected override Tuple<string, Func<ts_DataGenre, object?>>[] InitializeFunctions()
        {
            // Each tuple pairs a column name with the function that reads the value for that
            // column. The names must match the CsvColumn names in GetMetaData, so a rename here
            // must also be made there. Empty strings in the name or date are passed to the helpers
            // as they are.
            return new[]
            {
                new Tuple<string, Func<ts_DataGenre, object?>>(IdentityColumnName, data => data.GenreId),
                new Tuple<string, Func<ts_DataGenre, object?>>(
                    "Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataGenre, object?>>(
                    "BranchId",
                    data => data.MainGenreId),
                new Tuple<string, Func<ts_DataGenre, object?>>(
                    "IsSpecial",
                    data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
                new Tuple<string, Func<ts_DataGenre, object?>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            };
        }

        /// <summary>
        /// Describes genres.csv for receivers: the column names, data types, localized names and
        /// links to other files. Columns are listed in the same order as InitializeFunctions, so
        /// receivers can match a header to its metadata.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the column that a receiver shows for a genre. BranchId links
            // each genre to the BranchId column of branches.csv. Renaming either side of that link
            // breaks the import on the receiving end.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataGenre_C), cultures),
                Columns = new[]
                {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.Name, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "BranchId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.MainGenreId, cultures),
                        Relations = new[] {new CsvRelation {CsvFile = "branches.csv", Column = "BranchId"}}
                    },
                    new CsvColumn
                    {
                        Name = "IsSpecial",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(
                            a => a.IsSpezialEvent, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
