/*
 * Maps each link between an activity and a season subscription to a four-column CSV row, by giving
 * the CsvDataBuilder base one header name and one extractor per column.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;
using System.Collections.Generic;

namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    /// Adds only the column table; rows are written by the base class.
    /// </summary>
    public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
    {
        /// <summary>
        /// Initializes all columns that will processed for each <see cref="ts_DataActivitySubscription"/> to create
        /// the CSV file after the call of <see cref="BuildCsvStream(List{ts_DataActivitySubscription})"/>
        /// </summary>
        /// <returns></returns>
        protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
        {
            // The SeasonSubscriptionId header is filled from SubscriptionId. Both ids are written
            // unconverted, while the modification date and user go through ExportHelper.
            return new Tuple<string, Func<ts_DataActivitySubscription, object>>[] {
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId",(data) => data.ActivityId),
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId",(data) => data.SubscriptionId),
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn",(data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedBy",(data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
