/*
 * Exports ticket prices as ticketprices.csv and describes its columns. Each row function reads one
 * ts_DataTicketPrice. GetMetaData lists the same column names in the same order and ends with the
 * column from ExportHelper.CreateLastModifiedOnCsvColumn. SeasonId and SeatingGroupId are declared
 * with relations to key columns of seasons.csv and seatinggroups.csv.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Builds the ticketprices.csv.
    /// </summary>
    public class TicketPricesDataBuilder : CsvDataBuilder<ts_DataTicketPrice>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file.
        /// </summary>
        public const string FileName = "ticketprices.csv";

        /// <summary>
        /// The name of the identity column.
        /// </summary>
        public const string IdentityColumnName = "TicketPriceId";


        /// <inheritdoc />
        protected override Tuple<string, Func<ts_DataTicketPrice, object>>[] InitializeFunctions()
        {
            // The SeatingGroupId column is filled from the SeatGroupId property, so the CSV name
            // differs from the source name. LastModified is read through a cast to ts_DataClass,
            // as in SubscriptionsDataBuilder.
            return new[]
            {
                new Tuple<string, Func<ts_DataTicketPrice, object>>(IdentityColumnName,
                    data => data.TicketPriceId),
                new Tuple<string, Func<ts_DataTicketPrice, object>>("SeasonId",
                    data => data.SeasonId),
                new Tuple<string, Func<ts_DataTicketPrice, object>>("SeatingGroupId",
                    data => data.SeatGroupId),
                new Tuple<string, Func<ts_DataTicketPrice, object>>("PriceValue",
                    data => data.PriceValue),
                new Tuple<string, Func<ts_DataTicketPrice, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(((ts_DataClass)data).LastModified)),
            };
        }

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Unlike the stage and subscription files, no DisplayFormat is set here; the file
            // caption comes from ts_DataTicketPrice_C.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataTicketPrice_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // The key column is Int and has no localized captions.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "SeasonId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeasonId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // The target file and column are plain string literals, so
                                // renaming seasons.csv or its SeasonId column means updating this
                                // relation too.
                                CsvFile = "seasons.csv",
                                Column = "SeasonId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "SeatingGroupId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeatGroupId,
                                cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // This relation targets the SeatingGroupId column of
                                // seatinggroups.csv, the same name this file uses, not the
                                // SeatGroupId property name. PriceValue below is declared Double.
                                CsvFile = "seatinggroups.csv",
                                Column = "SeatingGroupId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "PriceValue",
                        DataType = CsvDataType.Double,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.PriceValue, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
