using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for subscriptions data.
    /// </summary>
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataSubscriptionType, object>>[] InitializeFunctions()
        {
            // Name is exported as ShortName and LongName as Name. The SubscriptionId here is
            // SubscriptionTypeId, the same value that SeasonSubscriptionsDataBuilder writes in its
            // SubscriptionId column, so both files join on it. Keep the header names and their
            // order unchanged.
            return
                new[]
                {
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("SubscriptionId", data => data.SubscriptionTypeId),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataSubscriptionType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        #endregion
    }
}
