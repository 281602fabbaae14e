/*
 * Defines the CSV columns for subscriptions that belong to a season, linking each
 * ts_DataSubscription row to its season and to its subscription type. InitializeFunctions returns
 * the header and selector pairs that the CsvDataBuilder base uses. Names are cleaned of line
 * breaks, and the usual audit columns are added.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for season subscription data.
    /// </summary>
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            // Column names are shifted against the properties: SeasonSubscriptionId reads
            // SubscriptionId, SubscriptionId reads SubscriptionTypeId, ShortName reads Name, and
            // Name reads LongName. Renaming either side therefore needs care to keep the pairs
            // matched.
            return
                new[]
                {
                    new Tuple<string, Func<ts_DataSubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
                    new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", data => data.SubscriptionTypeId),
                    new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
                    new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataSubscription, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
                    new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                    new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
                };
        }

        #endregion
    }
}
