/*
 * Exports cost units as costunits.csv. InitializeFunctions maps each ts_DataCostUnit to seven
 * values, and GetMetaData describes the same seven columns in the same order. A cost unit can hold
 * several productions, but only the first one's id is written. Booking limits are written as
 * invariant dates, and the modification stamp as an invariant date-time.
 */
using System;
using System.Globalization;
using System.Linq;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;


namespace Jalbeno.Export.Csv2_2
{
    public class CostUnitDataBuilder : CsvDataBuilder<ts_DataCostUnit>, ICsvMetaDataProvider
    {
        public const string FileName = "costunits.csv";

        /// <summary>
        /// Public header name for the key column, used by both the selector list and the metadata.
        /// </summary>
        public const string IdentityColumnName = "CostUnitId";

        /// <summary>
        /// Tuple.Create with explicit type arguments lets each lambda convert to
        /// Func&lt;ts_DataCostUnit, object&gt;. The production header comes from nameof, which
        /// gives "ts_DataProductionId". When Productions is empty, FirstOrDefault returns null and
        /// the ?. operator passes null to ExportHelper.GetStringValue instead of throwing.
        /// </summary>
        protected override Tuple<string, Func<ts_DataCostUnit, object>>[] InitializeFunctions()
            => new[]
            {
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(IdentityColumnName, costUnit => costUnit.CostUnitId),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(nameof(ts_DataCostUnit.Number), costUnit => costUnit.Number),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(nameof(ts_DataCostUnit.Description), costUnit => costUnit.Description),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>($"{nameof(ts_DataProduction)}Id", costUnit => ExportHelper.GetStringValue(costUnit.Productions.FirstOrDefault()?.ProductionId)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(nameof(ts_DataCostUnit.BookableFrom), costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableFrom)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(nameof(ts_DataCostUnit.BookableTo), costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableTo)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),
            };

        /// <summary>
        /// The production column is typed Int but has no relation and no localized names. The two
        /// booking-date columns are built by ExportHelper.CreateDateCsvColumn, which receives both
        /// the header and the property selector.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
            => new CsvFile
            {
                Name = FileName,
                DisplayFormat = nameof(ts_DataCostUnit.Description),
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataCostUnit_C), cultures),
                Columns = new[]
                {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new CsvColumn { Name = nameof(ts_DataCostUnit.Number), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>(a => a.Number, cultures) },
                    new CsvColumn { Name = nameof(ts_DataCostUnit.Description), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>(a => a.Description, cultures) },
                    new CsvColumn { Name = $"{nameof(ts_DataProduction)}Id", DataType = CsvDataType.Int},
                    ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>(nameof(ts_DataCostUnit.BookableFrom), a => a.BookableFrom, cultures),
                    ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>(nameof(ts_DataCostUnit.BookableTo), a => a.BookableTo, cultures),
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
    }
}
