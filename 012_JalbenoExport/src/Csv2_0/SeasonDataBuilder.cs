/*
 * Defines the export of season records to seasons.csv. InitializeFunctions maps each column to a
 * value read from a ts_DataSeason, and GetMetaData describes the same columns with types and
 * localized names. FileName and IdentityColumnName are public, and the season-production and
 * season-subscription builders use them as relation targets.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>,ICsvMetaDataProvider
    {
        public const string FileName = "seasons.csv";
        public const string IdentityColumnName = "SeasonId";

        #region Overrides of ExportDataBuilder<Season>

        /// <summary>
        /// The End column reads the property Ende. Both dates and LastModified are converted
        /// through ExportHelper.GetInvariantLongDate, while the name passes through
        /// ConvertLineBreaks.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            return new[]
                   {
                       Tuple.Create<string, Func<ts_DataSeason, object>>(IdentityColumnName,season=>season.SeasonId),
                       Tuple.Create<string, Func<ts_DataSeason, object>>("Name",season=>ExportHelper.ConvertLineBreaks(season.Name)),
                       Tuple.Create<string, Func<ts_DataSeason, object>>("Start",season=>ExportHelper.GetInvariantLongDate(season.Start)),
                       Tuple.Create<string, Func<ts_DataSeason, object>>("End",season=>ExportHelper.GetInvariantLongDate(season.Ende)),
                       Tuple.Create<string, Func<ts_DataSeason, object>>("LastModifiedOn",production=>ExportHelper.GetInvariantLongDate(production.LastModified))
                   };
        }

        #endregion

        #region Implementation of ICsvMetaDataProvider

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Start and End are described with ExportHelper.CreateDateCsvColumn, which takes the
            // property selector used for their localized names. The column order matches
            // InitializeFunctions, and DisplayFormat refers to the Name column.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataSeason_C), cultures),
                Columns =
                    new[]
                    {
                        new CsvColumn{Name=IdentityColumnName, DataType=CsvDataType.Int},
                        new CsvColumn{Name="Name", DataType = CsvDataType.String,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeason>(s=>s.Name,cultures)},
                        ExportHelper.CreateDateCsvColumn<ts_DataSeason>("Start",s=>s.Start,cultures),
                        ExportHelper.CreateDateCsvColumn<ts_DataSeason>("End",s=>s.Ende,cultures),
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                    }
            };
        }

        #endregion
    }
}
