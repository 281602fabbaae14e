/*
 * Exports activity production field records as the CSV file activityproductionfielddata.csv and
 * describes that file's layout. InitializeFunctions pairs each column name with a selector that
 * pulls the value out of one record. GetMetaData declares the same four columns with their data
 * types, localized names and links to related files. The column names are written as literals in
 * both methods, so renaming a column means changing both places.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;
    using System.Linq.Expressions;

    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    
    public class ActivityProductionFieldDataBuilder : CsvDataBuilder<ts_DataActivityProductionFieldData>, ICsvMetaDataProvider
    {
        #region Constant declarations
        
        public const string FileName = "activityproductionfielddata.csv";
        
        #endregion

        /// <summary>
        /// The Value entry passes ExportHelper.GetProductionFieldDataExportValue as a method group,
        /// so that helper receives the whole record rather than a single property, unlike the
        /// lambdas around it.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivityProductionFieldData, object>>[] InitializeFunctions()
        {
            return new[]
            {
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("ActivityId", fd => fd.ActivityId),
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("ProductionFieldTypeId", fd => fd.ProductionFieldTypeId),
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("Value", ExportHelper.GetProductionFieldDataExportValue),
                new Tuple<string, Func<ts_DataActivityProductionFieldData, object>>("LastModifiedOn", fd => ExportHelper.GetInvariantLongDate(fd.LastModified))
            };
        }

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's own localized name is taken from the ActivityProductionFieldDataId
            // property, although that identifier is not itself exported as a column.
            return new CsvFile()
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ActivityProductionFieldDataId, cultures),
                Columns = new CsvColumn[]
                {
                    new CsvColumn
                    {
                        // ActivityId is a reference into activities.csv. The relation's
                        // DisplayFormat is a template made of bracketed column names from that
                        // file.
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ActivityId, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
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
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ProductionFieldTypeId, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                // This relation sets only the target file and column, with no
                                // DisplayFormat, unlike the activity relation above.
                                CsvFile = "productionfieldtypes.csv",
                                Column = "ProductionFieldTypeId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "Value",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.DataValue, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                },
            };
        }
    }
}
