/*
 * Turns activity production field data records into rows of activityproductionfielddata.csv, and
 * describes that file's columns for a set of cultures. InitializeFunctions pairs each column name
 * with a function that reads that column's value from one ts_DataActivityProductionFieldData
 * record. GetMetaData describes the same four columns by the same names, giving their data types,
 * localized captions and links to other exported files. The Value column is the only one that
 * comes from a shared helper, ExportHelper.GetProductionFieldDataExportValue, rather than from a
 * single property.
 */
using System.Globalization;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Builds results for <seealso cref="ts_DataActivityProductionFieldData"/>.
    /// </summary>
    public class ActivityProductionFieldDataBuilder : CsvDataBuilder<ts_DataActivityProductionFieldData>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file to be used to store export results.
        /// </summary>
        public const string FileName = "activityproductionfielddata.csv";

        /// <inheritdoc />
        protected override System.Tuple<string, System.Func<ts_DataActivityProductionFieldData, object>>[] InitializeFunctions()
        {
            // The names here are the same strings GetMetaData uses as column names, so renaming a
            // column on one side only leaves its values and its description under different names.
            // The modification date goes through GetInvariantLongDateTime rather than being
            // exported as the raw LastModified value.
            return new System.Tuple<string, System.Func<ts_DataActivityProductionFieldData, object>>[]
            {
                new System.Tuple<string, System.Func<ts_DataActivityProductionFieldData, object>>("ActivityId", (fd) => fd.ActivityId),
                new System.Tuple<string, System.Func<ts_DataActivityProductionFieldData, object>>("ProductionFieldTypeId", (fd) => fd.ProductionFieldTypeId),
                new System.Tuple<string, System.Func<ts_DataActivityProductionFieldData, object>>("Value", ExportHelper.GetProductionFieldDataExportValue),
                new System.Tuple<string, System.Func<ts_DataActivityProductionFieldData, object>>("LastModifiedOn", (fd) => ExportHelper.GetInvariantLongDateTime(fd.LastModified))
            };
        }

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's own captions come from the ActivityProductionFieldDataId property, even
            // though no column of that name is exported.
            return new CsvFile()
            {
                Name = FileName,

                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ActivityProductionFieldDataId, cultures),

                // define columns
                Columns = new CsvColumn[]
                {
                    new CsvColumn()
                    {
                        // ActivityId and ProductionFieldTypeId are both declared as Int, and each
                        // carries a relation to the exported file that holds the referenced row.
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,

                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ActivityId, cultures),

                        Relations = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                // DisplayFormat lists the bracketed fields Date, StartTime,
                                // ActivityTypeId, ProductionId and StageId for presenting a linked
                                // activity, instead of showing only its id.
                                CsvFile = "activities.csv",
                                Column = "ActivityId",
                                DisplayFormat = "[Date] [StartTime] [ActivityTypeId] [ProductionId] [StageId]",
                            },
                        },
                    },

                    new CsvColumn()
                    {
                        Name = "ProductionFieldTypeId",
                        DataType = CsvDataType.Int,

                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.ProductionFieldTypeId, cultures),

                        Relations = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                // Unlike the activity link above, this relation sets no
                                // DisplayFormat, only the target file and column.
                                CsvFile = "productionfieldtypes.csv",
                                Column = "ProductionFieldTypeId",
                            },
                        },
                    },

                    new CsvColumn()
                    {
                        Name = "Value",
                        DataType = CsvDataType.String,

                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityProductionFieldData>(a => a.DataValue, cultures),
                    },

                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                },
            };
        }
    }
}
