/*
 * Maps activity category records (ts_DataActivityType) to CSV columns through the
 * InitializeFunctions override, pairing each column heading with a function that reads one value
 * from a record. The columns are the ID, the category as a number, the name and print name, and
 * the last-modified date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
    {
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // Category is written with the "D" format, so the column holds a decimal number rather
            // than a name. Both text fields pass through ConvertLineBreaks, and the ID is returned
            // unchanged.
            return new[]
                       {
                           Tuple.Create<string, Func<ts_DataActivityType, object>>("ActivityCategoryId", activityCategory => activityCategory.ActivityTypeId),
                           Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
                           Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", activityCategory => activityCategory.Name.ConvertLineBreaks()),
                           Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", activityCategory => activityCategory.PrintName.ConvertLineBreaks()),

                           Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                       };
        }
    }
}
