/*
 * Exports subscriptions per season as seasonsubscriptions.csv. InitializeFunctions maps each
 * record to six columns, renaming several properties on the way. GetMetaData describes the same
 * columns with their types, localized names and links to subscriptions.csv and seasons.csv. Column
 * names and order have to agree between the two methods.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2;

public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>, ICsvMetaDataProvider
{
	public const string FileName = "seasonsubscriptions.csv";

	/// <summary>
	/// The identity column of this file; in GetMetaData it carries no relation, while the column
	/// named SubscriptionId links out to subscriptions.csv.
	/// </summary>
	public const string IdentityColumnName = "SeasonSubscriptionId";

	protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
	{
		// Column names differ from property names: SeasonSubscriptionId is read from
		// SubscriptionId, SubscriptionId from SubscriptionTypeId, ShortName from Name and Name
		// from LongName; both text columns pass through ConvertLineBreaks.
		return new Tuple<string, Func<ts_DataSubscription, object>>[6]
		{
			new Tuple<string, Func<ts_DataSubscription, object>>(IdentityColumnName, (ts_DataSubscription data) => data.SubscriptionId),
			new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", (ts_DataSubscription data) => data.SubscriptionTypeId),
			new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", (ts_DataSubscription data) => data.SeasonId),
			new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", (ts_DataSubscription data) => ExportHelper.ConvertLineBreaks(data.Name)),
			new Tuple<string, Func<ts_DataSubscription, object>>("Name", (ts_DataSubscription data) => ExportHelper.ConvertLineBreaks(data.LongName)),
			new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", (ts_DataSubscription data) => ExportHelper.GetInvariantLongDateTime(data.LastModified))
		};
	}

	public CsvFile GetMetaData(params CultureInfo[] cultures)
	{
		return new CsvFile
		{
			Name = "seasonsubscriptions.csv",
			DisplayFormat = "Name",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscription_C), cultures),
			Columns = new CsvColumn[6]
			{
				new CsvColumn
				{
					// As in the other builders, the identity column gets only a name and the Int
					// type, no localized names.
					Name = "SeasonSubscriptionId",
					DataType = CsvDataType.Int
				},
				new CsvColumn
				{
					Name = "SubscriptionId",
					DataType = CsvDataType.Int,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSubscription, object>>)((ts_DataSubscription a) => a.SubscriptionTypeId), cultures),
					Relations = new CsvRelation[1]
					{
						new CsvRelation
						{
							// This column holds the subscription type id, so the relation targets
							// the SubscriptionId column of subscriptions.csv rather than this
							// file's own identity column.
							CsvFile = "subscriptions.csv",
							Column = "SubscriptionId"
						}
					}
				},
				new CsvColumn
				{
					Name = "SeasonId",
					DataType = CsvDataType.Int,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSubscription, object>>)((ts_DataSubscription a) => a.SeasonId), cultures),
					Relations = new CsvRelation[1]
					{
						new CsvRelation
						{
							CsvFile = "seasons.csv",
							Column = "SeasonId"
						}
					}
				},
				new CsvColumn
				{
					Name = "ShortName",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSubscription, object>>)((ts_DataSubscription a) => a.Name), cultures)
				},
				new CsvColumn
				{
					Name = "Name",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSubscription, object>>)((ts_DataSubscription a) => a.LongName), cultures)
				},
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
			}
		};
	}
}
