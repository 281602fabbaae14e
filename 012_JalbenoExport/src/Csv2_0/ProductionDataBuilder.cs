/*
 * Exports production records as rows of productions.csv and declares that file's metadata; the
 * attachment export refers back to it through the ProductionId column. InitializeFunctions maps
 * each output column to a function over ts_DataProduction. Text is converted with
 * ConvertLineBreaks, flags with ConvertBoolToString and the timestamp with GetInvariantLongDate.
 * GetMetaData lists the same column names with data types, localized names taken from
 * ts_DataProduction properties, and relations to genres.csv and modulegroups.csv. Several output
 * names differ from the properties they read: InternalTitle comes from Title, and Title comes from
 * OriginalTitle.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;

    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    /// <summary>
    /// ts_DataProduction is both the row type for the value functions and the source of the
    /// property-based localized names in GetMetaData.
    /// </summary>
    public class ProductionDataBuilder : Core.Export.CsvDataBuilder<ts_DataProduction>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The attachment metadata relation repeats both of these values as literals, so renaming
        /// either one here does not update that relation.
        /// </summary>
        public const string FileName = "productions.csv";
        public const string IdentityColumnName = "ProductionId";

        protected override Tuple<string, Func<ts_DataProduction, object>>[] InitializeFunctions()
        {
            // IsInactive writes a value only when Abgespielt is true and leaves the cell empty
            // otherwise, so false never appears. LastModifiedOn reads
            // LastModifiedOnWholeProduction, not a per-record timestamp.
            // DefaultPerformanceDuration is formatted by GetTime only when PublicEndTime is true;
            // a production with PublicEndTime false gets an empty cell even if it has a duration.
            // WebLink, GenreId and ModuleGroupId are written without conversion.
            return new[]
                       {
                            new Tuple<string, Func<ts_DataProduction, object>>(IdentityColumnName, production => production.ProductionId),
                            new Tuple<string, Func<ts_DataProduction, object>>("InternalTitle", production => ExportHelper.ConvertLineBreaks(production.Title)),
                            new Tuple<string, Func<ts_DataProduction, object>>("ProductionInfo", production => ExportHelper.ConvertLineBreaks(production.Identifier)),
                            new Tuple<string, Func<ts_DataProduction, object>>("Title", production => ExportHelper.ConvertLineBreaks(production.OriginalTitle)),
                            new Tuple<string, Func<ts_DataProduction, object>>("GenreId", production => production.GenreId),
                            new Tuple<string, Func<ts_DataProduction, object>>("Writer", production => ExportHelper.ConvertLineBreaks(production.Creator)),
                            new Tuple<string, Func<ts_DataProduction, object>>("WebLink", production => production.InternetLink),
                            new Tuple<string, Func<ts_DataProduction, object>>("Language", production => ExportHelper.ConvertLineBreaks(production.LanguageCode)),
                            new Tuple<string, Func<ts_DataProduction, object>>("IsInactive", production => production.Abgespielt ? ExportHelper.ConvertBoolToString(production.Abgespielt) : string.Empty),
                            new Tuple<string, Func<ts_DataProduction, object>>("Description", production => ExportHelper.ConvertLineBreaks(production.Description)),
                            new Tuple<string, Func<ts_DataProduction, object>>("PublishCast", production => ExportHelper.ConvertBoolToString(production.WebPublishCast)),
                            new Tuple<string, Func<ts_DataProduction, object>>("PublishInWeb", production => ExportHelper.ConvertBoolToString(production.WebPublishProduction)),
                            new Tuple<string, Func<ts_DataProduction, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModifiedOnWholeProduction)),
                            new Tuple<string, Func<ts_DataProduction, object>>("ModuleGroupId", production => production.OwnerGroupId),
                            new Tuple<string, Func<ts_DataProduction, object>>("PublishStartTime", production => ExportHelper.ConvertBoolToString(production.PublicStartTime)),
                            new Tuple<string, Func<ts_DataProduction, object>>("PublishEndTime", production => ExportHelper.ConvertBoolToString(production.PublicEndTime)),
                            new Tuple<string, Func<ts_DataProduction, object>>("DefaultPerformanceDuration", data => data.PublicEndTime ? ExportHelper.GetTime(data.DefaultPerformanceDuration) : string.Empty),
                       };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized name is taken from the localization of the ProductionId
            // property, and InternalTitle is the column used to display a row.
            var csvFile = new CsvFile {
                                          Name = FileName,
                                          DisplayFormat = "InternalTitle",
                                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(s => s.ProductionId, cultures)
                                      };
            // Most columns take their localized names from the ts_DataProduction property their
            // value is read from, for example Writer from Creator and Language from LanguageCode.
            // GenreId and ModuleGroupId declare relations to the GenreId and ModuleGroupId columns
            // of genres.csv and modulegroups.csv. The flag columns are typed Boolean to match
            // their ConvertBoolToString values, and DefaultPerformanceDuration is typed TimeSpan
            // to match GetTime. LastModifiedOn comes from the shared helper.
            csvFile.Columns = new[]
                                  {
                                      new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                      new CsvColumn { Name = "InternalTitle", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Title, cultures) },
                                      new CsvColumn { Name = "ProductionInfo", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Identifier, cultures) },
                                      new CsvColumn { Name = "Title", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.OriginalTitle, cultures) },
                                      new CsvColumn { Name = "GenreId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.GenreId, cultures), Relations = new [] { new CsvRelation { CsvFile = "genres.csv", Column = "GenreId" } } },
                                      new CsvColumn { Name = "Writer", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Creator, cultures) },
                                      new CsvColumn { Name = "WebLink", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.InternetLink, cultures) },
                                      new CsvColumn { Name = "Language", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.LanguageCode, cultures) },
                                      new CsvColumn { Name = "IsInactive", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Abgespielt, cultures) },
                                      new CsvColumn { Name = "Description", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Description, cultures) },
                                      new CsvColumn { Name = "PublishCast", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.WebPublishSoli, cultures) },
                                      new CsvColumn { Name = "PublishInWeb", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.WebPublishProduction, cultures) },
                                      new CsvColumn { Name = "ModuleGroupId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.OwnerGroupId, cultures), Relations = new [] { new CsvRelation { CsvFile = "modulegroups.csv", Column = "ModuleGroupId" } } },
                                      new CsvColumn { Name = "PublishStartTime", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.PublicStartTime, cultures) },
                                      new CsvColumn { Name = "PublishEndTime", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.PublicEndTime, cultures) },
                                      new CsvColumn { Name = "DefaultPerformanceDuration", DataType = CsvDataType.TimeSpan, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.DefaultPerformanceDuration, cultures) },
                                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                  };
            return csvFile;
        }
    }
}
