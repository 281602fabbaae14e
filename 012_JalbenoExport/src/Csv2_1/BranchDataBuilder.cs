/*
 * Describes the branch export, with one CSV row per ts_DataMainGenre record and the columns
 * BranchId, Name and LastModifiedOn. InitializeFunctions supplies a value getter for each column
 * by name. GetMetaData describes the same three columns, in the same order, with data types and
 * localized captions for the requested cultures. Both lists take their column names from
 * IdentityColumnName and string literals, so a column added to one has to be added to the other.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class BranchDataBuilder
         : CsvDataBuilder<ts_DataMainGenre>, ICsvMetaDataProvider
    {
        public const string FileName = "branches.csv";
        public const string IdentityColumnName = "BranchId";

        /// <summary>
        /// Each tuple pairs a column name with a getter. Name is passed through
        /// ExportHelper.ConvertLineBreaks and the timestamp through GetInvariantLongDate before
        /// being returned as object.
        /// </summary>
        protected override Tuple<string, System.Func<ts_DataMainGenre, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataMainGenre, object>>[]
            {
                new Tuple<string, Func<ts_DataMainGenre, object>>(
                     IdentityColumnName,
                     data => data.MainGenreId
                ),
                new Tuple<string, Func<ts_DataMainGenre, object>>(
                     "Name",
                     data => ExportHelper.ConvertLineBreaks(data.Name)
                ),
                new Tuple<string, Func<ts_DataMainGenre, object>>(
                     "LastModifiedOn",
                     data => ExportHelper.GetInvariantLongDate(data.LastModified)
                )
            };
        }


        /// <summary>
        /// The file's captions come from the ts_DataMainGenre_C type, while the Name column's
        /// captions come from the Name property. The identity column gets no captions.
        /// </summary>
        public Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            CsvFile csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataMainGenre_C), cultures)
            };

            csvFile.Columns = new[]
            {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataMainGenre>(
                        a => a.Name,
                        cultures
                    )
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };

            return csvFile;
        }
    }
}
