/*
 * Defines the column set for exporting activity records. Each entry pairs a header with a selector
 * reading one value from a ts_DataActivity, and ExportHelper converts dates, times, booleans and
 * free text.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2;

public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>
{
    protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions() =>
    [
        new("ActivityId", data => data.ActivityId),
        new("ActivityCategoryId", data => data.ActivityTypeId),
        new("StageId", data => data.LocationId),
        new("ProductionId", data => data.ProductionId),
        new("Date", data => ExportHelper.GetInvariantLongDate(data.Date)),
        new("StartTime", data => ExportHelper.GetTime(data.Start)),
        new("EndTime", data => ExportHelper.GetTime(data.End)),
        new("PrintStartTime", data => ExportHelper.ConvertBoolToString(data.PrintStart)),
        new("PrintEndTime", data => ExportHelper.ConvertBoolToString(data.PrintEnd)),
        new("AlternativeTitle", data => ExportHelper.ConvertLineBreaks(data.BemerkungOnly)),
        new("PlanningStateId", data => data.ActivityStatus.Status.GetVal()),
        new("PriceGroupId", data => data.PriceCategoryId),
        new("PublishInWeb", data => ExportHelper.ConvertBoolToString(data.PublishWeb)),
        new("StartWebPublishingOn", data => ExportHelper.GetInvariantLongDate(data.StartWeb)),
        new("PublishInSale", data => ExportHelper.ConvertBoolToString(data.PublishVK)),
        new("StartSalePublishingOn", data => ExportHelper.GetInvariantLongDate(data.StartVK)),
        new("SaleStateId", data => ExportHelper.GetStringValue(data.SaleStateId)),
        new("ExternalActivityId", data => data.ExterneSpielplanID),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModifiedOnWholeActivity)),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];
}
