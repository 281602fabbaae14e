/*
 * Describes how activity type records become CSV rows. Each column is a header name paired with a
 * lambda that reads and formats one value from a ts_DataActivityType, and the CsvDataBuilder base
 * class receives the whole set from InitializeFunctions.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;
public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
{
    protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
    {
        // Header names differ from property names here: ActivityTypeId feeds ActivityCategoryId
        // and PrintName feeds PublishName. Category is formatted with "D", so if it is an enum it
        // is written as its number, not its member name.
        return
        [
            Tuple.Create<string, Func<ts_DataActivityType, object>>(
                "ActivityCategoryId",
                activityCategory => activityCategory.ActivityTypeId),

            Tuple.Create<string, Func<ts_DataActivityType, object>>(
                "Type",
                activityCategory => activityCategory.Category.ToString("D")),

            Tuple.Create<string, Func<ts_DataActivityType, object>>(
                "Name",
                activityCategory => activityCategory.Name.ConvertLineBreaks()),

            Tuple.Create<string, Func<ts_DataActivityType, object>>(
                "PublishName",
                activityCategory => activityCategory.PrintName.ConvertLineBreaks()),

            Tuple.Create<string, Func<ts_DataActivityType, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataActivityType, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName())
        ];
    }
}
