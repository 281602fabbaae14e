/*
 * Turns ts_DataActivity records into the rows of activities.csv and describes that file's layout
 * to metadata consumers. InitializeFunctions supplies, for each column, a header and a lambda that
 * reads and formats one record's value. GetMetaData builds a CsvFile whose Columns list names the
 * same headers in the same order. Each column gets a data type and localized display names, and
 * foreign keys get a relation to another exported file. Nothing links the two lists but their
 * literal names and order, so adding, removing, renaming or reordering a column means editing both
 * methods.
 */
namespace Jalbeno.Export.Csv1_10
{
    using System;
    using System.Globalization;
    using System.Linq.Expressions;

    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataTypes.Enums;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    /// <summary>
    /// Serves as a CsvDataBuilder closed over ts_DataActivity and as an ICsvMetaDataProvider, so
    /// one class carries both the cell values and the description of the same file. Several headers
    /// differ from the property they read. ActivityCategoryId reads ActivityTypeId, StageId reads
    /// LocationId, PriceGroupId reads PriceCategoryId, PublishInSale reads PublishVK and
    /// ExternalActivityId reads ExterneSpielplanID. A header can therefore be renamed without
    /// touching the data class, and the property can be renamed without changing the output.
    /// </summary>
    public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Serves as the Name of the described file and as the target file of the ParentActivityId
        /// relation, so both change together when this value changes.
        /// </summary>
        public const string FileName = "activities.csv";
        /// <summary>
        /// Header of the key column. The ActivityId extractor, the first metadata column and the
        /// ParentActivityId self-relation all use this constant, so the three stay consistent if it
        /// is renamed.
        /// </summary>
        public const string IdentityColumnName = "ActivityId";

