/*
 * Exports the links between activities and season subscriptions to activitysubscriptions.csv.
 * InitializeFunctions reads the activity id, the subscription id and the formatted modification
 * date from each ts_DataActivitySubscription. GetMetaData describes those columns for the given
 * cultures, and relates both Int id columns to the files holding the referenced rows, so each row
 * pairs one activity id with one subscription id.
 */
using System;
using System.Globalization;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Builds results for <seealso cref="ts_DataActivitySubscription"/>.
    /// </summary>
    public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file to be used to store export results.
        /// </summary>
        public const string FileName = "activitysubscriptions.csv";

        /// <inheritdoc />
        protected override System.Tuple<string, System.Func<ts_DataActivitySubscription, object>>[] InitializeFunctions() => new System.Tuple<string, System.Func<ts_DataActivitySubscription, object>>[]
        {
            System.Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", (data) => data.ActivityId),
            System.Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", (data) => data.SubscriptionId),
            System.Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDateTime(data.LastModified))
        };

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's captions come from the SubscriptionActivityId property, which is not
            // itself an exported column. The description is built in full before it is returned.
            var result = new CsvFile()
            {
                Name = ActivitySubscriptionDataBuilder.FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.SubscriptionActivityId, cultures),

                Columns = new CsvColumn[]
                {
                    new CsvColumn()
                    {
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.ActivityId, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                // The relation points at the ActivityId column of activities.csv
                                // and, unlike the production field data export, sets no
                                // DisplayFormat.
                                CsvFile = "activities.csv",
                                Column = "ActivityId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "SeasonSubscriptionId",
                        DataType = CsvDataType.Int,

                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.SubscriptionId, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                // The output column and the relation target are both named
                                // SeasonSubscriptionId. Its values and captions, however, come
                                // from the record's SubscriptionId property, so the source
                                // property and the column name differ.
                                CsvFile = "seasonsubscriptions.csv",
                                Column = "SeasonSubscriptionId"
                            }
                        }
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };

            return result;
        }
    }
}
