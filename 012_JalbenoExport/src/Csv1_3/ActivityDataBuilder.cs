/*
 * Maps ts_DataActivity records to the columns of the activity CSV export. InitializeFunctions
 * returns an ordered array of header name and extractor pairs. The lambdas are not run when the
 * array is built but later, each time one is invoked for a record, so they read the record's state
 * at that moment. Ids pass through as they are, dates go through GetInvariantLongDate, times
 * through GetTime, flags through ConvertBoolToString and free text through ConvertLineBreaks.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;
public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>
{
    /// <summary>
    /// Returns 20 pairs. The position of each pair in the array is the only ordering information it
    /// carries, so inserting or moving an entry changes the order the base class sees.
    /// </summary>
    protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
    {
        // Several headers rename their source: LocationId becomes StageId, ActivityTypeId becomes
        // ActivityCategoryId, BemerkungOnly becomes AlternativeTitle, and PublishVK and StartVK
        // feed the sale columns. PlanningStateId is read from the nested ActivityStatus.Status
        // through GetVal. LastModifiedOn uses LastModifiedOnWholeActivity rather than a plain
        // LastModified value.
        return
        [
            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "ActivityId",
                data => data.ActivityId),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "ActivityCategoryId",
                data => data.ActivityTypeId),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "StageId",
                data => data.LocationId),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "ProductionId",
                data => data.ProductionId),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "Date",
                data => data.Date.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "StartTime",
                data => data.Start.GetTime()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "EndTime",
                data => data.End.GetTime()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "PrintStartTime",
                data => data.PrintStart.ConvertBoolToString()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "PrintEndTime",
                data => data.PrintEnd.ConvertBoolToString()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "AlternativeTitle",
                data => data.BemerkungOnly.ConvertLineBreaks()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "PlanningStateId",
                data => data.ActivityStatus.Status.GetVal()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "PriceGroupId",
                data => data.PriceCategoryId),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "PublishInWeb",
                data => data.PublishWeb.ConvertBoolToString()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "StartWebPublishingOn",
                data => data.StartWeb.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "PublishInSale",
                data => data.PublishVK.ConvertBoolToString()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "StartSalePublishingOn",
                data => data.StartVK.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "SaleStateId",
                data => data.SaleStateId.GetStringValue()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "ExternalActivityId",
                data => data.ExterneSpielplanID),
                
            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "LastModifiedOn",
                data => data.LastModifiedOnWholeActivity.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataActivity, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName())
        ];
    }
}
