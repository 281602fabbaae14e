/*
 * Exports ticket prices as rows of ticketprices.csv, one per price, keyed by TicketPriceId and
 * pointing to a season and a seating group. GetMetaData describes the same five columns and
 * records the two foreign keys as relations to other exported files.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2
{
	public class TicketPricesDataBuilder : CsvDataBuilder<ts_DataTicketPrice>, ICsvMetaDataProvider
	{
		public const string FileName = "ticketprices.csv";
		public const string IdentityColumnName = "TicketPriceId";

		protected override Tuple<string, Func<ts_DataTicketPrice, object>>[] InitializeFunctions()
		{
			// SeatingGroupId is read from SeatGroupId, and PriceValue is passed through unchanged;
			// the metadata declares it Double.
			return new Tuple<string, Func<ts_DataTicketPrice, object>>[] {
				new Tuple<string,Func<ts_DataTicketPrice,object>>(IdentityColumnName, data => data.TicketPriceId),
				new Tuple<string,Func<ts_DataTicketPrice,object>>("SeasonId", data => data.SeasonId),
				new Tuple<string,Func<ts_DataTicketPrice,object>>("SeatingGroupId", data => data.SeatGroupId),
				new Tuple<string,Func<ts_DataTicketPrice,object>>("PriceValue", data => data.PriceValue),
				new Tuple<string,Func<ts_DataTicketPrice,object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified))
			};
		}

		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
            // No DisplayFormat is set here, unlike the stage and subscription files. The Relations
            // entries name another CSV file and its column by literal strings, so they hold only
            // while seasons.csv and seatinggroups.csv keep those file and column names.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataTicketPrice_C), cultures),
                Columns = new[] {
                    new CsvColumn() {Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn() {Name = "SeasonId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeasonId, cultures), Relations = new CsvRelation[] {new CsvRelation() { CsvFile = "seasons.csv", Column = "SeasonId" } }},
                    new CsvColumn() {Name = "SeatingGroupId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeatGroupId, cultures), Relations = new CsvRelation[] {new CsvRelation() { CsvFile = "seatinggroups.csv", Column = "SeatingGroupId" } }},
                    new CsvColumn() {Name = "PriceValue", DataType = CsvDataType.Double, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.PriceValue, cultures)},
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
		}

	}
}
