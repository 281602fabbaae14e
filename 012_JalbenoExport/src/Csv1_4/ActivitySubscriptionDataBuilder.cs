/*
 * Emits the link between an activity and a season subscription as four named values for the 1.4
 * CSV export. The two ids are passed through unchanged, and the last-modified date and user are
 * formatted through ExportHelper.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
  // ReSharper disable once InconsistentNaming
  public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
  {
    protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
    {
      // SeasonSubscriptionId is filled from the record's SubscriptionId field.
      return
        new[]
        {
          Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
          Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
          Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
          Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };
    }
  }
}
