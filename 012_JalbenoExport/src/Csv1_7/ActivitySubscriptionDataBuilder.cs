/*
 * Writes one CSV row per activity-to-subscription record in the 1.7 layout, with the two ids
 * followed by the last-modified date and user columns.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
{
  /// <summary>
  /// The record's SubscriptionId is written under the header SeasonSubscriptionId. The date goes
  /// through GetInvariantLongDate and the user through GetUserName.
  /// </summary>
  protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
  {
    return
    [
      Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
        "ActivityId",
        data => data.ActivityId),
      Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
        "SeasonSubscriptionId",
        data => data.SubscriptionId),
      Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      Tuple.Create<string, Func<ts_DataActivitySubscription, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.UserModified))
    ];
  }
}
