/*
 * Exports cost units as rows of costunits.csv and describes that file's columns.
 * InitializeFunctions reads the id, number and description directly. It takes the production id
 * from the first entry of the cost unit's Productions collection and formats the two booking
 * limits and the modification date through ExportHelper. GetMetaData declares the same columns in
 * the same order. It uses ExportHelper.CreateDateCsvColumn for the booking dates and gives
 * ProductionId an Int type with no labels or relations.
 */
using System;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Extension of <see cref="CsvDataBuilder" />
    /// for <see cref="ts_DataCostUnit" /> - CostUnits.
    /// </summary>
    public class CostUnitDataBuilder : CsvDataBuilder<ts_DataCostUnit>, ICsvMetaDataProvider
    {
        #region Fields

        /// <summary>
        /// File name of Cost Unit file.
        /// </summary>
        public const string FileName = "costunits.csv";

        public const string IdentityColumnName = "CostUnitId";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Only the first production is exported, so a cost unit linked to several productions
        /// keeps just one. For example, Productions holding ids 7 and 9 yields the value for 7. For
        /// an empty collection, FirstOrDefault returns null and the ?. operator passes a null int?
        /// to GetStringValue.
        /// </summary>
        protected override Tuple<string, Func<ts_DataCostUnit, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    IdentityColumnName,
                    costUnit => costUnit.CostUnitId),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "Number",
                    costUnit => costUnit.Number),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "Description",
                    costUnit => costUnit.Description),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "ProductionId",
                    costUnit => ExportHelper.GetStringValue<int>(costUnit.Productions.FirstOrDefault()?.ProductionId)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "BookableFrom",
                    costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableFrom)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "BookableTo",
                    costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableTo)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified))
            };
        }

        /// <summary>
        /// Get the Metadata for CostUnits
        /// </summary>
        /// <param name="cultures">All available cultures</param>
        /// <returns>Metadata as CsvFile</returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // Rows are displayed by their Description column; the file's labels come from the
            // ts_DataCostUnit_C type.
            CsvFile metadata = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Description",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(
                typeof(ts_DataCostUnit_C),
                cultures)
            };

            // ProductionId is declared with neither localized names nor a relation, so unlike the
            // linked id columns elsewhere, the metadata points it to no other file. BookableFrom
            // and BookableTo are built by CreateDateCsvColumn from their column names and property
            // selectors.
            metadata.Columns = new[]
                {
                    new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "Number",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>(
                            a => a.Number,
                            cultures),
                    },
                    new CsvColumn
                    {
                        Name = "Description",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>(
                            a => a.Description,
                            cultures),
                    },
                    new CsvColumn
                    {
                        Name = "ProductionId",
                        DataType = CsvDataType.Int
                    },
                    ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>(
                        "BookableFrom",
                        a => a.BookableFrom,
                        cultures),
                    ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>(
                        "BookableTo",
                        a => a.BookableTo,
                        cultures),
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                };

            return metadata;
        }

        #endregion Methods
    }
}
