/*
 * Exports the link between seasons and productions: each ts_DataProductionInSeason becomes one row
 * holding a SeasonId, a ProductionId and a modification date. GetMetaData describes those three
 * columns in the same order and marks the two ids as relations to seasons.csv and productions.csv.
 * The file has no key column of its own.
 */
namespace Jalbeno.Export.Csv2_1
{
    using System;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>, ICsvMetaDataProvider
    {
        public const string FileName = "seasonproductions.csv";

        protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
        {
            return new[]
			{
				new Tuple<string, Func<ts_DataProductionInSeason, object>>("SeasonId", data => data.SeasonId),
				new Tuple<string, Func<ts_DataProductionInSeason, object>>("ProductionId", data => data.ProductionId),
				new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
			};
        }

        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // No DisplayFormat is set here. The file's captions come from the ProductionInSeasonId
            // property, not from a type as in the other builders.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(ps => ps.ProductionInSeasonId, cultures),
                Columns = new[]
					{
						new CsvColumn
						{
							// The season relation reuses SeasonDataBuilder's constants, while the
							// production target is written as literal file and column names.
							Name = "SeasonId",
							DataType = CsvDataType.Int,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a => a.SeasonId, cultures),
							Relations = new[] { new CsvRelation { CsvFile = SeasonDataBuilder.FileName, Column = SeasonDataBuilder.IdentityColumnName, }, }
						},
						new CsvColumn
						{
							Name = "ProductionId",
							DataType = CsvDataType.Int,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a => a.ProductionId, cultures),
							Relations = new[] { new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId", }, }
						},
						ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
					}
            };
        }
    }
}
