/*
 * Defines the seasons.csv export. InitializeFunctions lists five named value readers for a season
 * record, and GetMetaData describes the same five columns, in the same order, with types and
 * localized names for the requested cultures. Keep the names in both methods equal when changing a
 * column.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2;

public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>, ICsvMetaDataProvider
{
	public const string FileName = "seasons.csv";

	/// <summary>
	/// SeasonProductionDataBuilder and SeasonSubscriptionsDataBuilder relate their SeasonId columns
	/// to seasons.csv and this column name, so renaming it here breaks those relations.
	/// </summary>
	public const string IdentityColumnName = "SeasonId";

	protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
	{
		// Start and End are written with GetInvariantLongDate, a date without time, whereas
		// LastModifiedOn uses the date-time form; the End column reads the Ende property.
		return new Tuple<string, Func<ts_DataSeason, object>>[5]
		{
			new Tuple<string, Func<ts_DataSeason, object>>(IdentityColumnName, (ts_DataSeason season) => season.SeasonId),
			new Tuple<string, Func<ts_DataSeason, object>>("Name", (ts_DataSeason season) => ExportHelper.ConvertLineBreaks(season.Name)),
			new Tuple<string, Func<ts_DataSeason, object>>("Start", (ts_DataSeason season) => ExportHelper.GetInvariantLongDate(season.Start)),
			new Tuple<string, Func<ts_DataSeason, object>>("End", (ts_DataSeason season) => ExportHelper.GetInvariantLongDate(season.Ende)),
			new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", (ts_DataSeason production) => ExportHelper.GetInvariantLongDateTime(production.LastModified))
		};
	}

	public CsvFile GetMetaData(params CultureInfo[] cultures)
	{
		// Start and End are described through CreateDateCsvColumn with the same properties, Start
		// and Ende, that the readers in InitializeFunctions use.
		return new CsvFile
		{
			Name = "seasons.csv",
			DisplayFormat = "Name",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeason_C), cultures),
			Columns = new CsvColumn[5]
			{
				new CsvColumn
				{
					Name = "SeasonId",
					DataType = CsvDataType.Int
				},
				new CsvColumn
				{
					Name = "Name",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSeason, object>>)((ts_DataSeason s) => s.Name), cultures)
				},
				ExportHelper.CreateDateCsvColumn("Start", (System.Linq.Expressions.Expression<Func<ts_DataSeason, object>>)((ts_DataSeason s) => s.Start), cultures),
				ExportHelper.CreateDateCsvColumn("End", (System.Linq.Expressions.Expression<Func<ts_DataSeason, object>>)((ts_DataSeason s) => s.Ende), cultures),
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
			}
		};
	}
}
