/*
 * Exports the season-to-production link table as seasonproductions.csv, where each row holds a
 * season id, a production id and a last-modified time. GetMetaData describes those three columns
 * and marks the two id columns as relations to seasons.csv and productions.csv, so consumers can
 * join rows back to both files. Unlike the other builders here, it declares no identity column
 * constant and sets no DisplayFormat.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2;

public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>, ICsvMetaDataProvider
{
	public const string FileName = "seasonproductions.csv";

	protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
	{
		// The order here matches the Columns array in GetMetaData: SeasonId, ProductionId,
		// LastModifiedOn.
		return new Tuple<string, Func<ts_DataProductionInSeason, object>>[3]
		{
			new Tuple<string, Func<ts_DataProductionInSeason, object>>("SeasonId", (ts_DataProductionInSeason data) => data.SeasonId),
			new Tuple<string, Func<ts_DataProductionInSeason, object>>("ProductionId", (ts_DataProductionInSeason data) => data.ProductionId),
			new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", (ts_DataProductionInSeason production) => ExportHelper.GetInvariantLongDateTime(production.LastModified))
		};
	}

	public CsvFile GetMetaData(params CultureInfo[] cultures)
	{
		return new CsvFile
		{
			Name = "seasonproductions.csv",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataProductionInSeason, object>>)((ts_DataProductionInSeason ps) => ps.ProductionInSeasonId), cultures),
			Columns = new CsvColumn[3]
			{
				new CsvColumn
				{
					Name = "SeasonId",
					DataType = CsvDataType.Int,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataProductionInSeason, object>>)((ts_DataProductionInSeason a) => a.SeasonId), cultures),
					Relations = new CsvRelation[1]
					{
						new CsvRelation
						{
							// Matches SeasonDataBuilder.FileName and its IdentityColumnName, so
							// the link no longer resolves if either is renamed there without
							// changing it here.
							CsvFile = "seasons.csv",
							Column = "SeasonId"
						}
					}
				},
				new CsvColumn
				{
					Name = "ProductionId",
					DataType = CsvDataType.Int,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataProductionInSeason, object>>)((ts_DataProductionInSeason a) => a.ProductionId), cultures),
					Relations = new CsvRelation[1]
					{
						new CsvRelation
						{
							CsvFile = "productions.csv",
							Column = "ProductionId"
						}
					}
				},
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
			}
		};
	}
}
