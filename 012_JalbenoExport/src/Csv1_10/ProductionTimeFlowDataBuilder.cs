/*
 * Exports the timed steps of productions to productiontimeflows.csv and supplies the file's
 * schema. InitializeFunctions turns each record into cells: line breaks in the name are converted,
 * the pause flag becomes text through a helper, and Position and Duration are formatted with the
 * invariant culture. GetMetaData declares the same columns with their types, links ProductionId to
 * productions.csv and uses Name as the display format. The identity column name is a public
 * constant shared by both methods.
 */
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System.Linq.Expressions;

namespace Jalbeno.Export.Csv1_10
{
    public class ProductionTimeFlowDataBuilder : CsvDataBuilder<ts_DataProductionTimeFlow>, ICsvMetaDataProvider
    {
        public const string FileName = "productiontimeflows.csv";
        public const string IdentityColumnName = "ProductionTimeFlowId";

        protected override Tuple<string, Func<ts_DataProductionTimeFlow, object>>[] InitializeFunctions()
        {
            // Position and Duration are formatted with CultureInfo.InvariantCulture, so their
            // digits and minus sign do not follow the current thread culture; the metadata still
            // declares both as Int. Name is read from NameOrContent, which is also the property
            // its localized names come from.
            return [
                new(IdentityColumnName, data => data.ProductionTimeFlowId)
                , new("ProductionId", data => data.ProductionId)
                , new("Name", data => ExportHelper.ConvertLineBreaks(data.NameOrContent))
                , new("IsPause", data => ExportHelper.ConvertBoolToString(data.IsPause))
                , new("Position", data => data.Position.ToString(CultureInfo.InvariantCulture))
                , new("Duration", data => data.Duration.ToString(CultureInfo.InvariantCulture))
                , new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
                , new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            ];
        }

        /// <summary>
        /// Each culture passed in is forwarded to the localized-name helpers; when the caller
        /// passes no cultures, the helpers receive an empty array.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column directly, without brackets, so renaming that
            // column means changing this value too.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(f => f.ProductionTimeFlowId, cultures),
                Columns = [
                    new CsvColumn
                    {
                        // As in the field-type file, the identity column has no LocalizedNames.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "ProductionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.ProductionId, cultures),
                        Relations = [
                            new CsvRelation
                            {
                                CsvFile = "productions.csv",
                                Column = "ProductionId"
                            }
                        ]
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.NameOrContent, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "IsPause",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.IsPause, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Position",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Position, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Duration",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Duration, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                ]
            };
        }
    }
}
