/*
 * Turns production records into rows for the productions CSV file and describes that file's
 * columns. InitializeFunctions pairs each column name with a function that pulls the cell value
 * from a ts_DataProduction. GetMetaData builds matching column descriptions, with types, localized
 * headers and links to other CSV files. Both methods read the flag given to the constructor. When
 * it is set, both add the same extra columns for custom production fields, taken from the master
 * data cache, so the data and its metadata stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Export.Csv2_1
{
    /// <summary>
    /// Acts as both the row builder, through CsvDataBuilder, and the metadata provider for
    /// productions.csv, so each column name is written twice. A column added or renamed in one
    /// method must be changed the same way in the other.
    /// </summary>
    public class ProductionDataBuilder : CsvDataBuilder<ts_DataProduction>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Set once in the constructor. It decides whether both methods append the custom field
        /// columns.
        /// </summary>
        private readonly bool m_exportFieldData;

        public const string FileName = "productions.csv";
        /// <summary>
        /// Used as the first column in both the data and the metadata, so the two lists begin the
        /// same way.
        /// </summary>
        public const string IdentityColumnName = "ProductionId";

        /// <summary>
        /// Initializes a new instance of the ProductionDataBuilder class.
        /// </summary>
        public ProductionDataBuilder(bool exportFieldData)
        {
            m_exportFieldData = exportFieldData;
        }

        /// <summary>
        /// Returns ordered pairs of column name and value selector. The order sets the column order
        /// of each row and matches the CsvColumn list in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataProduction, object>>[] InitializeFunctions()
        {
            // IsInactive writes a value only when Abgespielt is true and leaves the cell empty
            // otherwise. DefaultPerformanceDuration is written only when PublicEndTime is true.
            // For example, a production with PublicEndTime false gets an empty duration cell,
            // whatever duration it holds.
            var items = new List<Tuple<string, Func<ts_DataProduction, object>>>{
                new Tuple<string, Func<ts_DataProduction, object>>(IdentityColumnName, production => production.ProductionId),
                new Tuple<string, Func<ts_DataProduction, object>>("InternalTitle", production => ExportHelper.ConvertLineBreaks(production.Title)),
                new Tuple<string, Func<ts_DataProduction, object>>("ProductionInfo", production => ExportHelper.ConvertLineBreaks(production.Identifier)),
                new Tuple<string, Func<ts_DataProduction, object>>("Title", production => ExportHelper.ConvertLineBreaks(production.OriginalTitle)),
                new Tuple<string, Func<ts_DataProduction, object>>("GenreId", production => production.GenreId),
                new Tuple<string, Func<ts_DataProduction, object>>("Writer", production => ExportHelper.ConvertLineBreaks(production.Creator)),
                new Tuple<string, Func<ts_DataProduction, object>>("Language", production => ExportHelper.ConvertLineBreaks(production.LanguageCode)),
                new Tuple<string, Func<ts_DataProduction, object>>("IsInactive", production => production.Abgespielt ? ExportHelper.ConvertBoolToString(production.Abgespielt) : string.Empty),
                new Tuple<string, Func<ts_DataProduction, object>>("Description", production => ExportHelper.ConvertLineBreaks(production.Description)),
                new Tuple<string, Func<ts_DataProduction, object>>("PublishCast", production => ExportHelper.ConvertBoolToString(production.WebPublishCast)),
                new Tuple<string, Func<ts_DataProduction, object>>("PublishInWeb", production => ExportHelper.ConvertBoolToString(production.WebPublishProduction)),
                new Tuple<string, Func<ts_DataProduction, object>>("OwnerGroupId", production => production.OwnerGroupId),
                new Tuple<string, Func<ts_DataProduction, object>>("PublishStartTime", production => ExportHelper.ConvertBoolToString(production.PublicStartTime)),
                new Tuple<string, Func<ts_DataProduction, object>>("PublishEndTime", production => ExportHelper.ConvertBoolToString(production.PublicEndTime)),
                new Tuple<string, Func<ts_DataProduction, object>>("DefaultPerformanceDuration", data => data.PublicEndTime ? ExportHelper.GetTime(data.DefaultPerformanceDuration) : string.Empty),
                new Tuple<string, Func<ts_DataProduction, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModifiedOnWholeProduction))
            };

            // A field type is added only if it has no KnownField, is exportable and is not Hidden.
            // Its Code must also not match, by EqualsIC, a name already in items. Items grows
            // inside the loop, so when two field types share a code, only the first one gets a
            // column.
            if (m_exportFieldData)
            {
                foreach (var type in ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>().Where(n => n.KnownField == null && n.IsExportable && n.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.Hidden).Where(n => !items.Any(nn => nn.Item1.EqualsIC(n.Code))))
                {
                    // Each lambda captures its own loop variable, because C# 5 and later gives
                    // foreach a new variable on each pass. Each column therefore reads its own
                    // field type through GetFieldData.
                    items.Add(Tuple.Create<string, Func<ts_DataProduction, object>>(type.Code, data => ExportHelper.GetProductionFieldDataExportValue(data.GetFieldData(type))));
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Each culture passed in adds one localized name per column. The custom field columns
        /// appear here only if the flag is set, using the same filter and duplicate check as
        /// InitializeFunctions.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Relations mark GenreId as pointing to GenreId in genres.csv, and OwnerGroupId as
            // pointing to ModuleGroupId in modulegroups.csv. The last column comes from a shared
            // helper for LastModifiedOn.
            var columns = new List<CsvColumn>{
                new CsvColumn{ Name = IdentityColumnName, DataType = CsvDataType.Int},
                new CsvColumn{Name = "InternalTitle", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Title, cultures)},
                new CsvColumn{Name = "ProductionInfo", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Identifier, cultures)},
                new CsvColumn{Name = "Title", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.OriginalTitle, cultures)},
                new CsvColumn{Name = "GenreId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.GenreId, cultures), Relations = new[]{new CsvRelation{CsvFile="genres.csv", Column="GenreId"} }},
                new CsvColumn{Name = "Writer", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Creator, cultures)},
                new CsvColumn{Name = "Language", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.LanguageCode, cultures)},
                new CsvColumn{Name = "IsInactive", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Abgespielt, cultures)},
                new CsvColumn{Name = "Description", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.Description, cultures)},
                new CsvColumn{Name = "PublishCast", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.WebPublishSoli, cultures)},
                new CsvColumn{Name = "PublishInWeb", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.WebPublishProduction, cultures)},
                new CsvColumn{Name = "OwnerGroupId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.OwnerGroupId, cultures), Relations = new[]{new CsvRelation{ CsvFile="modulegroups.csv", Column="ModuleGroupId" } }},
                new CsvColumn{Name = "PublishStartTime", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.PublicStartTime, cultures)},
                new CsvColumn{Name = "PublishEndTime", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.PublicEndTime, cultures)},
                new CsvColumn{Name = "DefaultPerformanceDuration", DataType = CsvDataType.TimeSpan, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(a => a.DefaultPerformanceDuration, cultures)},
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };


            if (m_exportFieldData)
            {
                // Goes through the same cached list in the same order as InitializeFunctions. The
                // extra columns line up with the row values as long as the cache returns the same
                // list for both calls.
                foreach (var type in ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>().Where(n => n.KnownField == null && n.IsExportable && n.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.Hidden).Where(n => !columns.Any(nn=>nn.Name.EqualsIC(n.Code))))
                {
                    // The data type is mapped from the field type's own type. The header uses the
                    // field type's Name unchanged for every culture, keyed by the two-letter
                    // language. For example, cultures de-DE and en-US give two entries, "de" and
                    // "en", with the same text.
                    var column = new CsvColumn
                    {
                        Name = type.Code,
                        DataType = ExportHelper.ConvertFieldTypeToCsvDataType(type.DataType),
                        LocalizedNames = cultures.Select(n => new LocalizedValue()
                        {
                            Value = type.Name,
                            Culture = n.TwoLetterISOLanguageName
                        }).ToArray()
                    };
                    columns.Add(column);
                }
            }

            // DisplayFormat names the InternalTitle column. The file's localized names are built
            // from the ProductionId property.
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "InternalTitle",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProduction>(s => s.ProductionId, cultures),
                Columns = columns.ToArray()
            };
            return file;
        }
    }
}
