/*
 * Turns activity records into rows of an activities CSV file and describes that file's columns for
 * readers of the export. InitializeFunctions returns named extractor functions that the
 * CsvDataBuilder base applies to each ts_DataActivity. GetMetaData returns column descriptions
 * with data types, localized captions and relations to other CSV files. Both methods read the
 * production field type master list from ts_evt.DataCache. When the constructor flag is set, both
 * append custom field columns chosen by the same filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Linq.Expressions;

using Jalbeno.Framework.Extensions;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;


namespace Jalbeno.Export.Csv2_1
{
    /// <summary>
    /// Row values come through the base class via InitializeFunctions, and the ICsvMetaDataProvider
    /// side is GetMetaData.
    /// </summary>
    public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Used both as the file name in the metadata and as the target file of the
        /// ParentActivityId self-relation.
        /// </summary>
        public const string FileName = "activities.csv";
        /// <summary>
        /// Name of the first column in both the row functions and the metadata, and the column that
        /// the ParentActivityId relation points to.
        /// </summary>
        public const string IdentityColumnName = "ActivityId";

        /// <summary>
        /// Set once in the constructor. When true, InitializeFunctions and GetMetaData both add the
        /// custom production field columns; when false, neither does.
        /// </summary>
        private readonly bool m_exportFieldData;

        public ActivityDataBuilder(bool exportFieldData)
        {
            m_exportFieldData = exportFieldData;
        }


        /// <summary>
        /// Builds the fixed column list first and appends custom fields afterwards, so a custom
        /// field can never replace a fixed column. Each tuple pairs a column name with a function
        /// that reads one value from an activity.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // Values are returned as objects; dates, times, booleans and multi-line texts are
            // converted through ExportHelper before they reach the CSV writer.
            var functionList = new List<Tuple<string, Func<ts_DataActivity, object>>>() {
                                Tuple.Create<string, Func<ts_DataActivity, object>>(IdentityColumnName, data => data.ActivityId),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityCategoryId", data => data.ActivityTypeId),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("Date", data => ExportHelper.GetInvariantLongDate(data.Date)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("StartTime", data => ExportHelper.GetTime(data.Start)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("EndTime", data => ExportHelper.GetTime(data.End)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("PrintStartTime", data => ExportHelper.ConvertBoolToString(data.PrintStart)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("PrintEndTime", data => ExportHelper.ConvertBoolToString(data.PrintEnd)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("InternalTitle", data => ExportHelper.ConvertLineBreaks(data.AlternativeTitle)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("AlternativeTitle", data => ExportHelper.ConvertLineBreaks(data.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.INDESIGN1))),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("Writer", data => ExportHelper.ConvertLineBreaks(data.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.INDESIGN2))),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityStatusId", data => data.ActivityStatusId),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInWeb", data => ExportHelper.ConvertBoolToString(data.PublishWeb)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("StartWebPublishingOn", data => ExportHelper.GetInvariantLongDate(data.StartWeb)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInSale", data => ExportHelper.ConvertBoolToString(data.PublishVK)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("StartSalePublishingOn", data => ExportHelper.GetInvariantLongDate(data.StartVK)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("SaleStateId", data => ExportHelper.GetStringValue(data.SaleStateId)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("ExternalActivityId", data => data.ExterneSpielplanID),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("ChangeNote", data => (data.AuffDetails == null) ? string.Empty : ExportHelper.ConvertLineBreaks(data.AuffDetails.PublicChangeNote)),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("Note", data => data.BemerkungOnly),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("CostUnitId", data => (data.CostUnit != null) ? data.CostUnit.CostUnitId.ToString() : string.Empty ),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("ParentActivityId", data => (data.ParentActivityId?.ToString("D")) ?? string.Empty),
                                Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(LastModifiedOnWholeActivity(data))),
            };

            if (m_exportFieldData)
            {
                // Master list of production field types; GetMetaData makes the same call to pick
                // its custom columns.
                var knownProductionFields = ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>();

                // Only custom fields qualify: no KnownField value, marked exportable, and not
                // Invisible. The second Where checks against functionList as it grows,
                // case-insensitively. A field coded "date" is therefore skipped because Date
                // already exists, and of two fields coded "Color" and "COLOR" only the first one
                // enumerated gets a column.
                foreach (var type in knownProductionFields.Where(n => !n.KnownField.HasValue && n.IsExportable && n.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.Invisible).Where(n => !functionList.Any(nn => nn.Item1.EqualsIC(n.Code))))
                {
                    // The lambda captures the loop variable type, which is a fresh variable on
                    // every iteration in C# 5 and later, so each function looks up its own field
                    // type.
                    var valueFunction = new Func<ts_DataActivity, object>(data =>
                    {
                        ts_DataActivityProductionFieldData value;
                        // The dictionary is keyed by the field type object, and an activity with
                        // no entry for this field yields null rather than an empty string.
                        if (data.InternalActivityProductionFieldsDictionary.TryGetValue(type, out value))
                        {
                            return ExportHelper.GetProductionFieldDataExportValue(value);
                        }
                        return null;
                    });

                    // The field code doubles as the column name, the same Name that GetMetaData
                    // gives this field's column.
                    var newFunction = Tuple.Create<string, Func<ts_DataActivity, object>>(type.Code, valueFunction);

                    functionList.Add(newFunction);
                }
            }

            return functionList.ToArray();
        }

        /// <summary>
        /// Returns the latest of three timestamps: the activity's LastModifiedOnWholeActivity and
        /// the LastModified of its INDESIGN1 and INDESIGN2 field data. For example, an activity
        /// changed at 10:00, INDESIGN1 edited at 12:00 and no INDESIGN2 data gives 12:00. Absent
        /// field data is ignored, so the result is never earlier than the activity's own value.
        /// </summary>
        public DateTime LastModifiedOnWholeActivity(ts_DataActivity activity)
        {
            DateTime result = activity.LastModifiedOnWholeActivity;

            ts_DataActivityProductionFieldData fieldData = activity.GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields.INDESIGN1);
            if (fieldData != null && fieldData.LastModified > result)
            {
                result = fieldData.LastModified;
            }
            
            fieldData = activity.GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields.INDESIGN2);
            if (fieldData != null && fieldData.LastModified > result)
            {
                result = fieldData.LastModified;
            }

            return result;
        }

        /// <summary>
        /// Builds a string column for a known production field. The caption is the Name of the
        /// first master data type whose KnownField matches, or the column name itself if none
        /// matches. The same caption is used for every requested culture.
        /// </summary>
        private static CsvColumn CreateKnownFieldCsvColumn(string name, ts_DataProductionFieldTypes.KnownFields knownField, CultureInfo[] cultures)
        {
            var type = ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>().FirstOrDefault(n => n.KnownField == knownField);
            string caption = (type != null) ? type.Name : name;
            return new CsvColumn
            {
                Name = name,
                DataType = CsvDataType.String,
                LocalizedNames = cultures.Select(n => new LocalizedValue { Value = caption, Culture = n.TwoLetterISOLanguageName }).ToArray()
            };
        }


        /// <summary>
        /// Describes the columns of activities.csv: fixed columns with types, captions and
        /// relations to other export files, followed by custom field columns when field data is
        /// exported. The cultures array feeds only captions and the enum data type; which columns
        /// appear does not depend on it.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var columnList = new List<CsvColumn>();
            // Captions come from the ts_DataActivity property named in each expression, which need
            // not be the property the row function reads. For example, PrintStartTime is used here
            // while the row function reads PrintStart.
            columnList.Add(new CsvColumn() { Name = IdentityColumnName, DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ActivityId, cultures) });
            // A relation names the target file and column so an id can be resolved to a row of
            // activitycategories.csv; StageId, ProductionId, PriceGroupId and SaleStateId do the
            // same for their files.
            columnList.Add(new CsvColumn() { Name = "ActivityCategoryId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ActivityTypeId, cultures), Relations = new[] { new CsvRelation() { CsvFile = "activitycategories.csv", Column = "ActivityCategoryId" } } });
            columnList.Add(new CsvColumn() { Name = "StageId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.LocationId, cultures), Relations = new[] { new CsvRelation() { CsvFile = "stages.csv", Column = "StageId" } } });
            columnList.Add(new CsvColumn() { Name = "ProductionId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ProductionId, cultures), Relations = new[] { new CsvRelation() { CsvFile = "productions.csv", Column = "ProductionId" } } });
            columnList.Add(ExportHelper.CreateDateCsvColumn("Date", (ts_DataActivity a) => a.Date, cultures));
            columnList.Add(ExportHelper.CreateTimeCsvColumn("StartTime", (ts_DataActivity a) => a.Start, cultures));
            columnList.Add(ExportHelper.CreateTimeCsvColumn("EndTime", (ts_DataActivity a) => a.End, cultures));
            columnList.Add(new CsvColumn() { Name = "PrintStartTime", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.PrintStartTime, cultures) });
            columnList.Add(new CsvColumn() { Name = "PrintEndTime", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.PrintEndTime, cultures) });
            columnList.Add(new CsvColumn() { Name = "InternalTitle", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.AlternativeTitle, cultures) });
            // AlternativeTitle and Writer take their captions from the production field master
            // data instead of from an activity property.
            columnList.Add(CreateKnownFieldCsvColumn("AlternativeTitle", ts_DataProductionFieldTypes.KnownFields.INDESIGN1, cultures));
            columnList.Add(CreateKnownFieldCsvColumn("Writer", ts_DataProductionFieldTypes.KnownFields.INDESIGN2, cultures));
            // The status column uses an enum data type built from ts_AuffStatus for the given
            // cultures instead of a plain Int.
            columnList.Add(new CsvColumn() { Name = "ActivityStatusId", DataType = CsvDataType.CreateEnumDataType<ts_AuffStatus>(cultures), LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ActivityStatus, cultures) });
            columnList.Add(new CsvColumn() { Name = "PriceGroupId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.PriceCategoryId, cultures), Relations = new[] { new CsvRelation() { CsvFile = "pricegroups.csv", Column = "PriceGroupId" } } });
            columnList.Add(new CsvColumn() { Name = "PublishInWeb", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.PublishWeb, cultures) });
            columnList.Add(ExportHelper.CreateDateCsvColumn("StartWebPublishingOn", (ts_DataActivity a) => a.StartWeb, cultures));
            columnList.Add(new CsvColumn() { Name = "PublishInSale", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.PublishVK, cultures) });
            columnList.Add(ExportHelper.CreateDateCsvColumn("StartSalePublishingOn", (ts_DataActivity a) => a.StartVK, cultures));
            columnList.Add(new CsvColumn() { Name = "SaleStateId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.SaleStateId, cultures), Relations = new[] { new CsvRelation() { CsvFile = "salestates.csv", Column = "SaleStateId" } } });
            columnList.Add(new CsvColumn() { Name = "ExternalActivityId", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ExterneSpielplanID, cultures) });
            // ExportHelper builds the LastModifiedOn column, and the values in that column come
            // from LastModifiedOnWholeActivity.
            columnList.Add(ExportHelper.CreateLastModifiedOnCsvColumn(cultures));

            // ChangeNote takes its caption from ts_DataActivityDetails, whose PublicChangeNote the
            // row function reads.
            columnList.Add(new CsvColumn() { Name = "ChangeNote", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivityDetails a) => a.PublicChangeNote, cultures) });
            columnList.Add(new CsvColumn() { Name = "Note", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.BemerkungOnly, cultures) });
            // Declared as String, matching the row function, which turns the cost unit id into a
            // string or leaves it empty.
            columnList.Add(new CsvColumn() { Name = "CostUnitId", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.CostUnit, cultures) });
            // Self-relation: a parent id points back to the ActivityId column of this same file.
            columnList.Add(new CsvColumn() { Name = "ParentActivityId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ParentActivity, cultures), Relations = new[] { new CsvRelation() { CsvFile = FileName, Column = IdentityColumnName } } });
            // Uses the same filter as InitializeFunctions, but checks for duplicates against the
            // metadata column names collected so far.
            if (m_exportFieldData)
            {
                var knownProductionFields = ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>();

                foreach (var type in knownProductionFields.Where(n => !n.KnownField.HasValue && n.IsExportable && n.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.Invisible).Where(n => !columnList.Any(nn => nn.Name.EqualsIC(n.Code))))
                {
                    CsvColumn column = new CsvColumn
                    {
                        Name = type.Code,
                        DataType = ExportHelper.ConvertFieldTypeToCsvDataType(type.DataType),
                        LocalizedNames = cultures.Select(n => new LocalizedValue { Value = type.Name, Culture = n.TwoLetterISOLanguageName }).ToArray()
                    };

                    columnList.Add(column);
                }
            }

            // DisplayFormat refers to columns by name in brackets, so renaming Date, StartTime,
            // ActivityCategoryId or StageId means updating this string too.
            return new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "[Date] [StartTime] [ActivityCategoryId] [StageId]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivity a) => a.ActivityId, cultures),
                Columns = columnList.ToArray()
            };
        }
    }
}
