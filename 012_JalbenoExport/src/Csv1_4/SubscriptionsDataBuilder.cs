/*
 * Emits five CSV columns for each ts_DataSubscriptionType: the type id, a short and a long name,
 * and the last modification date and user. Both names pass through ConvertLineBreaks.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;


namespace Jalbeno.Export.Csv1_4
{
    public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
    {
        override protected Tuple<String, Func<ts_DataSubscriptionType, Object>>[] InitializeFunctions()
        {
            // ShortName is filled from Name and Name from LongName. SubscriptionId reads
            // SubscriptionTypeId, the same property that SeasonSubscriptionsDataBuilder writes to
            // its SubscriptionId column.
            return new[]
            {
                // SU_01
                new Tuple<String, Func<ts_DataSubscriptionType, object>>("SubscriptionId",
                    data => data.SubscriptionTypeId),
           
                // SU_02
                new Tuple<String, Func<ts_DataSubscriptionType, object>>("ShortName",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),

                // SU_03
                new Tuple<String, Func<ts_DataSubscriptionType, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.LongName)),

                // SU_04
                new Tuple<String, Func<ts_DataSubscriptionType, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),

                // SU_05
                new Tuple<String, Func<ts_DataSubscriptionType, object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }

}
