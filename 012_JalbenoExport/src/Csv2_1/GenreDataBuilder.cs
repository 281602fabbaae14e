/*
 * Turns genre records into rows of a CSV export and describes that file's layout for whoever reads
 * the metadata. InitializeFunctions pairs each column name with a function that reads its value
 * from one ts_DataGenre record. GetMetaData declares columns with the same names in the same
 * order, adding types, localized captions and the link to the branches file. Only FileName and
 * IdentityColumnName are shared between the two lists, so a column added, removed or renamed in
 * one has to be changed by hand in the other.
 */
using System;
using System.Globalization;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class GenreDataBuilder : Core.Export.CsvDataBuilder<ts_DataGenre>, Csv.ICsvMetaDataProvider
    {
        /// <summary>
        /// Name given to the exported file in GetMetaData.
        /// </summary>
        public const string FileName = "genres.csv";
        /// <summary>
        /// Used both as the key of the first value function and as the name of the first metadata
        /// column, so changing it here changes both together.
        /// </summary>
        public const string IdentityColumnName = "GenreId";
        
        protected override Tuple<string, Func<ts_DataGenre, object>>[] InitializeFunctions()
        {
            // BranchId is filled from MainGenreId, not from a property of that name, and the
            // metadata links it to the BranchId column of branches.csv. IsSpecial comes from
            // IsSpezialEvent through ConvertBoolToString, and the date goes through
            // GetInvariantLongDate.
            return new Tuple<string, Func<ts_DataGenre, object>>[]
                {
                    new Tuple<string, Func<ts_DataGenre, object>>(IdentityColumnName, data => data.GenreId),
                    new Tuple<string, Func<ts_DataGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataGenre, object>>("BranchId",data => data.MainGenreId),
                    new Tuple<string, Func<ts_DataGenre, object>>("IsSpecial", data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
                    new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedOn",data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                };
        }

        #region ICsvMetaDataProvider Members

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file caption comes from the ts_DataGenre_C type, while the column captions come
            // from properties of ts_DataGenre. The last column is built by the shared helper
            // instead of being spelled out here.
            var result = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = @"Name",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataGenre_C), cultures),
                    Columns = new[]
                        {
                            new CsvColumn
                                {
                                    // The identity column has no LocalizedNames, unlike the other
                                    // spelled-out columns.
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int,
                                },
                            new CsvColumn
                                {
                                    Name = "Name", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.Name, cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "BranchId", 
                                    DataType = CsvDataType.Int,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.MainGenreId, cultures),
                                    Relations = new []{ new CsvRelation{CsvFile = "branches.csv", Column = "BranchId"}},
                                },
                            new CsvColumn
                                {
                                    Name = "IsSpecial",
                                    DataType = CsvDataType.Boolean,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.IsSpezialEvent, cultures),
                                },
                            Csv.ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        }
                };
            return result;
        }

        #endregion
    }
}
