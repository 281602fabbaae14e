/*
 * Exports main genre records under the name "branches", writing them as rows of branches.csv with
 * a BranchId taken from MainGenreId. InitializeFunctions and GetMetaData both use
 * IdentityColumnName for the id column, so that name is defined in a single place. The FileName
 * constant sits at the end of the class, which C# allows for constants used earlier in it.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

/// <summary>
///     Converts <see cref="ts_DataMainGenre" /> to csv lines. This class presents main genres as branches.
/// </summary>
public class BranchDataBuilder : CsvDataBuilder<ts_DataMainGenre>, ICsvMetaDataProvider
{
    #region public constants

    /// <summary>
    ///     Stores the column name for the branch id.
    /// </summary>
    public const string IdentityColumnName = "BranchId";

    #endregion

    #region overrides CsvDataBuilder

    /// <inheritdoc />
    protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions()
    {
        // BranchId carries MainGenreId. Name goes through ConvertLineBreaks before it is written,
        // and the date and user go through ExportHelper like the other builders.
        return new[]
        {
            new Tuple<string, Func<ts_DataMainGenre, object>>(IdentityColumnName, data => data.MainGenreId),
            new Tuple<string, Func<ts_DataMainGenre, object>>("Name",
                data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedOn",
                data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new Tuple<string, Func<ts_DataMainGenre, object>>("LastModifiedBy",
                data => ExportHelper.GetUserName(data.UserModified))
        };
    }

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // DisplayFormat is the bare column name Name, without the square brackets used in relation
        // formats elsewhere. The file caption is localized from the ts_DataMainGenre_C type.
        return new CsvFile
        {
            Name = FileName,
            DisplayFormat = "Name",
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataMainGenre_C), cultures),
            Columns = new[]
            {
                new CsvColumn
                {
                    // The identity column is the only column here without LocalizedNames.
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<ts_DataMainGenre>(a => a.Name, cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            }
        };
    }

    #endregion

    #region public constants

    /// <summary>
    ///     Stores the filename for the branches.csv
    /// </summary>
    public const string FileName = "branches.csv";

    #endregion
}
