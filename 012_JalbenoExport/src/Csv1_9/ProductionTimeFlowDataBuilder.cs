/*
 * Turns ts_DataProductionTimeFlow records into rows of productiontimeflows.csv and describes that
 * file's schema. InitializeFunctions pairs each column name with a function that reads the value
 * from one record, converting text, booleans and numbers to export form on the way. GetMetaData
 * lists the same eight columns in the same order, with data types, localized names and a relation
 * to productions.csv, and marks "Name" as the display format.
 */
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9;

public class ProductionTimeFlowDataBuilder : CsvDataBuilder<ts_DataProductionTimeFlow>, ICsvMetaDataProvider
{
    public const string FileName = "productiontimeflows.csv";
    /// <summary>
    /// Named after the ProductionTimeFlowId property via nameof, so renaming the property also
    /// renames the CSV column. The same constant heads both the value functions and the metadata
    /// columns, which keeps the two in step.
    /// </summary>
    public const string IdentityColumnName = nameof(ts_DataProductionTimeFlow.ProductionTimeFlowId);

    /// <summary>
    /// Names and order here must stay matched to Columns in GetMetaData. The "Name" column is a
    /// fixed string filled from NameOrContent after ConvertLineBreaks. IsPause goes through
    /// ConvertBoolToString, although the schema declares it Boolean.
    /// </summary>
    protected override Tuple<string, Func<ts_DataProductionTimeFlow, object>>[] InitializeFunctions()
    {
        // Position and Duration become strings with the invariant culture, so their text does not
        // depend on the culture of the exporting thread. The metadata still declares both as Int.
        return new[]
        {
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                IdentityColumnName,
                data => data.ProductionTimeFlowId
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                nameof(ts_DataProductionTimeFlow.ProductionId),
                data => data.ProductionId
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                "Name",
                data => data.NameOrContent.ConvertLineBreaks()
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                nameof(ts_DataProductionTimeFlow.IsPause),
                data => data.IsPause.ConvertBoolToString()
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                nameof(ts_DataProductionTimeFlow.Position),
                data => data.Position.ToString(CultureInfo.InvariantCulture)
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                nameof(ts_DataProductionTimeFlow.Duration),
                data => data.Duration.ToString(CultureInfo.InvariantCulture)
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()
            ),
            new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName()
            )
        };
    }

    /// <summary>
    /// DisplayFormat names the "Name" column, the one filled from NameOrContent. The file's
    /// localized names come from the ProductionTimeFlowId property.
    /// </summary>
    public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
    {
        var csvFile = new CsvFile
        {
            Name = FileName,
            DisplayFormat = "Name",
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(
                f => f.ProductionTimeFlowId, cultures)
        };

        // The identity column carries only a name and a type, with no localized names or
        // relations. ProductionId points at ProductionId in productions.csv, which links each time
        // flow entry to its production.
        csvFile.Columns = new[]
        {
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn
            {
                Name = nameof(ts_DataProductionTimeFlow.ProductionId),
                DataType = CsvDataType.Int,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(
                        a => a.ProductionId, cultures),
                Relations = new[]
                    { new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" } }
            },
            new CsvColumn
            {
                Name = "Name",
                DataType = CsvDataType.String,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(
                        a => a.NameOrContent, cultures)
            },
            new CsvColumn
            {
                Name = nameof(ts_DataProductionTimeFlow.IsPause),
                DataType = CsvDataType.Boolean,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(
                        a => a.IsPause, cultures)
            },
            new CsvColumn
            {
                Name = nameof(ts_DataProductionTimeFlow.Position),
                DataType = CsvDataType.Int,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(
                        a => a.Position, cultures)
            },
            new CsvColumn
            {
                Name = nameof(ts_DataProductionTimeFlow.Duration),
                DataType = CsvDataType.Int,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(
                        a => a.Duration, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures),
        };
        return csvFile;
    }
}
