/*
 * Describes how sale-state records become rows of salestates.csv and what metadata describes that
 * file. InitializeFunctions pairs each export column name with a function that reads its value
 * from a ts_DataSaleState. GetMetaData builds the matching CsvFile description, with column types
 * and localized names for the requested cultures. Both methods use the shared FileName and
 * IdentityColumnName constants, which other builders can reference as relation targets.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Creates CSVData for all SaleStates
    /// </summary>
    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>,ICsvMetaDataProvider
    {
        /// <summary>
		/// Dateiname
        /// </summary>
        public const string FileName = "salestates.csv";
        /// <summary>
		/// Name der Export-Spalte für den Datensatzschlüssel
        /// </summary>
        public const string IdentityColumnName = "SaleStateId";

        #region Overrides of ExportDataBuilder<SaleState>

        /// <summary>
        /// Each tuple is a column name plus an extractor. The id is exported as is, the three text
        /// fields pass through ExportHelper.ConvertLineBreaks, and LastModified goes through
        /// ExportHelper.GetInvariantLongDate.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
        {
            // The InvariantName column is filled from EnglishName, not from a property of that
            // name, so a rename on either side means checking the other.
            return new[]
                   {
                       Tuple.Create<string, Func<ts_DataSaleState, object>>(IdentityColumnName,saleState=>saleState.SaleStateId),
                       Tuple.Create<string, Func<ts_DataSaleState, object>>("ShortName",saleState=>ExportHelper.ConvertLineBreaks(saleState.ShortName)),
                       Tuple.Create<string, Func<ts_DataSaleState, object>>("Name",saleState=>ExportHelper.ConvertLineBreaks(saleState.Name)),
                       Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName",saleState=>ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
                       Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified))
                   };
        }

        #endregion

        #region Implementation of ICsvMetaDataProvider

        /// <summary>
        /// Because cultures is a params array, it may be empty. It is handed unchanged to every
        /// localized-name helper, so the file and all its columns get names for the same set of
        /// cultures.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Column names and order mirror InitializeFunctions, so adding or renaming a column
            // means changing both places. The file's own localized names come from the
            // ts_DataSaleState_C type, and DisplayFormat refers to the Name column.
            return new CsvFile
                   {
                       Name = FileName,
                       DisplayFormat = "[Name]",
                       LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataSaleState_C), cultures),
                       Columns =
                           new[]
                           {
                               new CsvColumn{Name=IdentityColumnName, DataType = CsvDataType.Int},
                               new CsvColumn{Name="ShortName", DataType = CsvDataType.String,
                                             LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.ShortName, cultures)},
                               new CsvColumn{Name="Name", DataType = CsvDataType.String,
                                             LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.Name, cultures)},
                               new CsvColumn{Name="InvariantName", DataType = CsvDataType.String,
                                             LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSaleState>(a => a.EnglishName, cultures)},
                               ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                           }
                   };
        }

        #endregion
    }
}
