/*
 * Exports cost units with their number, description, booking window and one linked production. The
 * mapping and the metadata list the same eight columns in the same order. On the data side, the
 * booking bounds and the last-modified value all go through GetInvariantLongDate. On the metadata
 * side, the two booking bounds are described by CreateDateCsvColumn.
 */
using System;
using System.Globalization;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class CostUnitDataBuilder : CsvDataBuilder<ts_DataCostUnit>, ICsvMetaDataProvider
    {
        public const String FileName = "costunits.csv";
        public const String IdentityColumnName = "CostUnitId";

        /// <summary>
        /// ProductionId exports only the first production of the cost unit: with productions 7 and
        /// 9 in that order, the column gets 7 as a string through GetStringValue. When the
        /// collection is empty, FirstOrDefault returns null and the null-conditional turns the ID
        /// into null, which is what GetStringValue then receives.
        /// </summary>
        protected override Tuple<String, Func<ts_DataCostUnit, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataCostUnit, Object>>[]{
                Tuple.Create<string, Func<ts_DataCostUnit, object>>( IdentityColumnName, (costUnit => costUnit.CostUnitId)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("Number", (costUnit => costUnit.Number)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("Description", (costUnit => costUnit.Description)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("ProductionId", (costUnit => (costUnit.Productions.FirstOrDefault()?.ProductionId).GetStringValue())),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("BookableFrom", (costUnit => costUnit.BookableFrom.GetInvariantLongDate())),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("BookableTo", (costUnit => costUnit.BookableTo.GetInvariantLongDate())),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>( "LastModifiedOn", (data => data.LastModified.GetInvariantLongDate())),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>( "LastModifiedBy", (data => data.UserModified.GetUserName()))
            };
        }

        /// <summary>
        /// Description is the display format. ProductionId is declared Int but has no localized
        /// names and no relation to another file, unlike the ID columns of the cast builder.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var result = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Description",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType( typeof( ts_DataCostUnit_C ), cultures),
                Columns = new[]
                {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn { Name = "Number", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>( a => a.Number, cultures)},
                    new CsvColumn { Name = "Description", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>( a => a.Description, cultures)},
                    new CsvColumn { Name = "ProductionId", DataType = CsvDataType.Int},
                    ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>("BookableFrom", (a => a.BookableFrom), cultures),
                    ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>("BookableTo", (a => a.BookableTo), cultures),
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                }
            };
            return result;
        }
    }
}
