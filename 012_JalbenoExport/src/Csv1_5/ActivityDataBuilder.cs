/*
 * Turns one activity record into the columns of an activity CSV row by returning header/selector
 * pairs to CsvDataBuilder. Ids pass through unchanged. Dates go through GetInvariantLongDate,
 * start and end times through GetTime, and flags through ConvertBoolToString. Free text goes
 * through ConvertLineBreaks. All of these value conversions are delegated to ExportHelper rather
 * than done here.
 */
using System;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>
{
    /// <summary>
    /// Several headers differ from the property read. StageId comes from LocationId,
    /// ActivityCategoryId from ActivityTypeId, and PriceGroupId from PriceCategoryId. PublishInSale
    /// and StartSalePublishingOn come from PublishVK and StartVK, and ExternalActivityId from
    /// ExterneSpielplanID. Editing a header string changes only the column name, while editing the
    /// lambda changes the data written.
    /// </summary>
    protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
    {
        // LastModifiedOn reads LastModifiedOnWholeActivity, not a LastModified property as the
        // other builders here do. ChangeNote guards AuffDetails: when it is null the column is an
        // empty string, otherwise PublicChangeNote goes through ConvertLineBreaks. PlanningStateId
        // is reached through ActivityStatus.Status and GetVal with no null check, so
        // ActivityStatus must be set on every exported activity. SaleStateId is passed through
        // GetStringValue rather than written raw. AlternativeTitle is taken from BemerkungOnly.
        return new Tuple<string, Func<ts_DataActivity, object>>[]
               {
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "ActivityId",
                       data => data.ActivityId
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "ActivityCategoryId",
                       data => data.ActivityTypeId
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "StageId",
                       data => data.LocationId
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "ProductionId",
                       data => data.ProductionId
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "Date",
                       data => ExportHelper.GetInvariantLongDate(data.Date)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "StartTime",
                       data => ExportHelper.GetTime(data.Start)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "EndTime",
                       data => ExportHelper.GetTime(data.End)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "PrintStartTime",
                       data => ExportHelper.ConvertBoolToString(
                           data.PrintStart
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "PrintEndTime",
                       data => ExportHelper.ConvertBoolToString(data.PrintEnd)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "AlternativeTitle",
                       // ReSharper disable once ConvertClosureToMethodGroup
                       data => ExportHelper.ConvertLineBreaks(
                           data.BemerkungOnly
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "PlanningStateId",
                       data => data.ActivityStatus.Status.GetVal()
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "PriceGroupId",
                       data => data.PriceCategoryId
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "PublishInWeb",
                       data => ExportHelper.ConvertBoolToString(
                           data.PublishWeb
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "StartWebPublishingOn",
                       data => ExportHelper.GetInvariantLongDate(data.StartWeb)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "PublishInSale",
                       data => ExportHelper.ConvertBoolToString(data.PublishVK)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "StartSalePublishingOn",
                       data => ExportHelper.GetInvariantLongDate(data.StartVK)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "SaleStateId",
                       data => ExportHelper.GetStringValue(data.SaleStateId)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "ExternalActivityId",
                       data => data.ExterneSpielplanID
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModifiedOnWholeActivity
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   ),
                   Tuple.Create<string, Func<ts_DataActivity, object>>(
                       "ChangeNote",
                       data => data.AuffDetails == null
                           ? string.Empty
                           : ExportHelper.ConvertLineBreaks(
                               data.AuffDetails.PublicChangeNote
                           )
                   )
               };
    }
}
