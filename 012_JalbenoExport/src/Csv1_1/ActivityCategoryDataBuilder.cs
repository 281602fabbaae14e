/*
 * Maps each activity category entity to one CSV row by pairing a column header with a selector
 * that reads its value from a ts_DataActivityType. The CsvDataBuilder base class receives these
 * pairs through the InitializeFunctions override. Text fields go through ExportHelper line-break
 * conversion, and the audit columns use the shared date and user helpers.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    ///     Builds a CSV import file for activity category data.
    /// </summary>
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // ActivityCategoryId comes from ActivityTypeId. Category is formatted with the "D"
            // specifier, so it is written as digits rather than as a name. PublishName is taken
            // from PrintName.
            return
                new[]
                {
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("ActivityCategoryId", activityCategory => activityCategory.ActivityTypeId),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("Name", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("PublishName", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    Tuple.Create<string, Func<ts_DataActivityType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        #endregion
    }
}
