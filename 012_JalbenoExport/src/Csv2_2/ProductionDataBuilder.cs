/*
 * Builds the production rows of a CSV export together with a description of the same columns.
 * InitializeFunctions overrides the CsvDataBuilder hook and returns an ordered list that pairs
 * each column name with a function turning one ts_DataProduction into a cell value. GetMetaData
 * returns a CsvFile that describes those columns by name, data type, localized headings and
 * relations to other files. Both methods build the same sixteen fixed columns in the same order.
 * When the constructor flag is set, each then appends one column per field type from
 * ts_evt.DataCache that passes an identical filter, so a change to a column in one method needs
 * the matching change in the other.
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

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Produces the cell values through the CsvDataBuilder base class and the column description
    /// through ICsvMetaDataProvider.GetMetaData, keeping both in step by column name.
    /// </summary>
    public class ProductionDataBuilder : CsvDataBuilder<ts_DataProduction>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Set once in the constructor and read by both InitializeFunctions and GetMetaData, so
        /// rows and metadata agree on whether field-data columns exist.
        /// </summary>
        private readonly bool m_exportFieldData;

        /// <summary>
        /// Used as the Name of the CsvFile returned by GetMetaData, in the same way the relations
        /// below point at "genres.csv" and "owners.csv".
        /// </summary>
        public const string FileName = "productions.csv";

        /// <summary>
        /// Shared by the first data column and the first metadata column so that the key column's
        /// name cannot differ between the two.
        /// </summary>
        public const string IdentityColumnName = "ProductionId";

        /// <summary>
        /// With false, the export has only the sixteen fixed columns; with true, exportable custom
        /// field types are appended after them.
        /// </summary>
        public ProductionDataBuilder(bool exportFieldData)
        {
            m_exportFieldData = exportFieldData;
        }

        /// <summary>
        /// The array order is the column order of the CSV. Text values pass through
        /// ConvertLineBreaks, flags through ConvertBoolToString, the duration through GetTime and
        /// the modification stamp through GetInvariantLongDateTime.
        /// </summary>
        protected override Tuple<string, Func<ts_DataProduction, object>>[] InitializeFunctions()
        {
            // Built as a List because field-data columns may be appended after it. Several column
            // names differ from the property they read: InternalTitle reads Title, ProductionInfo
            // reads Identifier, Title reads OriginalTitle and Writer reads Creator. IsInactive is
            // written only when Abgespielt is true; for false the cell is an empty string rather
            // than a converted false.
            List<Tuple<string, Func<ts_DataProduction, object>>> items
                = new List<Tuple<string, Func<ts_DataProduction, object>>>
                    {
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            IdentityColumnName,
                            (production) => production.ProductionId)
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "InternalTitle",
                            (production) => ExportHelper.ConvertLineBreaks(production.Title))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "ProductionInfo",
                            (production) => ExportHelper.ConvertLineBreaks(production.Identifier))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "Title",
                            (production) => ExportHelper.ConvertLineBreaks(production.OriginalTitle))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "GenreId",
                            (production) => production.GenreId)
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "Writer",
                            (production) => ExportHelper.ConvertLineBreaks(production.Creator))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "Language",
                            (production) => ExportHelper.ConvertLineBreaks(production.LanguageCode))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "IsInactive",
                            (production) => production.Abgespielt ? ExportHelper.ConvertBoolToString(production.Abgespielt) : string.Empty)
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "Description",
                            (production) => ExportHelper.ConvertLineBreaks(production.Description))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "PublishCast",
                            (production) => ExportHelper.ConvertBoolToString(production.WebPublishCast))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "PublishInWeb",
                            (production) => ExportHelper.ConvertBoolToString(production.WebPublishProduction))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "OwnerId",
                            (production) => production.OwnerGroupId)
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "PublishStartTime",
                            (production) => ExportHelper.ConvertBoolToString(production.PublicStartTime))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "PublishEndTime",
                            (production) => ExportHelper.ConvertBoolToString(production.PublicEndTime))
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "DefaultPerformanceDuration",
                            (data) => data.PublicEndTime ? ExportHelper.GetTime(data.DefaultPerformanceDuration) : String.Empty)
                        },
                        {
                            new Tuple<string, Func<ts_DataProduction, object>>(
                            "LastModifiedOn",
                            (production) => ExportHelper.GetInvariantLongDateTime(production.LastModifiedOnWholeProduction))
                        }
                    };

            // Without the flag, the fixed list is returned unchanged.
            if (m_exportFieldData)
            {
                // A field type is kept only if its KnownField is null, it is exportable and its
                // visibility is not Web alone. The second Where drops any type whose Code matches
                // an existing column name by EqualsIC, so a field coded "Title" cannot add a
                // second Title column. Because Where is deferred, that check runs as each element
                // is pulled, after earlier iterations have added to items. Two field types sharing
                // one code therefore yield only the first column.
                foreach (var type in ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>()
                                           .Where(n => n.KnownField == null
                                                       && n.IsExportable
                                                       && !(n.IsVisibleIn == ts_DataProductionFieldTypes.FieldVisibility.Web))
                                           .Where(n => !items.Any(nn => nn.Item1.EqualsIC(n.Code))))
                {
                    // The lambda captures the foreach variable, which is a fresh variable for each
                    // iteration, so each column reads its own field type through GetFieldData and
                    // formats the result with GetProductionFieldDataExportValue.
                    Tuple<string, Func<ts_DataProduction, object>> item =
                        new Tuple<string, Func<ts_DataProduction, object>>(
                            type.Code,
                            (data) => ExportHelper.GetProductionFieldDataExportValue(data.GetFieldData(type)));

                    // Field columns follow the fixed ones, in the order the master data list
                    // yields them.
                    items.Add(item);
                }
            }

            // The returned array is the complete, ordered column set for every row.
            return items.ToArray();
        }

        /// <summary>
        /// The cultures decide which languages the localized headings are produced for; each
        /// heading list is built once per call.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Filled in the same order as the data columns so that positions and names correspond.
            List<CsvColumn> columns = new List<CsvColumn>();

            // The key column is typed Int and, unlike the other fixed columns, gets no localized
            // names.
            columns.Add(
                new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType =
                            CsvDataType
                            .Int,
                    });

            // Each heading comes from the property the matching data column reads, here Title for
            // InternalTitle, not from the CSV column name.
            columns.Add(
                new CsvColumn
                    {
                        Name = "InternalTitle",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.Title, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "ProductionInfo",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.Identifier, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "Title",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.OriginalTitle, cultures),
                    });

            // The relation marks GenreId as pointing at the GenreId column of genres.csv.
            columns.Add(
                new CsvColumn
                {
                    Name = "GenreId",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.GenreId, cultures),
                    Relations = new CsvRelation[]
                                {
                                    new CsvRelation { CsvFile = "genres.csv", Column = "GenreId" }
                                },
                });

            columns.Add(
                new CsvColumn
                    {
                        Name = "Writer",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.Creator, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "Language",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.LanguageCode, cultures),
                    });

            // Typed Boolean, although the cell is empty whenever the flag is false.
            columns.Add(
                new CsvColumn
                    {
                        Name = "IsInactive",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.Abgespielt, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "Description",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.Description, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "PublishCast",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.WebPublishSoli, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "PublishInWeb",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.WebPublishProduction, cultures),
                    });

            // The relation marks OwnerId as pointing at the OwnerId column of owners.csv.
            columns.Add(
                new CsvColumn
                    {
                        Name = "OwnerId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.OwnerGroupId, cultures),
                        Relations = new CsvRelation[]
                                    {
                                        new CsvRelation { CsvFile = "owners.csv", Column = "OwnerId" }
                                    },
                    });

            // Typed Boolean to match the ConvertBoolToString value written for this column.
            columns.Add(
                new CsvColumn
                    {
                        Name = "PublishStartTime",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.PublicStartTime, cultures),
                    });

            columns.Add(
                new CsvColumn
                    {
                        Name = "PublishEndTime",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.PublicEndTime, cultures),
                    });

            // Typed TimeSpan to match the value that GetTime produces in the data column.
            columns.Add(
                new CsvColumn
                    {
                        Name = "DefaultPerformanceDuration",
                        DataType = CsvDataType.TimeSpan,
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                a => a.DefaultPerformanceDuration, cultures),
                    });

            // The helper builds the LastModifiedOn description, which stays sixteenth, the same
            // position the data column holds.
            columns.Add(ExportHelper.CreateLastModifiedOnCsvColumn(cultures));

            // Must use the same flag and filter as InitializeFunctions, or the metadata would list
            // columns the rows lack, or the reverse.
            if (m_exportFieldData)
            {
                // Same three conditions as in InitializeFunctions, but names are checked against
                // the CsvColumn list. Deferred evaluation again makes columns added earlier in
                // this loop count as taken.
                foreach (var type in ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>()
                                           .Where(n => n.KnownField == null
                                                       && n.IsExportable
                                                       && !(n.IsVisibleIn == ts_DataProductionFieldTypes.FieldVisibility.Web))
                                           .Where(n => !columns.Any(nn => nn.Name.EqualsIC(n.Code))))
                {
                    // The CSV type is mapped from the field type's own DataType. Every culture
                    // gets the same heading, type.Name, tagged with that culture's two-letter
                    // code. For example, cultures de-DE and en-US give two entries, "de" and "en",
                    // both holding the field type's Name. No cultures gives an empty array.
                    CsvColumn column = new CsvColumn
                                            {
                                                Name = type.Code,
                                                DataType = ExportHelper.ConvertFieldTypeToCsvDataType(type.DataType),
                                                LocalizedNames = cultures
                                                                    .Select(n => new LocalizedValue
                                                                                    {
                                                                                        Value = type.Name,
                                                                                        Culture = n.TwoLetterISOLanguageName
                                                                                    })
                                                                    .ToArray()
                                            };

                    // Appended after the fixed columns, matching where InitializeFunctions adds
                    // the same field.
                    columns.Add(column);
                }
            }

            // DisplayFormat names the InternalTitle column. The file's localized names are built
            // from the ProductionId property, and Columns holds the fixed and field columns in
            // export order.
            return new CsvFile
                    {
                        Name = FileName,
                        DisplayFormat = "InternalTitle",
                        LocalizedNames =
                            ExportHelper
                            .CreateLocalizedNamesForProperty<
                                ts_DataProduction>(
                                    s => s.ProductionId, cultures),
                        Columns = columns.ToArray()
                    };
        }
    }
}
