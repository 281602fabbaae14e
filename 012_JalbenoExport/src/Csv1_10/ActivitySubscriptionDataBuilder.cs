/*
 * Writes the links between activities and subscriptions as rows of activitysubscriptions.csv and
 * describes that file's columns. InitializeFunctions gives each column name a selector over one
 * record, and GetMetaData declares the same four columns in the same order. The two id columns
 * link to activities.csv and seasonsubscriptions.csv, and the last two columns come from shared
 * ExportHelper builders.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

#region Activity Subscription Data Builder

/// <summary>
///     Converts <see cref="ts_DataActivitySubscription" /> to csv lines.
/// </summary>
public class ActivitySubscriptionDataBuilder
    : CsvDataBuilder<ts_DataActivitySubscription>, ICsvMetaDataProvider
{
    #region public constants

    /// <summary>
    ///     Stores the filename for the activitysubscriptions.csv
    /// </summary>
    public const string FileName = "activitysubscriptions.csv";

    #endregion

    #region overrides CsvDataBuilder

    /// <inheritdoc />
    protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
    {
        // The SeasonSubscriptionId column is filled from the record's SubscriptionId, so the csv
        // name differs from the property name. The date and user go through ExportHelper like
        // every other builder here.
        return
        [
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId",
                data => data.SubscriptionId),
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn",
                data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedBy",
                data => ExportHelper.GetUserName(data.UserModified))
        ];
    }

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The file caption is localized from the SubscriptionActivityId property, which is not
        // itself one of the exported columns.
        return new CsvFile
        {
            Name = FileName,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(
                a => a.SubscriptionActivityId, cultures),
            Columns = new[]
            {
                new CsvColumn
                {
                    // Int key whose caption comes from ActivityId.
                    Name = "ActivityId",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.ActivityId,
                            cultures),
                    Relations =
                    [
                        new CsvRelation
                        {
                            // Joins to ActivityId in activities.csv; no DisplayFormat is given for
                            // this link.
                            CsvFile = "activities.csv",
                            Column = "ActivityId"
                        }
                    ]
                },
                new CsvColumn
                {
                    Name = "SeasonSubscriptionId",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivitySubscription>(a => a.SubscriptionId,
                            cultures),
                    Relations =
                    [
                        new CsvRelation
                        {
                            // Matches the csv column name rather than the property name, so the
                            // relation targets SeasonSubscriptionId in seasonsubscriptions.csv
                            // even though the value comes from SubscriptionId.
                            CsvFile = "seasonsubscriptions.csv",
                            Column = "SeasonSubscriptionId"
                        }
                    ]
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            }
        };
    }

    #endregion
}

#endregion
