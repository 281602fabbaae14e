/*
 * Exports sale states to salestates.csv. InitializeFunctions maps six column names to lambdas over
 * ts_DataSaleState, and GetMetaData declares the same six columns in the same order with types and
 * localized names. The ShortName and Name column names come from nameof, so renaming those
 * properties renames the exported column and its metadata entry together.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using CsvColumn = Jalbeno.Framework.Csv.MetaData.CsvColumn;
using CsvDataType = Jalbeno.Framework.Csv.MetaData.CsvDataType;
using CsvFile = Jalbeno.Framework.Csv.MetaData.CsvFile;

using System.Globalization;

namespace Jalbeno.Export.Csv1_10;

public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>, ICsvMetaDataProvider
{
    public const string FileName = "salestates.csv";
    /// <summary>
    /// Used as the first column name in both methods, which keeps the identity column consistent
    /// between the rows and the metadata.
    /// </summary>
    public const string IdentityColumnName = "SaleStateId";

    /// <summary>
    /// Tuple.Create with explicit type arguments builds the same pairs as the constructor form the
    /// other builders use. All three text columns pass through ConvertLineBreaks, and InvariantName
    /// takes its value from EnglishName.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
    {
        return new[]
        {
            Tuple.Create<string, Func<ts_DataSaleState, object>>(IdentityColumnName, saleState => saleState.SaleStateId),
            Tuple.Create<string, Func<ts_DataSaleState, object>>(nameof(ts_DataSaleState.ShortName), saleState => ExportHelper.ConvertLineBreaks(saleState.ShortName)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>(nameof(ts_DataSaleState.Name), saleState => ExportHelper.ConvertLineBreaks(saleState.Name)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", saleState => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
        };
    }
    /// <summary>
    /// The file's LocalizedNames come from the ts_DataSaleState_C type. Each text column takes its
    /// names from the property it is filled from, so InvariantName is labelled from EnglishName.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        return new CsvFile
        {
            Name = FileName,
            DisplayFormat = nameof(ts_DataSaleState.Name),
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSaleState_C), cultures),
            Columns = new[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int},
                new CsvColumn { Name = nameof(ts_DataSaleState.ShortName), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.ShortName, cultures) },
                new CsvColumn { Name = nameof(ts_DataSaleState.Name), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.Name, cultures) },
                new CsvColumn { Name = "InvariantName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.EnglishName, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            }
        };
    }
}
