/*
 * Exports the link records between seasons and productions to seasonproductions.csv. Each row
 * carries only the two foreign keys and the change date. GetMetaData marks both keys as relations
 * to the season and production files, taking file and column names from those builders' constants
 * so that the references follow any rename there.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>,ICsvMetaDataProvider
    {
        /// <summary>
        /// Unlike the other builders, no IdentityColumnName is declared here, because the exported
        /// columns are only the two keys and the change date.
        /// </summary>
        public const string FileName = "seasonproductions.csv";

        #region Overrides of ExportDataBuilder<SeasonProduction>

        protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
        {
            return new[]
                   {
                       Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("SeasonId",data=>data.SeasonId),
                       Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("ProductionId",data=>data.ProductionId),
                       Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn",production=>ExportHelper.GetInvariantLongDate(production.LastModified))
                   };
        }

        #endregion

        #region Implementation of ICsvMetaDataProvider

        /// <summary>
        /// The file-level localized names come from the ProductionInSeasonId property rather than
        /// from a type, and no DisplayFormat is set.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Each Relations entry names the target file and its identity column; for example,
            // SeasonId points at the SeasonId column of seasons.csv.
            var result = new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(ps=>ps.ProductionInSeasonId,cultures),
                Columns =
                    new[]
                    {
                        new CsvColumn{ Name="SeasonId", DataType = CsvDataType.Int,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a=>a.SeasonId,cultures),
                                      Relations = new[]{new CsvRelation{CsvFile = SeasonDataBuilder.FileName,Column = SeasonDataBuilder.IdentityColumnName}}},
                        new CsvColumn{ Name="ProductionId", DataType = CsvDataType.Int,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a=>a.ProductionId,cultures),
                                      Relations = new[]{new CsvRelation{CsvFile = ProductionDataBuilder.FileName,Column = ProductionDataBuilder.IdentityColumnName}}},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    }
            };
            return result;
        }

        #endregion
    }
}
