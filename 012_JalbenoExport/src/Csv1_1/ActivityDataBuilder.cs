/*
 * Describes the CSV columns for activity records by handing the shared CsvDataBuilder base an
 * ordered list of header names, each paired with a function that pulls one value out of a
 * ts_DataActivity. Raw ids are passed through unchanged. Dates, times, yes/no flags, free text and
 * user references each go through the matching ExportHelper conversion, so changing how such a
 * value looks in the file means changing ExportHelper rather than this list.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    /// Holds no state of its own. All it adds is the column table returned by InitializeFunctions,
    /// and the inherited builder uses that table to write the rows.
    /// </summary>
    public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>
    {
        /// <summary>
        /// Initializes all columns that will processed for each <see cref="ts_DataActivity"/> to create
        /// the CSV file after the call of <see cref="BuildCsvStream(List{ts_DataActivity})"/>
        /// </summary>
        /// <returns></returns>
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // Several headers do not match the property they read: ActivityCategoryId takes
            // ActivityTypeId, StageId takes LocationId, AlternativeTitle takes BemerkungOnly and
            // LastModifiedOn takes LastModifiedOnWholeActivity. A rename on one side therefore
            // leaves the other side untouched. PlanningStateId reads through
            // ActivityStatus.Status. SaleStateId wraps its Func explicitly instead of giving
            // generic type arguments, which yields the same tuple type as the other entries.
            return new Tuple<string, Func<ts_DataActivity, object>>[] { 
                Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityId", (data) => data.ActivityId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityCategoryId", (data) => data.ActivityTypeId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", (data) => data.LocationId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", (data) => data.ProductionId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("Date", (data) => ExportHelper.GetInvariantLongDate(data.Date)),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StartTime", (data) => ExportHelper.GetTime(data.Start)),       
                Tuple.Create<string, Func<ts_DataActivity, object>>("EndTime", (data) => ExportHelper.GetTime(data.End)),       
                Tuple.Create<string, Func<ts_DataActivity, object>>("PrintStartTime", (data) => ExportHelper.ConvertBoolToString(data.PrintStart)),       
                Tuple.Create<string, Func<ts_DataActivity, object>>("PrintEndTime", (data) => ExportHelper.ConvertBoolToString(data.PrintEnd)),       
                Tuple.Create<string, Func<ts_DataActivity, object>>("AlternativeTitle", (data) => ExportHelper.ConvertLineBreaks(data.BemerkungOnly)),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PlanningStateId", (data) => data.ActivityStatus.Status.GetVal()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", (data) => data.PriceCategoryId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInWeb", (data) =>ExportHelper.ConvertBoolToString(data.PublishWeb)),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StartWebPublishingOn", (data) => ExportHelper.GetInvariantLongDate(data.StartWeb)),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInSale", (data) =>ExportHelper.ConvertBoolToString(data.PublishVK)),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StartSalePublishingOn", (data) =>ExportHelper.GetInvariantLongDate(data.StartVK)),
                Tuple.Create("SaleStateId", new Func<ts_DataActivity, object>((data) => ExportHelper.GetStringValue<int>(data.SaleStateId))),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ExternalActivityId", (data) =>data.ExterneSpielplanID),
                Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedOn", (data) =>ExportHelper.GetInvariantLongDate(data.LastModifiedOnWholeActivity)),
                Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedBy", (data) =>ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
