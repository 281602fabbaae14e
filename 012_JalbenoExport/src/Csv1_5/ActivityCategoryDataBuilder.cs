/*
 * Turns one activity category record into CSV columns by giving CsvDataBuilder an array of header
 * names, each paired with a selector function. Everything else is left to the base class. Name and
 * PublishName go through ExportHelper.ConvertLineBreaks. The modification date goes through
 * GetInvariantLongDate and the modifying user through GetUserName.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
{
    protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
    {
        // Category is formatted with the "D" specifier, so the Type column holds its numeric value
        // as decimal digits: a value of 3 is written "3", not a member name. PublishName is read
        // from PrintName, and ActivityCategoryId from ActivityTypeId. Each selector returns
        // object, so numeric ids are boxed as they leave the lambda.
        return new Tuple<string, Func<ts_DataActivityType, object>>[]
               {
                   Tuple.Create<string, Func<ts_DataActivityType, object>>(
                       "ActivityCategoryId",
                       activityCategory => activityCategory.ActivityTypeId
                   ),
                   Tuple.Create<string, Func<ts_DataActivityType, object>>(
                       "Type",
                       activityCategory => activityCategory.Category
                                                           .ToString("D")
                   ),
                   Tuple.Create<string, Func<ts_DataActivityType, object>>(
                       "Name",
                       // ReSharper disable once ConvertClosureToMethodGroup
                       activityCategory => ExportHelper.ConvertLineBreaks(
                           activityCategory.Name
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivityType, object>>(
                       "PublishName",
                       // ReSharper disable once ConvertClosureToMethodGroup
                       activityCategory => ExportHelper.ConvertLineBreaks(
                           activityCategory.PrintName
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivityType, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModified
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataActivityType, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   )
               };
    }
}
