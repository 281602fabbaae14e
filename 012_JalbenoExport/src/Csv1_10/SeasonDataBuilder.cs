/*
 * Exports seasons to seasons.csv using two parallel lists. InitializeFunctions maps six column
 * names to value lambdas over ts_DataSeason, and GetMetaData declares those columns in the same
 * order. Start and End are written through GetInvariantLongDate and described through
 * CreateDateCsvColumn. The LastModified pair likewise uses its own ExportHelper column helpers.
 */
using System;
using System.Globalization;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>, ICsvMetaDataProvider
    {
        public const string FileName = "seasons.csv";
        public const string IdentityColumnName = "SeasonId";

        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            // The End column reads the property Ende. Its name is a literal rather than nameof, so
            // renaming Ende leaves the exported column name unchanged.
            return new[]
            {
                new Tuple<string, Func<ts_DataSeason, object>>(IdentityColumnName, season => season.SeasonId),
                new Tuple<string, Func<ts_DataSeason, object>>(nameof(ts_DataSeason.Name), season => ExportHelper.ConvertLineBreaks(season.Name)),
                new Tuple<string, Func<ts_DataSeason, object>>(nameof(ts_DataSeason.Start), season => ExportHelper.GetInvariantLongDate(season.Start)),
                new Tuple<string, Func<ts_DataSeason, object>>("End", season => ExportHelper.GetInvariantLongDate(season.Ende)),
                new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
            };
        }
        /// <summary>
        /// Because cultures is a params array, a caller may pass none, in which case every
        /// localization helper here receives an empty array.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The interpolated string around nameof(ts_DataSeason.Start) yields just "Start", the
            // same name the matching value function uses.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = nameof(ts_DataSeason.Name),
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeason_C), cultures),
                Columns = new[]
                {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn { Name = nameof(ts_DataSeason.Name), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeason>(s => s.Name, cultures)},
                    ExportHelper.CreateDateCsvColumn<ts_DataSeason>($"{nameof(ts_DataSeason.Start)}", s => s.Start, cultures),
                    ExportHelper.CreateDateCsvColumn<ts_DataSeason>("End", s => s.Ende, cultures),
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                }
            };
        }
    }
}
