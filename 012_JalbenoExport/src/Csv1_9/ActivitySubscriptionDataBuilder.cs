/*
 * Turns activity-to-subscription link records into rows of activitysubscriptions.csv and describes
 * that file's columns for export metadata. The column list pairs each header with a function that
 * reads it from a record. GetMetaData declares the same four column names in the same order, and
 * each ID column names the file and column it points to, so the headers written and the headers
 * described stay in step.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9;

public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>, ICsvMetaDataProvider
{
	public const string FileName = "activitysubscriptions.csv";

	/// <summary>
	/// Each tuple holds a header name and a function that turns one record into a cell. The
	/// record's SubscriptionId is written under the header SeasonSubscriptionId, which is the name
	/// the metadata and its relation to seasonsubscriptions.csv use.
	/// </summary>
	protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions() => [
		Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
		Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
		Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
		Tuple.Create<string, Func<ts_DataActivitySubscription, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
	];

	public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) => new CsvFile {
		Name = FileName,
		LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivitySubscription a) => a.SubscriptionActivityId, cultures),
		Columns = [
			new CsvColumn { Name = "ActivityId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivitySubscription a) => a.ActivityId, cultures), Relations = [new CsvRelation { CsvFile = "activities.csv", Column = "ActivityId" }] },
			new CsvColumn { Name = "SeasonSubscriptionId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataActivitySubscription a) => a.SubscriptionId, cultures), Relations = [new CsvRelation { CsvFile = "seasonsubscriptions.csv", Column = "SeasonSubscriptionId" }] },
			ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
			ExportHelper.CreateLastModifiedByCsvColumn(cultures),
		],
	};
}
