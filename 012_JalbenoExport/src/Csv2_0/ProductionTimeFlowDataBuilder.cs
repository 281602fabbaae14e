/*
 * Turns production time-flow records into rows of productiontimeflows.csv and describes the same
 * file's columns for metadata consumers. InitializeFunctions pairs each column name with a
 * function that reads that cell from one record. GetMetaData declares the matching columns with
 * their types and localized names, and links ProductionId to productions.csv. The constructor flag
 * decides whether durations are written for every row or only for some.
 */
using System;
using System.Globalization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using CsvDataType = System.Tuple<string, System.Func<Jalbeno.DataClasses.Dispo.ts_DataProductionTimeFlow,
    object>>;

namespace Jalbeno.Export.Csv2_0;

public class ProductionTimeFlowDataBuilder : CsvDataBuilder<ts_DataProductionTimeFlow>, ICsvMetaDataProvider
{
    /// <summary>
    /// When true, Duration is written for every record; when false, it is written only for records
    /// whose Production has PublicEndTime set.
    /// </summary>
    private readonly bool m_exportDurationAlways;
    public const string FileName = "productiontimeflows.csv";
    /// <summary>
    /// Used by both the data column and the metadata column, so the identity column is named
    /// identically in both places.
    /// </summary>
    public const string IdentityColumnName = "ProductionTimeFlowId";

    public ProductionTimeFlowDataBuilder(bool exportDurationAlways)
    {
        m_exportDurationAlways = exportDurationAlways;
    }

    protected override CsvDataType[] InitializeFunctions()
    {
        // Some cells are formatted with the invariant culture, and the others are passed through
        // as raw values. IsPause holds the converted boolean only when it is true and an empty
        // string when it is false. For Duration, with the flag false and PublicEndTime false the
        // cell is empty; otherwise a Duration of 90 gives "90". Because && stops at the flag,
        // data.Production is read only when the flag is false, and it must then be non-null.
        var dataType = new[]
        {
            new CsvDataType(IdentityColumnName, data => data.ProductionTimeFlowId),
            new CsvDataType("ProductionId", data => data.ProductionId),
            new CsvDataType("Name", data => ExportHelper.ConvertLineBreaks(data.NameOrContent)),
            new CsvDataType("IsPause", data => data.IsPause ? ExportHelper.ConvertBoolToString(data.IsPause) : string.Empty),
            new CsvDataType("Position", data => data.Position.ToString(CultureInfo.InvariantCulture)),
            new CsvDataType("Duration", data => !m_exportDurationAlways && !data.Production.PublicEndTime ? string.Empty : data.Duration.ToString(CultureInfo.InvariantCulture)),
            new CsvDataType("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
        };
        return dataType;
    }

    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The file's localized names are built from the ProductionTimeFlowId property, and rows
        // are displayed through the Name column.
        var file = new CsvFile
        {
            Name = FileName,
            DisplayFormat = "Name",
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(f => f.ProductionTimeFlowId, cultures)
        };
        
        // These column names repeat the names in InitializeFunctions in the same order, so
        // renaming one side alone leaves the metadata describing a column the data does not carry.
        // The identity column gets no localized names.
        file.Columns = new []
        {
            new CsvColumn
            {
                Name = IdentityColumnName,
                DataType = Framework.Csv.MetaData.CsvDataType.Int
            },
            new CsvColumn
            {
                Name = "ProductionId",
                DataType = Framework.Csv.MetaData.CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.ProductionId, cultures),
                Relations = new []
                {
                    new CsvRelation
                    {
                        // Links ProductionId to the column of the same name in productions.csv;
                        // the file name is a literal here and in RoleDataBuilder.
                        CsvFile = "productions.csv",
                        Column = "ProductionId"
                    }
                }
            },
            new CsvColumn
            {
                Name = "Name",
                DataType = Framework.Csv.MetaData.CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.NameOrContent, cultures)
            },
            new CsvColumn
            {
                Name = "IsPause",
                DataType = Framework.Csv.MetaData.CsvDataType.Boolean,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.IsPause, cultures)
            },
            new CsvColumn
            {
                Name = "Position",
                DataType = Framework.Csv.MetaData.CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Position, cultures)
            },
            new CsvColumn
            {
                Name = "Duration",
                DataType = Framework.Csv.MetaData.CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Duration, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
        };

        return file;
    }
}
