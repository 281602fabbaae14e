/*
 * Describes genre records as a CSV file. One list maps each output column to a function that reads
 * and formats a value from a genre record. A second list describes the same columns with data
 * types, localized names and links to other files. Both lists use the same column names, so adding
 * or renaming a column means changing both.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_9;

public class GenreDataBuilder : CsvDataBuilder<ts_DataGenre>, ICsvMetaDataProvider
{
    public const string FileName = "genres.csv";
    public const string IdentityColumnName = "GenreId";

    /// <summary>
    /// Text passes through ConvertLineBreaks, the flag through ConvertBoolToString and the change
    /// date through GetInvariantLongDate, so values are written in the forms the metadata declares
    /// instead of raw.
    /// </summary>
    protected override Tuple<string, Func<ts_DataGenre, object>>[] InitializeFunctions() => [
        new Tuple<string, Func<ts_DataGenre, object>>(IdentityColumnName, data => data.GenreId),
        new Tuple<string, Func<ts_DataGenre, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
        new Tuple<string, Func<ts_DataGenre, object>>("BranchId", data => data.MainGenreId),
        new Tuple<string, Func<ts_DataGenre, object>>("IsSpecial", data => ExportHelper.ConvertBoolToString(data.IsSpezialEvent)),
        new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new Tuple<string, Func<ts_DataGenre, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];

    /// <summary>
    /// BranchId is filled from MainGenreId and declared as a relation to the BranchId column of
    /// branches.csv. DisplayFormat resolves to the single column name "Name". The identity column
    /// is the only one built here without localized names.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures) => new CsvFile {
        Name = FileName,
        DisplayFormat = nameof(ts_DataGenre.Name),
        LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataGenre_C), cultures),
        Columns = [
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn { 
                Name = nameof(ts_DataGenre.Name), 
                DataType = CsvDataType.String, 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.Name, cultures)
            },
            new CsvColumn {
                Name = "BranchId",
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.MainGenreId, cultures),
                Relations = [ new CsvRelation { CsvFile = "branches.csv", Column = "BranchId" }]
            },
            new CsvColumn { 
                Name = "IsSpecial", 
                DataType = CsvDataType.Boolean,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataGenre>(a => a.IsSpezialEvent, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ]
    };
}
