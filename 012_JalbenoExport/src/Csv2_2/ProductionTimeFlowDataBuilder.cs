/*
 * Turns production time-flow records into rows of productiontimeflows.csv and describes that
 * file's columns for consumers of the export. InitializeFunctions pairs each column name with a
 * function that reads one value from a record. GetMetaData separately lists the same column names
 * with data types, localized headers and links from the two production id columns to
 * productions.csv. The two lists name the same columns in a different order, so a column added,
 * renamed or removed in one must be changed in the other. The constructor flag is the only
 * instance state and is read each time the Duration column is evaluated.
 */
using System;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using static Jalbeno.Export.Csv.ExportHelper;
using static Jalbeno.Framework.Csv.MetaData.CsvDataType;

namespace Jalbeno.Export.Csv2_2
{
    public class ProductionTimeFlowDataBuilder : CsvDataBuilder<ts_DataProductionTimeFlow>, ICsvMetaDataProvider
    {

        /// <summary>
        /// When true, Duration is written for every record; when false, it is written only for
        /// records whose Production has PublicEndTime set.
        /// </summary>
        private readonly bool m_exportDurationAlways;

        public ProductionTimeFlowDataBuilder(bool exportDurationAlways)
        {
            m_exportDurationAlways = exportDurationAlways;
        }

        /// <summary>
        /// Public constants, so relations in other builders can name this file and its key column,
        /// as RoleDataBuilder does with RoleCategoryDataBuilder.
        /// </summary>
        public const string FileName = "productiontimeflows.csv";
        public const string IdentityColumnName = "ProductionTimeFlowId";

        /// <summary>
        /// Each tuple binds a column name to a selector run once per record. The names must match
        /// the Name values of the columns in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataProductionTimeFlow, object>>[] InitializeFunctions()
        {
            // Position and Duration are formatted with the invariant culture, so the text does not
            // depend on the current culture of the machine running the export.
            return new Tuple<string, Func<ts_DataProductionTimeFlow, object>>[]
            {
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>(IdentityColumnName, data => data.ProductionTimeFlowId),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("Position", data => data.Position.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("ProductionId", data => data.ProductionId),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("ChildProductionId", data => data.ChildProductionId),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("Name", data => data.NameOrContent.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("SectionName", data => data.SectionName.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("TimeFlowEntryType", data => data.ProductionTimeFlowEntryType.ToString()),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("Duration", data => 
                {
                    // Example: with the flag false and PublicEndTime false, the cell is empty; if
                    // either one is true, the duration is written. Because of short-circuiting,
                    // data.Production is read only when the flag is false.
                    if (!m_exportDurationAlways && !data.Production.PublicEndTime)
                    {
                        // An empty string keeps the Duration column in the row but leaves its
                        // value blank.
                        return string.Empty;
                    }
                    return data.Duration.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }),
                new Tuple<string, Func<ts_DataProductionTimeFlow, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDateTime()),
            };
        }

        /// <summary>
        /// Each helper receives the same cultures array, so every localized header covers the same
        /// set of cultures. The file-level localized names come from the ProductionTimeFlowId
        /// property.
        /// </summary>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(f => f.ProductionTimeFlowId, cultures),
                Columns = new CsvColumn[]
                {
                    new CsvColumn
                    {
                        // The key column is the only column here without localized names or
                        // relations.
                        Name = IdentityColumnName,
                        DataType = Int,
                    },
                    new CsvColumn
                    {
                        Name = "ProductionId",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.ProductionId, cultures),
                        Relations = new []
                        {
                            new CsvRelation
                            {
                                // This file name and column are literals, unlike RoleDataBuilder's
                                // role-type relation, which uses constants. They must match the
                                // productions file by hand.
                                CsvFile = "productions.csv",
                                Column = "ProductionId",
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "ChildProductionId",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ProductionChild>(a => a.ChildProductionId, cultures),
                        Relations = new []
                        {
                            new CsvRelation
                            {
                                // The child id refers to the same productions.csv key as
                                // ProductionId. Its localized header comes from ProductionChild,
                                // not from the time-flow type.
                                CsvFile = "productions.csv",
                                Column = "ProductionId",
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.NameOrContent, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "SectionName",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.SectionName, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "TimeFlowEntryType",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.ProductionTimeFlowEntryType, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "Position",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Position, cultures),
                    },
                    new CsvColumn 
                    {
                        Name = "Duration",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataProductionTimeFlow>(a => a.Duration, cultures),
                    },
                    CreateLastModifiedOnCsvColumn(cultures),
                },
            };
        }
    }
}
