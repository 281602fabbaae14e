/*
 * Turns activity production field records into rows of activityproductionfielddata.csv and
 * describes that file for consumers. InitializeFunctions pairs each column name with a function
 * that reads its value from one record. GetMetaData lists the same five columns, in the same
 * order, with their data types, localized captions and links to other csv files. A column added,
 * renamed or moved in one list has to be changed in the other so the metadata still matches the
 * rows.
 */
using System;
using System.Globalization;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

#region ActivityProductionFieldDataBuilder

/// <summary>
///     Converts <see cref="ts_DataActivityProductionFieldData" /> to csv lines.
/// </summary>
public class ActivityProductionFieldDataBuilder
    : CsvDataBuilder<ts_DataActivityProductionFieldData>, ICsvMetaDataProvider
{
    #region public constants

    /// <summary>
    ///     Stores the filename for the activityproductionfielddata.csv
    /// </summary>
    public const string FileName = "activityproductionfielddata.csv";

    #endregion

    #region overrides CsvDataBuilder

    /// <inheritdoc />
    protected override Tuple<string, Func<ts_DataActivityProductionFieldData, object>>[] InitializeFunctions()
    {
        // Each tuple is a column name and its value selector, in the same order as the Columns in
        // GetMetaData. Value gets the whole record as a method group rather than a single
        // property, so ExportHelper decides what text is written for it. The modification date and
        // user are also passed through ExportHelper instead of being written raw.
        return new[]
        {
            new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("ActivityId",
                fd => fd.ActivityId),
            new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("ProductionFieldTypeId",
                fd => fd.ProductionFieldTypeId),
            new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("Value",
                ExportHelper.GetProductionFieldDataExportValue),
            new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("LastModifiedOn",
                fd => ExportHelper.GetInvariantLongDate(fd.LastModified)),
            new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("LastModifiedBy",
                fd => ExportHelper.GetUserName(fd.UserModified))
        };
    }

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The file caption is localized from the record's id property,
        // ActivityProductionFieldDataId, even though that id is not exported as a column.
        return new CsvFile
        {
            Name = FileName,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a =>
                a.ActivityProductionFieldDataId, cultures),
            Columns = new[]
            {
                new CsvColumn
                {
                    // Int column whose caption comes from the ActivityId property and whose value
                    // links to a row of the activities file.
                    Name = "ActivityId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(
                        a =>
                            a.ActivityId, cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Points ActivityId at the column of the same name in activities.csv.
                            // DisplayFormat names five columns of that file, each in square
                            // brackets and separated by spaces.
                            CsvFile = "activities.csv",
                            Column = "ActivityId",
                            DisplayFormat = "[Date] [StartTime] [ActivityCategoryId] [ProductionId] [StageId]"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "ProductionFieldTypeId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(
                        a =>
                            a.ProductionFieldTypeId, cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Unlike the activity link, this relation has no DisplayFormat. In the
                            // Value column below, the type is String whatever the field type, and
                            // the caption comes from DataValue while the row value comes from
                            // GetProductionFieldDataExportValue.
                            CsvFile = "productionfieldtypes.csv",
                            Column = "ProductionFieldTypeId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "Value",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(
                        a =>
                            a.DataValue, cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            }
        };
    }

    #endregion
}

#endregion
