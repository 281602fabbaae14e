/*
 * Exports cost units to costunits.csv and describes the file's layout. InitializeFunctions pairs
 * eight column names with extractors over ts_DataCostUnit, and GetMetaData lists eight matching
 * columns with their types and localized captions. IdentityColumnName is used by both methods.
 * Dates are formatted by GetInvariantLongDate when exported and declared through
 * CreateDateCsvColumn in the metadata. The ProductionId column is the only link to productions
 * and, unlike the id columns in casts.csv, has no Relations entry.
 */
namespace Jalbeno.Export.Csv1_9
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    using Jalbeno.Framework.Guard;

    /// <summary>
    /// Builder for CostUnit-based csv export
    /// <para>
    /// Writes:
    ///   CostUnitId,
    ///   Number,
    ///   Description,
    ///   ProductionId,
    ///   BookableFrom,
    ///   BookableTo,
    ///   LastModifiedOn,
    ///   LastModifiedBy
    /// </para>
    /// </summary>
    public class CostUnitDataBuilder : CsvDataBuilder<ts_DataCostUnit>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The file's name
        /// </summary>
        public const string FileName = "costunits.csv";
        /// <summary>
        /// Written by the first extractor and declared as the first, Int-typed metadata column, so
        /// changing this value renames the column in both places at once.
        /// </summary>
        public const string IdentityColumnName = "CostUnitId";

        /// <summary>
        /// Initializes the functions array.
        /// </summary>
        /// <returns>
        /// The <see cref="Func{T}"/> array.
        /// </returns>
        protected override Tuple<string, Func<ts_DataCostUnit, object>>[] InitializeFunctions()
        {
            // ProductionId exports only the first entry of Productions. With two productions the
            // second is dropped, and with none, FirstOrDefault returns null, ?. gives a null id,
            // and GetStringValue receives null rather than the lookup failing. Productions itself
            // must not be null. Number and Description are returned as stored, without the
            // ConvertLineBreaks step used for contact category names.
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
                    costUnit => ExportHelper.GetStringValue(costUnit.Productions.FirstOrDefault()?.ProductionId)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "BookableFrom",
                    costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableFrom)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "BookableTo",
                    costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableTo)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(((ts_DataClass)data).LastModified)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>(
                    "LastModifiedBy",
                    data => ExportHelper.GetUserName(((ts_DataClass)data).UserModified))
            };
        }

        /// <summary>
        /// Gets the meta information.
        /// </summary>
        /// <param name="cultures">
        /// The cultures.
        /// </param>
        /// <returns>
        /// The <see cref="CsvFile"/>.
        /// </returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // BookableFrom and BookableTo are declared through CreateDateCsvColumn, which takes
            // the column name and a property selector for captions. Number and Description are
            // inline String columns with captions from their properties. ProductionId and the
            // identity column get no localized captions. The file caption comes from
            // ts_DataCostUnit_C, and DisplayFormat shows a cost unit by its Description.
            return new CsvFile
                   {
                       Name = FileName,
                       DisplayFormat = "Description",
                       LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataCostUnit_C), cultures),
                       Columns = new[]
                                 {
                                     new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                     new CsvColumn
                                     {
                                         Name = "Number",
                                         DataType = CsvDataType.String,
                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>(a => a.Number, cultures),
                                     },
                                     new CsvColumn
                                     {
                                         Name = "Description",
                                         DataType = CsvDataType.String,
                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCostUnit>(a => a.Description, cultures)
                                     },
                                     new CsvColumn { Name = "ProductionId", DataType = CsvDataType.Int },
                                     ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>("BookableFrom", a => a.BookableFrom, cultures),
                                     ExportHelper.CreateDateCsvColumn<ts_DataCostUnit>("BookableTo", a => a.BookableTo, cultures),
                                     ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                     ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                 }
                   };
        }
    }
}
