/*
 * Exports genre records as genres.csv and describes that file's layout. InitializeFunctions
 * overrides a hook of the base CsvDataBuilder<ts_DataGenre> and builds a table that pairs each
 * output column name with a function reading and formatting one value of a ts_DataGenre.
 * GetMetaData, the ICsvMetaDataProvider side, describes the same six column names with data types,
 * captions localized for the requested cultures, and a link from BranchId into branches.csv. Only
 * matching strings tie the two lists together, so adding or renaming a column means editing both
 * methods.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class GenreDataBuilder : CsvDataBuilder<ts_DataGenre>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Used as CsvFile.Name in GetMetaData; CsvRelation entries name their target file by this
        /// kind of string, as the branches.csv link below does.
        /// </summary>
        public const string FileName = "genres.csv";
        /// <summary>
        /// Shared by the first extractor and the first metadata column, so the key column is
        /// spelled the same in rows and in the description.
        /// </summary>
        public const string IdentityColumnName = "GenreId";

        /// <summary>
        /// Each returned tuple is a column name plus a function that maps one genre to that cell's
        /// value, boxed as object.
        /// </summary>
        protected override Tuple<string, Func<ts_DataGenre, object>>[] InitializeFunctions()
        {
            // Ids go out as raw ints, while text, flags, dates and users pass through
            // ExportHelper; BranchId is filled from MainGenreId and IsSpecial from IsSpezialEvent.
            var result = new[]
                {
                                            new Tuple<string, Func<ts_DataGenre, object>>(IdentityColumnName, data => data.GenreId),
                                            new Tuple<string, Func<ts_DataGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                                            new Tuple<string, Func<ts_DataGenre, object>>("BranchId", data => data.MainGenreId),
                                            new Tuple<string, Func<ts_DataGenre, object>>("IsSpecial", data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
                                            new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                                            new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                                        };
            return result;
        }

        /// <summary>
        /// Builds a new description on each call; cultures is a params array, so callers may pass
        /// none, and every localized caption below comes from that same array.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var genre = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataGenre_C), cultures),
                Columns = new[]
                                                    {
                                                        new CsvColumn
                                                            {
                                                                // The identity column sets no LocalizedNames, unlike
                                                                // the other columns built here.
                                                                Name = IdentityColumnName,
                                                                DataType = CsvDataType.Int
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "Name",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.Name, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "BranchId",
                                                                DataType = CsvDataType.Int,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.MainGenreId, cultures),
                                                                Relations = new[]
                                                                    {
                                                                        new CsvRelation
                                                                            {
                                                                                // Declares that BranchId values refer to the
                                                                                // BranchId column of branches.csv; the target is a
                                                                                // literal rather than a constant, so it must match
                                                                                // the name that file is described under.
                                                                                CsvFile = "branches.csv",
                                                                                Column = "BranchId",
                                                                            },
                                                                    }
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "IsSpecial",
                                                                DataType = CsvDataType.Boolean,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.IsSpezialEvent, cultures),
                                                            },
                                                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                                        ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                                                    },
            };

            return genre;
        }
    }
}
