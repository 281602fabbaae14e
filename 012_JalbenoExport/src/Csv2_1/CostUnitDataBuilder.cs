/*
 * Describes the cost units CSV file, with one row per ts_DataCostUnit holding its id, number,
 * description, a production id, a bookable date range and a modification date. InitializeFunctions
 * maps each column name to a value selector, and GetMetaData describes the columns, their types
 * and localized headers. IdentityColumnName is the one name string both parts share through a
 * constant; the rest are repeated as literals.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using csv2CsvFile = Jalbeno.Framework.Csv.MetaData.CsvFile;

namespace Jalbeno.Export.Csv2_1
{
    public class CostUnitDataBuilder : CsvDataBuilder<ts_DataCostUnit>, ICsvMetaDataProvider
    {
        public const string FileName = "costunits.csv";
        public const string IdentityColumnName = "CostUnitId";

        /// <summary>
        /// Tuple.Create with explicit type arguments builds the same tuple type as new Tuple in the
        /// other builders.
        /// </summary>
        protected override Tuple<string, Func<ts_DataCostUnit, object>>[] InitializeFunctions()
        {
            // Only the first entry of Productions is exported. When the collection is empty,
            // FirstOrDefault yields null and the ?. operator passes a null id to
            // ExportHelper.GetStringValue. BookableFrom and BookableTo go through
            // GetInvariantLongDate like LastModified.
            return new[]
                {
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>(IdentityColumnName,
                        costUnit => costUnit.CostUnitId),
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>("Number", costUnit => costUnit.Number),
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>("Description",
                        costUnit => costUnit.Description),
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>("ProductionId",
                        costUnit => ExportHelper.GetStringValue(costUnit.Productions.FirstOrDefault()?.ProductionId)),
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>("BookableFrom",
                        costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableFrom)),
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>("BookableTo",
                        costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableTo)),
                    Tuple.Create<string, Func<ts_DataCostUnit, object>>("LastModifiedOn",
                        data => ExportHelper.GetInvariantLongDate(data.LastModified))
                };
        }

        /// <summary>
        /// As in most builders, DisplayFormat here is the bare column name, which names the column.
        /// </summary>
        public csv2CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var dataDescriptor = new csv2CsvFile
            {
                Name = FileName,
                DisplayFormat = "Description",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataCostUnit_C), cultures),
            };

            // BookableFrom and BookableTo use ExportHelper.CreateDateCsvColumn, which takes the
            // column name and a property selector for the localized names. ProductionId is
            // declared as a plain Int column with no relation and no localized names.
            dataDescriptor.Columns = new[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int, },
                new CsvColumn
                {
                    Name = "Number", DataType = CsvDataType.String,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty((ts_DataCostUnit a) => a.Number, cultures)
                },
                new CsvColumn
                {
                    Name = "Description", DataType = CsvDataType.String,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty((ts_DataCostUnit a) => a.Description,
                            cultures)
                },
                new CsvColumn { Name = "ProductionId", DataType = CsvDataType.Int },
                ExportHelper.CreateDateCsvColumn("BookableFrom", (ts_DataCostUnit a) => a.BookableFrom, cultures),
                ExportHelper.CreateDateCsvColumn("BookableTo", (ts_DataCostUnit a) => a.BookableTo, cultures),
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),

            };

            return dataDescriptor;
        }
    }
}
