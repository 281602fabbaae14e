/*
 * Describes and produces activityproductionfielddata.csv, with one row per production field value
 * recorded against an activity. InitializeFunctions pairs each column header with a function that
 * reads that cell from a ts_DataActivityProductionFieldData record. GetMetaData describes the same
 * four columns for the requested cultures, giving their types and links into activities.csv and
 * productionfieldtypes.csv. Both methods use the same header strings, so renaming a column in one
 * without the other leaves the rows and their description naming different columns.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Export.Csv2_1
{
    public class ActivityProductionFieldDataBuilder : CsvDataBuilder<ts_DataActivityProductionFieldData>, ICsvMetaDataProvider
    {
        public const string FileName = "activityproductionfielddata.csv";

        /// <summary>
        /// The array order is the column order of each row: ActivityId, ProductionFieldTypeId,
        /// Value, LastModifiedOn. The Value cell is not read from a single property;
        /// ExportHelper.GetProductionFieldDataExportValue computes it from the whole record.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivityProductionFieldData, object>>[] InitializeFunctions()
        {
            return new[] {
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("ActivityId", fd=>fd.ActivityId),
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("ProductionFieldTypeId", fd=>fd.ProductionFieldTypeId),
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("Value", ExportHelper.GetProductionFieldDataExportValue),
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("LastModifiedOn", fd=>ExportHelper.GetInvariantLongDate(fd.LastModified)),
            };
        }

        /// <summary>
        /// The cultures parameter is a params array, so a call with no argument passes an empty
        /// array, and every localized name set below is built from that same array.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ActivityProductionFieldDataId, cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // Of the relations declared in these builders, only this one sets a
                        // DisplayFormat, made of bracketed activity field names. The Value column
                        // below is declared String whatever type GetProductionFieldDataExportValue
                        // returns.
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a=>a.ActivityId,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "activities.csv", Column = "ActivityId", DisplayFormat = "[Date] [StartTime] [ActivityCategoryId] [ProductionId] [StageId]" } }
                    },
                    new CsvColumn
                    {
                        Name = "ProductionFieldTypeId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a=>a.ProductionFieldTypeId,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "productionfieldtypes.csv", Column = "ProductionFieldTypeId" } }
                    },
                    new CsvColumn
                    {
                        Name = "Value",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a=>a.DataValue,cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
