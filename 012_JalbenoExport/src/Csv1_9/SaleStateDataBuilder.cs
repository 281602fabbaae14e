/*
 * Exports sale states to salestates.csv and describes its columns. InitializeFunctions supplies
 * one name-and-selector pair per column and passes every text field through
 * ExportHelper.ConvertLineBreaks. GetMetaData lists the same columns with their types and
 * localized display names. Unlike the other builders here, the selector array is built with
 * Tuple.Create, which yields the same Tuple instances as the constructor form.
 */
namespace Jalbeno.Export.Csv1_9;

using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>, ICsvMetaDataProvider
{
    public const string FileName = "salestates.csv";
    public const string IdentityColumnName = nameof(ts_DataSaleState.SaleStateId);

    /// <summary>
    /// EnglishName is exported under the literal column InvariantName, so the CSV header stays put
    /// if that property is renamed; ShortName and Name use nameof and follow any rename.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
    {
        return
        [
            Tuple.Create<string, Func<ts_DataSaleState, object>>(IdentityColumnName, saleState => saleState.SaleStateId),
            Tuple.Create<string, Func<ts_DataSaleState, object>>(nameof(ts_DataSaleState.ShortName), saleState => ExportHelper.ConvertLineBreaks(saleState.ShortName)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>(nameof(ts_DataSaleState.Name), saleState => ExportHelper.ConvertLineBreaks(saleState.Name)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", saleState => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        ];
    }

    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The file's localized names come from the type ts_DataSaleState_C rather than from a
        // property, and DisplayFormat points at the Name column.
        CsvFile metaData = new()
        {
            Name = FileName,
            DisplayFormat = nameof(ts_DataSaleState.Name),
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSaleState_C), cultures)
        };

        // Every column here is a plain value, and none declares a CsvRelation.
        metaData.Columns = [
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn
            {
                Name = nameof(ts_DataSaleState.ShortName),
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.ShortName, cultures)
            },
            new CsvColumn
            {
                Name = nameof(ts_DataSaleState.Name),
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.Name, cultures)
            },
            new CsvColumn
            {
                Name = "InvariantName",
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.EnglishName, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ];

        return metaData;
    }
}
