/*
 * Turns ticket prices (ts_DataTicketPrice) into rows of ticketprices.csv and describes that file,
 * including which columns refer to rows in other exported files. Each price row carries its own
 * key, a season key, a seating group key and the price value, plus the shared modification
 * columns. GetMetaData declares the two foreign keys as relations to seasons.csv and
 * seatinggroups.csv.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_9
{
    public class TicketPricesDataBuilder : CsvDataBuilder<ts_DataTicketPrice>, ICsvMetaDataProvider
    {
        public const string FileName = "ticketprices.csv";
        public const string IdentityColumnName = "TicketPriceId";

        /// <summary>
        /// The SeatingGroupId column is filled from the SeatGroupId property; the metadata and its
        /// relation use the column name, not the property name. PriceValue is passed on unchanged,
        /// with no formatting applied here.
        /// </summary>
        protected override Tuple<string, Func<ts_DataTicketPrice, object>>[] InitializeFunctions()
        {
            return new[]
                {
                    new Tuple<string, Func<ts_DataTicketPrice, object>>(IdentityColumnName, data => data.TicketPriceId), 
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("SeasonId", data => data.SeasonId),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("SeatingGroupId", data => data.SeatGroupId),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("PriceValue", data => data.PriceValue),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataTicketPrice, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Unlike the stage and subscription files, this file sets no DisplayFormat. The
            // type-level display names come from ts_DataTicketPrice_C.
            var csvFile = new CsvFile
                {
                    Name = FileName,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataTicketPrice_C), cultures),
                    Columns = new[]
                        {
                            new CsvColumn
                                {
                                    // The key column has only a name and the Int type. The two
                                    // foreign key columns after it also carry Relations entries.
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int
                                },
                            new CsvColumn
                                {
                                    Name = "SeasonId",
                                    DataType = CsvDataType.Int,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeasonId, cultures),
                                    Relations = new[]
                                        {
                                            new CsvRelation
                                                {
                                                    // The relation names its target file and column only
                                                    // as text, so it links correctly only while the
                                                    // seasons export keeps the file name seasons.csv and
                                                    // a SeasonId column.
                                                    CsvFile = "seasons.csv",
                                                    Column = "SeasonId"
                                                }
                                        }
                                },
                            new CsvColumn
                                {
                                    Name = "SeatingGroupId",
                                    DataType = CsvDataType.Int,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeatGroupId, cultures),
                                    Relations = new[]
                                        {
                                            new CsvRelation
                                                {
                                                    // Same text-based link for seating groups. The
                                                    // target column is SeatingGroupId, which matches
                                                    // this file's column name and not the SeatGroupId
                                                    // property.
                                                    CsvFile = "seatinggroups.csv",
                                                    Column = "SeatingGroupId"
                                                }
                                        }
                                },
                            new CsvColumn
                                {
                                    Name = "PriceValue",
                                    DataType = CsvDataType.Double,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.PriceValue, cultures),
                                },
                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
							ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                        }
                };
            // PriceValue is declared as Double, the only non-integer numeric column in this file.
            // The description is rebuilt on every call.
            return csvFile;
        }
    }
}
