/*
 * Maps each ts_DataSubscription record to seven export values for the CsvDataBuilder base: two
 * ids, the season id, a short and a long name, and the last-change date and user.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
{
    protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
    {
        // The names shift against the properties: SubscriptionId is exported as
        // "SeasonSubscriptionId" and SubscriptionTypeId as "SubscriptionId". The record's Name
        // becomes "ShortName" and LongName becomes "Name". For example, a record with
        // SubscriptionTypeId 4 reports 4 under "SubscriptionId".
        return new[]
               {
                   Tuple.Create<string, Func<ts_DataSubscription, object>>(
                       "SeasonSubscriptionId",
                       data => data.SubscriptionId),
                   Tuple.Create<string, Func<ts_DataSubscription, object>>(
                       "SubscriptionId",
                       data => data.SubscriptionTypeId),
                   Tuple.Create<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
                   Tuple.Create<string, Func<ts_DataSubscription, object>>("ShortName", data => data.Name.ConvertLineBreaks()),
                   Tuple.Create<string, Func<ts_DataSubscription, object>>("Name", data => data.LongName.ConvertLineBreaks()),
                   Tuple.Create<string, Func<ts_DataSubscription, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                   Tuple.Create<string, Func<ts_DataSubscription, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
               };
    }
}
