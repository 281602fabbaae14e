/*
 * Turns ticket price records into rows of ticketprices.csv and describes that file.
 * InitializeFunctions maps each column to a value read from a ts_DataTicketPrice, and GetMetaData
 * declares the same five columns in the same order. The metadata adds relations linking SeasonId
 * and SeatingGroupId to the id columns of seasons.csv and seatinggroups.csv. Unlike the other two
 * builders, the metadata sets no DisplayFormat.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;

namespace Jalbeno.Export.Csv2_1
{
    public class TicketPricesDataBuilder : CsvDataBuilder<ts_DataTicketPrice>, ICsvMetaDataProvider
    {
        public const string FileName = "ticketprices.csv";
        /// <summary>
        /// This column holds TicketPriceId and is declared Int, with no localized caption in the
        /// metadata.
        /// </summary>
        public const string IdentityColumnName = "TicketPriceId";

        protected override Tuple<string, Func<ts_DataTicketPrice, object>>[] InitializeFunctions()
        {
            // Ids and PriceValue pass through unconverted, and only the date goes through
            // GetInvariantLongDate. The SeatingGroupId column is fed from the SeatGroupId
            // property, so the CSV name differs from the property name.
            return new[]
                {
                    // IdentityProvider
                    new Tuple<string, Func<ts_DataTicketPrice, object>>(IdentityColumnName, data => data.TicketPriceId),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("SeasonId", data => data.SeasonId),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("SeatingGroupId", data => data.SeatGroupId),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("PriceValue", data => data.PriceValue),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                };
        }

        /// <summary>
        /// Erstellt die Metadaten für den TicketPrice-Export nach CSV.
        /// </summary>
        /// <param name="cultures">Culture-Informationen.</param>
        /// <returns>Metadaten-Objekt.</returns>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Entity
            var csvFile = new CsvFile { Name = FileName, LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataTicketPrice_C), cultures) };

            // Columns
            csvFile.Columns = new[]
                               {
                                   new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                   new CsvColumn
                                       {
                                           Name = "SeasonId", DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataTicketPrice a) => a.SeasonId, cultures),
                                           Relations = new[]
                                                           {
                                                               new CsvRelation {CsvFile = "seasons.csv", Column = "SeasonId"}
                                                           }
                                       },
                                    new CsvColumn
                                       {
                                           Name = "SeatingGroupId", DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataTicketPrice a) => a.SeatGroupId, cultures),
                                           Relations = new[]
                                                           {
                                                               new CsvRelation {CsvFile = "seatinggroups.csv", Column = "SeatingGroupId"}
                                                           }
                                       },
                                   new CsvColumn { Name = "PriceValue", DataType = CsvDataType.Double, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataTicketPrice a) => a.PriceValue, cultures) },
                                   ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                               };

            // The relations name their target file and column only as string literals, and nothing
            // here checks that those files or columns exist. Renaming seasons.csv,
            // seatinggroups.csv or their id columns means updating these strings by hand.
            // PriceValue is declared Double, while the ids are Int.
            return csvFile;
        }
    }
}
