/*
 * Describes and produces activitysubscriptions.csv, a link table that joins activities to season
 * subscriptions. Each ts_DataActivitySubscription record becomes one row of ActivityId,
 * SeasonSubscriptionId and LastModifiedOn. GetMetaData declares both ids as Int columns that point
 * into activities.csv and seasonsubscriptions.csv.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Export.Csv2_1
{
    public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>, ICsvMetaDataProvider
    {
        public const string FileName = "activitysubscriptions.csv";

        protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
        {
            // The SeasonSubscriptionId cell is read from the record's SubscriptionId property, so
            // the header and the property name differ. GetMetaData uses the same header string for
            // this column.
            return new[]
                {
                    Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
                    Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
                    Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized names come from the SubscriptionActivityId property, whereas
            // activityStatus.csv takes them from a type.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.SubscriptionActivityId, cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // Both id columns carry a CsvRelation that names only the target file and
                        // its key column, with no DisplayFormat.
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a=>a.ActivityId,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "activities.csv", Column = "ActivityId" } }
                    },
                    new CsvColumn
                    {
                        Name = "SeasonSubscriptionId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a=>a.SubscriptionId,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "seasonsubscriptions.csv", Column = "SeasonSubscriptionId" } }
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
