/*
 * Exports genre records as genres.csv and describes that file for consumers. InitializeFunctions
 * pairs each CSV column name with a selector that reads or formats one value from a ts_DataGenre
 * row. GetMetaData returns a CsvFile that lists the same five columns with their data types,
 * per-culture captions, and a relation from BranchId to branches.csv. The column names in the two
 * methods have to stay in step, so the identity column name is kept in a shared constant.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;
using System.Globalization;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;
using Jalbeno.Core.Export;

namespace Jalbeno.Export.Csv2_2
{
    public class GenreDataBuilder : CsvDataBuilder<ts_DataGenre>, ICsvMetaDataProvider
    {
        public const string FileName = "genres.csv";
        /// <summary>
        /// Used by both the row selectors and the metadata, so the key column has the same name on
        /// both sides.
        /// </summary>
        public const string IdentityColumnName = "GenreId";

        #region Columns
        protected override Tuple<String, Func<ts_DataGenre, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataGenre, Object>>[]
            {
                new (IdentityColumnName, data => data.GenreId),
                new ("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new ("BranchId", data => data.MainGenreId),
                new ("IsSpecial", data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
                new ("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),

            };
        }
        #endregion

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataGenre_C), cultures),
                Columns = new CsvColumn[]
                {
                    new() { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new()
                    {
                        Name = "Name", DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.Name, cultures)
                    },
                    new()
                    {
                        Name = "BranchId", DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.MainGenreId, cultures),
                        Relations = new []
                        {
                            new CsvRelation{ CsvFile = "branches.csv", Column = "BranchId" }
                        }
                    },
                    new ()
                    {
                        Name = "IsSpecial", DataType = CsvDataType.Boolean,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.IsSpezialEvent, cultures)
                    },

                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            }};

            return file;
        }
    }
}