        /// <inheritdoc/>
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // Each tuple pairs a header with a lambda over one record, listed in the same order as
            // the Columns in GetMetaData. Dates, times and booleans pass through ExportHelper
            // helpers. AlternativeTitle and ChangeNote go through ConvertLineBreaks, while Note is
            // emitted as is. The null-guarded columns yield an empty string: ChangeNote when
            // AuffDetails is null, CostUnitId when CostUnit is null, and ParentActivityId when it
            // has no value. A record without a parent therefore gets an empty ParentActivityId
            // cell, and one with a parent gets the value formatted with the D specifier.
            // LastModifiedOn reads LastModifiedOnWholeActivity and LastModifiedBy reads
            // UserModified.
            return
                [
                    Tuple.Create<string, Func<ts_DataActivity, object>>(IdentityColumnName, data => data.ActivityId),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "ActivityCategoryId",
                        data => data.ActivityTypeId),
                    Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
                    Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "Date",
                        data => ExportHelper.GetInvariantLongDate(data.Date)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "StartTime",
                        data => ExportHelper.GetTime(data.Start)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "EndTime",
                        data => ExportHelper.GetTime(data.End)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "PrintStartTime",
                        data => ExportHelper.ConvertBoolToString(data.PrintStart)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "PrintEndTime",
                        data => ExportHelper.ConvertBoolToString(data.PrintEnd)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "AlternativeTitle",
                        data => ExportHelper.ConvertLineBreaks(data.AlternativeTitle)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "PlanningStateId",
                        data => data.ActivityStatus.Status.GetVal()),
                    Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "PublishInWeb",
                        data => ExportHelper.ConvertBoolToString(data.PublishWeb)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "StartWebPublishingOn",
                        data => ExportHelper.GetInvariantLongDate(data.StartWeb)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "PublishInSale",
                        data => ExportHelper.ConvertBoolToString(data.PublishVK)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "StartSalePublishingOn",
                        data => ExportHelper.GetInvariantLongDate(data.StartVK)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "SaleStateId",
                        data => ExportHelper.GetStringValue(data.SaleStateId)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "ExternalActivityId",
                        data => data.ExterneSpielplanID),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "LastModifiedOn",
                        data => ExportHelper.GetInvariantLongDate(data.LastModifiedOnWholeActivity)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "LastModifiedBy",
                        data => ExportHelper.GetUserName(data.UserModified)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "ChangeNote",
                        data => data.AuffDetails == null
                            ? string.Empty
                            : ExportHelper.ConvertLineBreaks(data.AuffDetails.PublicChangeNote)),
                    Tuple.Create<string, Func<ts_DataActivity, object>>("Note", data => data.BemerkungOnly),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "CostUnitId",
                        data => data.CostUnit != null ? data.CostUnit.CostUnitId.ToString() : string.Empty),
                    Tuple.Create<string, Func<ts_DataActivity, object>>(
                        "ParentActivityId",
                        data => data.ParentActivityId.HasValue ? $"{data.ParentActivityId.Value:D}" : string.Empty)
                ];
        }

        /// <summary>
        /// Builds a fresh CsvFile on each call. The cultures array, which is empty when the method
        /// is called with no arguments, is passed unchanged to every localized-name helper, every
        /// date and time column factory and the enum data type. Every column therefore gets names
        /// for the same set of cultures.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to columns by their Name in square brackets, so renaming Date,
            // StartTime, ActivityCategoryId or StageId also requires editing this string. The
            // file's own LocalizedNames come from the ActivityId property, the same source as the
            // key column. Foreign-key columns carry a CsvRelation that names the target file and
            // its column, such as stages.csv and StageId for StageId. Date, time and last-modified
            // columns come from ExportHelper factory methods rather than inline CsvColumn objects.
            // PlanningStateId is typed as an enum data type built from ts_AuffStatus, to go with
            // the GetVal value its extractor writes. ChangeNote takes its localized names from
            // ts_DataActivityDetails.PublicChangeNote, because its value comes from the nested
            // AuffDetails object. CostUnitId is typed String, matching the ToString conversion its
            // extractor applies.
            return new CsvFile
                       {
                           Name = FileName,
                           DisplayFormat = "[Date] [StartTime] [ActivityCategoryId] [StageId]",
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                               a => a.ActivityId,
                               cultures),
                           Columns =
                               [
                                   new CsvColumn
                                       {
                                           // The key column. ParentActivityId at the end of this
                                           // list relates back to it through FileName and
                                           // IdentityColumnName, so one activity row can point to
                                           // another row of the same file.
                                           Name = IdentityColumnName,
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.ActivityId,
                                               cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "ActivityCategoryId",
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.ActivityTypeId,
                                               cultures),
                                           Relations =
                                               [
                                                   new CsvRelation { CsvFile = "activitycategories.csv", Column = "ActivityCategoryId" }
                                               ]
                                       },
                                   new CsvColumn
                                       {
                                           Name = "StageId",
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.LocationId,
                                               cultures),
                                           Relations = [new CsvRelation { CsvFile = "stages.csv", Column = "StageId" }]
                                       },
                                   new CsvColumn
                                       {
                                           Name = "ProductionId",
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.ProductionId,
                                               cultures),
                                           Relations =
                                               [
                                                   new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" }
                                               ]
                                       },
                                   ExportHelper.CreateDateCsvColumn<ts_DataActivity>("Date", a => a.Date, cultures),
                                   ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("StartTime", a => a.Start, cultures),
                                   ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("EndTime", a => a.End, cultures),
                                   new CsvColumn
                                       {
                                           Name = "PrintStartTime",
                                           DataType = CsvDataType.Boolean,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                                   a => a.PrintStartTime,
                                                   cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "PrintEndTime",
                                           DataType = CsvDataType.Boolean,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                                   a => a.PrintEndTime,
                                                   cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "AlternativeTitle",
                                           DataType = CsvDataType.String,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                                   a => a.AlternativeTitle,
                                                   cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "PlanningStateId",
                                           DataType = CsvDataType.CreateEnumDataType<ts_AuffStatus>(cultures),
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.ActivityStatus,
                                               cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "PriceGroupId",
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.PriceCategoryId,
                                               cultures),
                                           Relations =
                                               [
                                                   new CsvRelation { CsvFile = "pricegroups.csv", Column = "PriceGroupId" }
                                               ]
                                       },
                                   new CsvColumn
                                       {
                                           Name = "PublishInWeb",
                                           DataType = CsvDataType.Boolean,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                                   a => a.PublishWeb,
                                                   cultures)
                                       },
                                   ExportHelper.CreateDateCsvColumn<ts_DataActivity>(
                                       "StartWebPublishingOn",
                                       a => a.StartWeb,
                                       cultures),
                                   new CsvColumn
                                       {
                                           Name = "PublishInSale",
                                           DataType = CsvDataType.Boolean,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                                   a => a.PublishVK,
                                                   cultures)
                                       },
                                   ExportHelper.CreateDateCsvColumn<ts_DataActivity>(
                                       "StartSalePublishingOn",
                                       a => a.StartVK,
                                       cultures),
                                   new CsvColumn
                                       {
                                           Name = "SaleStateId",
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.SaleStateId,
                                               cultures),
                                           Relations =
                                               [
                                                   new CsvRelation { CsvFile = "salestates.csv", Column = "SaleStateId" }
                                               ]
                                       },
                                   new CsvColumn
                                       {
                                           Name = "ExternalActivityId",
                                           DataType = CsvDataType.String,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                                   a => a.ExterneSpielplanID,
                                                   cultures)
                                       },
                                   ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                   ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                                   new CsvColumn
                                       {
                                           Name = "ChangeNote",
                                           DataType = CsvDataType.String,
                                           LocalizedNames =
                                               ExportHelper.CreateLocalizedNamesForProperty<
                                                   ts_DataActivityDetails>(a => a.PublicChangeNote, cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "Note",
                                           DataType = CsvDataType.String,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.BemerkungOnly,
                                               cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "CostUnitId",
                                           DataType = CsvDataType.String,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.CostUnit,
                                               cultures)
                                       },
                                   new CsvColumn
                                       {
                                           Name = "ParentActivityId",
                                           DataType = CsvDataType.Int,
                                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(
                                               a => a.ParentActivity,
                                               cultures),
                                           Relations =
                                               [
                                                   new CsvRelation { CsvFile = FileName, Column = IdentityColumnName }
                                               ]
                                       }
                               ]
                       };
        }
    }
}
