/*
 * Exports seasons. InitializeFunctions maps each ts_DataSeason to an id, a name, start and end
 * dates and a modification date, and GetMetaData describes those five columns in the same order
 * for the given cultures. SeasonProductionDataBuilder and SeasonSubscriptionsDataBuilder point
 * their SeasonId relations at FileName and IdentityColumnName, so renaming either constant changes
 * those relations too.
 */
namespace Jalbeno.Export.Csv2_1
{
    using System;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>, ICsvMetaDataProvider
    {
        public const string FileName = "seasons.csv";
        public const string IdentityColumnName = "SeasonId";

        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            // The End column reads the Ende property. Start and End both go through
            // GetInvariantLongDate, the same conversion that LastModifiedOn uses through
            // ExportHelper.
            return new[]
			{
				new Tuple<string, Func<ts_DataSeason, object>>(IdentityColumnName, season => season.SeasonId),
				new Tuple<string, Func<ts_DataSeason, object>>("Name", season => season.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSeason, object>>("Start", season => season.Start.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSeason, object>>("End", season => season.Ende.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
			};
        }
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeason_C), cultures),
                Columns = new[]
					{
						new CsvColumn
						{
							// The key column has no localized names. The two date columns are
							// built by CreateDateCsvColumn from the same Start and Ende properties
							// the row functions read.
							Name = IdentityColumnName,
							DataType = CsvDataType.Int,
						},
						new CsvColumn
						{
							Name = "Name",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeason>(s => s.Name, cultures),
						},
						ExportHelper.CreateDateCsvColumn<ts_DataSeason>("Start", s => s.Start, cultures),
						ExportHelper.CreateDateCsvColumn<ts_DataSeason>("End", s => s.Ende, cultures),
						ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
					}
            };
        }
    }
}
