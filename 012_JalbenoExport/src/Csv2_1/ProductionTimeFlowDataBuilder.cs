/*
 * Turns production time-flow records into rows of productiontimeflows.csv and describes that
 * file's columns for whoever reads the export. InitializeFunctions pairs each header name with a
 * function that reads and formats one value from a record. GetMetaData builds its own column list
 * with data types, localized labels and links to productions.csv. The two lists are written
 * separately, so a column added or renamed in one must be changed in the other by hand. The only
 * state is the duration flag given to the constructor, which decides for each row whether Duration
 * is filled in.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class ProductionTimeFlowDataBuilder : CsvDataBuilder<ts_DataProductionTimeFlow>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Read by the Duration selector on every row; when true, durations are written even for
        /// productions whose end time is not public.
        /// </summary>
        private readonly bool m_exportDurationAlways;

        public const string FileName = "productiontimeflows.csv";

        /// <summary>
        /// Shared by the data header and the metadata so the identity column carries one name in
        /// both.
        /// </summary>
        public const string IdentityColumnName = "ProductionTimeFlowId";

        public ProductionTimeFlowDataBuilder(bool exportDurationAlways)
        {
            m_exportDurationAlways = exportDurationAlways;
        }

        protected override Tuple<string, Func<ts_DataProductionTimeFlow, object>>[] InitializeFunctions()
        {
            // Numbers are formatted with the invariant culture so cells do not vary with the
            // thread culture, and text passes through ConvertLineBreaks. Duration is empty only
            // when the flag is false and Production.PublicEndTime is false; if either is true, a
            // Duration of 90 is written as 90. Because && short-circuits, Production is read only
            // when the flag is false.
            return new[] {
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(IdentityColumnName, (_ => _.ProductionTimeFlowId)),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("Position", (_ => _.Position.ToString(CultureInfo.InvariantCulture))),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("ProductionId", (_ => _.ProductionId)),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("ChildProductionId", (_ => _.ChildProductionId)),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("Name", (_ => ExportHelper.ConvertLineBreaks(_.NameOrContent))),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("SectionName", (_ => ExportHelper.ConvertLineBreaks(_.SectionName))),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("TimeFlowEntryType", (_ => _.ProductionTimeFlowEntryType.ToString())),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("Duration", (_ => !m_exportDurationAlways && !_.Production.PublicEndTime ? string.Empty : _.Duration.ToString(CultureInfo.InvariantCulture))),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("LastModifiedOn", (_ => ExportHelper.GetInvariantLongDate(_.LastModified)))
            };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's own localized names come from the ProductionTimeFlowId property, and
            // DisplayFormat names the Name column.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(f => f.ProductionTimeFlowId, cultures)
            };

            // Both foreign-key columns point at ProductionId in productions.csv, so
            // ChildProductionId is a second reference to a production row. The identity column has
            // neither a localized label nor a relation.
            csvFile.Columns = new[] {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataProductionTimeFlow.ProductionId),
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.ProductionId, cultures),
                    Relations = new[] {
                        new CsvRelation
                        {
                            CsvFile = "productions.csv",
                            Column = nameof(ts_DataProductionTimeFlow.ProductionId)
                        }
                    }
                },
                new CsvColumn
                {
                    Name = nameof(ProductionChild.ChildProductionId),
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(a => a.ChildProductionId, cultures),
                    Relations = new[] {
                        new CsvRelation
                        {
                            CsvFile = "productions.csv",
                            Column = nameof(ts_DataProductionTimeFlow.ProductionId)
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.NameOrContent, cultures)
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataProductionTimeFlow.SectionName),
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.SectionName, cultures)
                },
                new CsvColumn
                {
                    Name = "TimeFlowEntryType",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.ProductionTimeFlowEntryType, cultures)
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataProductionTimeFlow.Position),
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Position, cultures)
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataProductionTimeFlow.Duration),
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Duration, cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };

            return csvFile;
        }
    }
}
