/*
 * Produces the activities CSV for the 2.2 export, made of two parts that have to stay aligned:
 * per-row value functions and a column metadata description. InitializeFunctions builds a list of
 * column name and selector pairs that the CsvDataBuilder base applies to each ts_DataActivity.
 * GetMetaData describes the same columns with data types, localized headers and relations to other
 * CSV files in the export. When the constructor flag is set, both methods append one extra column
 * for each eligible production field type from ts_evt.DataCache, using the same filter, so data
 * and metadata get matching extra columns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Acts both as the row builder for activities (through the generic base) and as the metadata
    /// provider for the same file. Column names used in InitializeFunctions and in GetMetaData are
    /// matched only by string, so renaming a column in one place also requires the same change in
    /// the other.
    /// </summary>
    public class ActivityDataBuilder: CsvDataBuilder<ts_DataActivity>, ICsvMetaDataProvider
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and read by both InitializeFunctions and GetMetaData.
        /// Because both read the same flag, an instance either adds the dynamic production field
        /// columns to both the rows and the metadata, or to neither.
        /// </summary>
        private readonly bool m_exportFieldData;
        /// <summary>
        /// Used as the CsvFile name in the metadata and as the target of the ParentActivityId
        /// relation, which makes that relation point back into this same file.
        /// </summary>
        public const string FileName = "activities.csv";
        /// <summary>
        /// Serves as the name of the first data column, the first metadata column and the column
        /// the ParentActivityId relation refers to, so these three stay consistent through this one
        /// constant.
        /// </summary>
        public const string IdentityColumnName = "ActivityId";

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the flag; no columns are built here. Column lists are produced later, when
        /// the base class calls InitializeFunctions and when a caller asks for GetMetaData.
        /// </summary>
        public ActivityDataBuilder(bool exportFieldData)
        {
            m_exportFieldData = exportFieldData;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the ordered column name and value selector pairs used to turn each activity into
        /// one CSV row. The fixed columns come first, then, if field data export is on, one column
        /// per dynamic production field type. The array is rebuilt from scratch on every call and
        /// holds the master data that was in the cache at that moment.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // Each selector converts its value through ExportHelper so the output does not depend
            // on culture: dates go through GetInvariantLongDate, times through GetTime, booleans
            // through ConvertBoolToString and free text through ConvertLineBreaks. Values that can
            // be missing are turned into an empty string here: ChangeNote when AuffDetails is
            // null, CostUnitId when CostUnit is null, and ParentActivityId when it has no value
            // (otherwise it is formatted with "D"). LastModifiedOn uses
            // LastModifiedOnWholeActivity below, so edits to the AlternativeTitle or Writer field
            // data also move the timestamp.
            List<Tuple<string, Func<ts_DataActivity, object>>> functionList = new List<Tuple<string, Func<ts_DataActivity, object>>>
                                                                                  {
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>(IdentityColumnName, data => data.ActivityId),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityTypeId", data => data.ActivityTypeId),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("Date", data => ExportHelper.GetInvariantLongDate(data.Date)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("StartTime", data => ExportHelper.GetTime(data.Start)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("EndTime", data => ExportHelper.GetTime(data.End)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("PrintStartTime", data => ExportHelper.ConvertBoolToString(data.PrintStart)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("PrintEndTime", data => ExportHelper.ConvertBoolToString(data.PrintEnd)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("InternalTitle", data => ExportHelper.ConvertLineBreaks(data.AlternativeTitle)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("AlternativeTitle", data => ExportHelper.ConvertLineBreaks(data.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.AlternativeTitle))),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("Writer", data => ExportHelper.ConvertLineBreaks(data.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.Writer))),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityStatusId", data => data.ActivityStatusId),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInWeb", data => ExportHelper.ConvertBoolToString(data.PublishWeb)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("StartWebPublishingOn", data => ExportHelper.GetInvariantLongDate(data.StartWeb)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInSale", data => ExportHelper.ConvertBoolToString(data.PublishVK)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("StartSalePublishingOn", data => ExportHelper.GetInvariantLongDate(data.StartVK)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("SaleStateId", data => ExportHelper.GetStringValue(data.SaleStateId)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("ExternalActivityId", data => data.ExterneSpielplanID),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("ChangeNote", data => data.AuffDetails == null ? string.Empty : ExportHelper.ConvertLineBreaks(data.AuffDetails.PublicChangeNote)),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("Note", data => data.BemerkungOnly),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("CostUnitId", data => data.CostUnit == null ? string.Empty : data.CostUnit.CostUnitId.ToString()),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("ParentActivityId", data => data.ParentActivityId?.ToString("D") ?? string.Empty),
                                                                                      Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(LastModifiedOnWholeActivity(data)))
                                                                                  };
            // The dynamic columns are added only after all fixed columns are in the list, so the
            // duplicate check below can see every fixed name.
            if (m_exportFieldData)
            {
                // A field type qualifies only if it has no KnownField (the known ones already have
                // fixed columns), is marked exportable and is visible somewhere. The second Where
                // runs lazily against functionList while the loop is adding to it. As a result, a
                // code that matches an existing column under EqualsIC is skipped. That covers both
                // a fixed name such as "Writer" and the code of a field type added earlier in the
                // same loop. For example, if two field types both have the code "Genre", only the
                // first one becomes a column.
                foreach (ts_DataProductionFieldTypes type in ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>().Where(n =>
                                                                                                   n.KnownField == null &&
                                                                                                   n.IsExportable &&
                                                                                                   n.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.ShowNowhere).
                                                                                               Where(n => !functionList.Any(nn => nn.Item1.EqualsIC(n.Code))))
                {
                    // Each loop iteration has its own foreach variable, so every lambda keeps its
                    // own field type and looks up only that type's value in the activity's
                    // dictionary.
                    Tuple<string, Func<ts_DataActivity, object>> func = Tuple.Create<string, Func<ts_DataActivity, object>>(type.Code,
                                                                                                                             data => 
                                                                                                                                     {
                                                                                                                                         ts_DataActivityProductionFieldData fieldData;
                                                                                                                                         // The dictionary is keyed by the field type object
                                                                                                                                         // itself, so the lookup succeeds only when the
                                                                                                                                         // activity holds data for this exact type instance
                                                                                                                                         // from the cache.
                                                                                                                                         if (data.InternalActivityProductionFieldsDictionary.TryGetValue(type, out fieldData))
                                                                                                                                             return ExportHelper.GetProductionFieldDataExportValue(fieldData);
                                                                                                                                         // An activity with no data for this field type
                                                                                                                                         // produces null for the cell instead of an
                                                                                                                                         // exception. How null is written is left to the base
                                                                                                                                         // class.
                                                                                                                                         return null;
                                                                                                                                     });
                    // Appending here also makes this code visible to the duplicate check for the
                    // field types that follow.
                    functionList.Add(func);
                }
            }
            // The order of this array is the column order of the rows. GetMetaData builds its own
            // list on its own, so it does not read this array.
            return functionList.ToArray();
        }

        /// <summary>
        /// Computes the latest modification time of an activity, counting the values of its two
        /// known production fields and not only the activity itself. It starts from the activity's
        /// own LastModifiedOnWholeActivity and raises the result whenever a field data object
        /// exists and is newer. For example, if the activity is at 10:00, AlternativeTitle data is
        /// at 11:30 and there is no Writer data, the result is 11:30. If the activity is at 12:00
        /// and both field values are older, the result stays 12:00.
        /// </summary>
        public DateTime LastModifiedOnWholeActivity(ts_DataActivity activity)
        {
            // The activity's own timestamp is the lower bound, so the result is never earlier than
            // it, even when neither known field has data.
            DateTime maxModified = activity.LastModifiedOnWholeActivity;
            // A null field data object means the activity has no value for that field, and it is
            // ignored instead of counting as a change.
            ts_DataActivityProductionFieldData fieldData = activity.GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields.AlternativeTitle);
            if (fieldData != null && fieldData.LastModified > maxModified)
            {
                maxModified = fieldData.LastModified;
            }
            // The same variable is reused for the Writer field. Because the comparison is against
            // the running maximum, the order of the two checks does not change the result.
            fieldData = activity.GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields.Writer);
            if (fieldData != null && fieldData.LastModified > maxModified)
            {
                maxModified = fieldData.LastModified;
            }
            // This value is formatted by GetInvariantLongDateTime in the LastModifiedOn selector.
            return maxModified;
        }

        /// <summary>
        /// Describes the file for consumers of the export: each column's name, data type, headers
        /// for the requested cultures and any foreign key relation into another CSV file. The
        /// cultures array is passed on to the ExportHelper factories and to the Select calls, so
        /// the inline localized name arrays below get exactly one entry per culture. An empty array
        /// gives empty arrays for those.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Most header names come from CreateLocalizedNamesForProperty, given an expression for
            // the matching ts_DataActivity or ts_DataActivityDetails property. Date and time
            // columns come from the CreateDateCsvColumn and CreateTimeCsvColumn factories, and
            // LastModifiedOn from CreateLastModifiedOnCsvColumn. In this list LastModifiedOn sits
            // after ExternalActivityId, while in the row functions it is last, so consumers that
            // match by name are not affected by the order.
            List<CsvColumn> columnList = new List<CsvColumn>
                                             {
                                                 new CsvColumn
                                                     {
                                                         // The identity column is declared Int and has no
                                                         // relation. Other columns point to it by name,
                                                         // including ParentActivityId further down.
                                                         Name = IdentityColumnName,
                                                         DataType = CsvDataType.Int,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityId, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "ActivityTypeId",
                                                         DataType = CsvDataType.Int,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityTypeId, cultures),
                                                         Relations = new[]
                                                             {
                                                                 new CsvRelation
                                                                     {
                                                                         // Each relation names another export file and a
                                                                         // column in it. This string has to match the file
                                                                         // name that the builder for activity types uses,
                                                                         // because only the text links the two.
                                                                         CsvFile = "activitytypes.csv",
                                                                         Column = "ActivityTypeId"
                                                                     }
                                                             }
                                                     },
                                                 new CsvColumn
                                                 {
                                                     Name = "StageId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.LocationId, cultures),
                                                     Relations = new[]
                                                             {
                                                                 new CsvRelation
                                                                 {
                                                                     // The data column StageId is filled from LocationId,
                                                                     // and the header here is also taken from LocationId,
                                                                     // so the column name and the source property differ
                                                                     // on purpose in both places.
                                                                     CsvFile = "stages.csv",
                                                                     Column = "StageId"
                                                                 }
                                                             }
                                                 },
                                                 new CsvColumn
                                                 {
                                                     Name = "ProductionId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ProductionId, cultures),
                                                     Relations = new[]
                                                             {
                                                                 new CsvRelation
                                                                 {
                                                                     // Links each activity to its production row in
                                                                     // productions.csv by ProductionId.
                                                                     CsvFile = "productions.csv",
                                                                     Column = "ProductionId"
                                                                 }
                                                             }
                                                 },
                                                 ExportHelper.CreateDateCsvColumn<ts_DataActivity>("Date", a => a.Date, cultures),
                                                 ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("StartTime", a => a.Start, cultures),
                                                 ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("EndTime", a => a.End, cultures),
                                                 new CsvColumn
                                                     {
                                                         Name = "PrintStartTime",
                                                         DataType = CsvDataType.Boolean,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PrintStartTime, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "PrintEndTime",
                                                         DataType = CsvDataType.Boolean,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PrintEndTime, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "AlternativeTitle", 
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = new[]
                                                                              {
                                                                                  new LocalizedValue
                                                                                      {
                                                                                          Culture = "de",
                                                                                          Value = "Interner Titel"
                                                                                      }
                                                                              }
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "InternalTitle", 
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.AlternativeTitle, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "Writer",
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = cultures.Select(n => new LocalizedValue
                                                                                                   {
                                                                                                       Value = "Writer",
                                                                                                       Culture = n.TwoLetterISOLanguageName
                                                                                                   }).ToArray()
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "ActivityStatusId",
                                                         DataType = CsvDataType.CreateEnumDataType<ts_AuffStatus>(cultures),
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityStatus, cultures)
                                                     },
                                                 new CsvColumn
                                                 {
                                                     Name = "PriceGroupId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PriceCategoryId, cultures),
                                                     Relations = new[]
                                                             {
                                                                 new CsvRelation
                                                                 {
                                                                     // The data column PriceGroupId is filled from
                                                                     // PriceCategoryId, and the header uses the same
                                                                     // property.
                                                                     CsvFile = "pricegroups.csv",
                                                                     Column = "PriceGroupId"
                                                                 }
                                                             }
                                                 },
                                                 new CsvColumn
                                                     {
                                                         Name = "PublishInWeb", 
                                                         DataType = CsvDataType.Boolean,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PublishWeb, cultures)
                                                     },
                                                 ExportHelper.CreateDateCsvColumn<ts_DataActivity>("StartWebPublishingOn", a => a.StartWeb, cultures),
                                                 new CsvColumn
                                                     {
                                                         Name = "PublishInSale", 
                                                         DataType = CsvDataType.Boolean,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PublishVK, cultures)
                                                     },
                                                 ExportHelper.CreateDateCsvColumn<ts_DataActivity>("StartSalePublishingOn", a => a.StartVK, cultures),
                                                 new CsvColumn
                                                 {
                                                     Name = "SaleStateId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.SaleStateId, cultures),
                                                     Relations = new[]
                                                             {
                                                                 new CsvRelation
                                                                 {
                                                                     // SaleStateId is declared Int with a relation to
                                                                     // salestates.csv, while the row selector passes the
                                                                     // value through GetStringValue before writing it.
                                                                     CsvFile = "salestates.csv",
                                                                     Column = "SaleStateId"
                                                                 }
                                                             }
                                                 },
                                                 new CsvColumn
                                                     {
                                                         Name = "ExternalActivityId", 
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ExterneSpielplanID, cultures)
                                                     },
                                                 ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                                 new CsvColumn
                                                     {
                                                         Name = "ChangeNote", 
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityDetails>(a => a.PublicChangeNote, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "Note", 
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.BemerkungOnly, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "CostUnitId", 
                                                         DataType = CsvDataType.String,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.CostUnit, cultures)
                                                     },
                                                 new CsvColumn
                                                     {
                                                         Name = "ParentActivityId", 
                                                         DataType = CsvDataType.Int,
                                                         LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ParentActivity, cultures),
                                                         Relations = new[]
                                                                         {
                                                                             new CsvRelation
                                                                                 {
                                                                                     // Pointing the relation at FileName and
                                                                                     // IdentityColumnName makes ParentActivityId a
                                                                                     // reference to another row in this same activities
                                                                                     // file.
                                                                                     CsvFile = FileName,
                                                                                     Column = IdentityColumnName
                                                                                 }
                                                                         }
                                                     }
                                             };
            // The same flag and the same field type filter as in InitializeFunctions, so that
            // every dynamic data column gets a metadata entry with the same code.
            if (m_exportFieldData)
            {
                // As in InitializeFunctions, the duplicate check is evaluated lazily against
                // columnList while the loop adds to it. Codes that clash under EqualsIC with a
                // fixed column or with a field type added earlier are skipped. The same codes are
                // skipped on both sides as long as the cache returns the same master data for both
                // calls.
                foreach (ts_DataProductionFieldTypes type in ts_evt.DataCache.GetMasterDataList<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>().Where(n =>
                                                                                                                                                                n.KnownField == null &&
                                                                                                                                                                n.IsExportable &&
                                                                                                                                                                n.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.ShowNowhere).
                                                                                              Where(n => !columnList.Any(nn => nn.Name.EqualsIC(n.Code))))
                {
                    // The data type comes from the field type's own DataType through
                    // ConvertFieldTypeToCsvDataType. Every requested culture gets the field type's
                    // single Name as its header, with no per-language translation.
                    CsvColumn column = new CsvColumn
                                           {
                                               Name = type.Code,
                                               DataType = ExportHelper.ConvertFieldTypeToCsvDataType(type.DataType),
                                               LocalizedNames = cultures.Select(n => new LocalizedValue
                                                                                                 {
                                                                                                     Value = type.Name,
                                                                                                     Culture = n.TwoLetterISOLanguageName
                                                                                                 }).ToArray()
                                           };
                    // Added after the fixed columns, in the same order in which the data functions
                    // were added for the same master data list.
                    columnList.Add(column);
                }
            }
            // DisplayFormat refers to columns by their bracketed names, so renaming Date,
            // StartTime, ActivityTypeId or StageId means updating this string too. The file's
            // localized names reuse those of the ActivityId property.
            return new CsvFile
                       {
                           Name = FileName,
                           DisplayFormat = "[Date] [StartTime] [ActivityTypeId] [StageId]",
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityId, cultures),
                           Columns = columnList.ToArray()
                       };
        }
        #endregion
    }
}
