/*
 * Describes the CSV columns for activity records (ts_DataActivity), with each entry pairing a
 * column heading with a function that reads one value from a record. Several headings differ from
 * the source property names: StageId comes from LocationId, PriceGroupId from PriceCategoryId,
 * ActivityCategoryId from ActivityTypeId and ExternalActivityId from ExterneSpielplanID. Dates,
 * times, flags and some text fields pass through formatting extensions before they are returned.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    /// <summary>
    /// Declares no fields and only overrides InitializeFunctions.
    /// </summary>
    public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>
    {
        /// <summary>
        /// Builds a new array on each call; nothing is cached here.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // Two optional parts are guarded: a null AuffDetails yields an empty ChangeNote, and a
            // null CostUnit yields an empty CostUnitId. Otherwise CostUnitId is converted with
            // ToString, so that column is a string in both cases. LastModifiedOn uses
            // LastModifiedOnWholeActivity, not a plain LastModified stamp. Date and both
            // publishing start dates use GetInvariantLongDate, while StartTime and EndTime use
            // GetTime. Note returns BemerkungOnly without ConvertLineBreaks. PlanningStateId reads
            // through ActivityStatus.Status, and SaleStateId uses GetStringValue.
            return new[]
                       {
                           Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityId", data => data.ActivityId),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityCategoryId", data => data.ActivityTypeId),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),

                           Tuple.Create<string, Func<ts_DataActivity, object>>("Date", data => data.Date.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("StartTime", data => data.Start.GetTime()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("EndTime", data => data.End.GetTime()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("PrintStartTime", data => data.PrintStart.ConvertBoolToString()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("PrintEndTime", data => data.PrintEnd.ConvertBoolToString()),

                           Tuple.Create<string, Func<ts_DataActivity, object>>("AlternativeTitle", data => data.AlternativeTitle.ConvertLineBreaks()),

                           Tuple.Create<string, Func<ts_DataActivity, object>>("PlanningStateId", data => data.ActivityStatus.Status.GetVal()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),

                           Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInWeb", data => data.PublishWeb.ConvertBoolToString()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("StartWebPublishingOn", data => data.StartWeb.GetInvariantLongDate()),

                           Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInSale", data => data.PublishVK.ConvertBoolToString()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("StartSalePublishingOn", data => data.StartVK.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("SaleStateId", data => data.SaleStateId.GetStringValue()),

                           Tuple.Create<string, Func<ts_DataActivity, object>>("ExternalActivityId", data => data.ExterneSpielplanID),

                           Tuple.Create<string, Func<ts_DataActivity, object>>(
                               "LastModifiedOn", data => data.LastModifiedOnWholeActivity.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),

                           Tuple.Create<string, Func<ts_DataActivity, object>>(
                               "ChangeNote",
                               data =>
                               data.AuffDetails == null
                                   ? string.Empty
                                   : data.AuffDetails.PublicChangeNote.ConvertLineBreaks()),
                           Tuple.Create<string, Func<ts_DataActivity, object>>("Note", data => data.BemerkungOnly),

                           Tuple.Create<string, Func<ts_DataActivity, object>>(
                               "CostUnitId",
                               data => data.CostUnit == null ? string.Empty : data.CostUnit.CostUnitId.ToString()),
                       };
        }
    }
}
