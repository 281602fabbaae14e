/*
 * Exports the subscriptions of a season. Each ts_DataSubscription becomes a row with its own key,
 * a SubscriptionTypeId exported as SubscriptionId, its season, two names and a modification date.
 * GetMetaData lists the same six columns in the same order, with data types and captions for the
 * given cultures. It also declares relations from SubscriptionId to subscriptions.csv and from
 * SeasonId to seasons.csv.
 */
namespace Jalbeno.Export.Csv2_1
{
    using System;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    /// <summary>
    /// Baut nach der Dialogübergreifenden Export-Konzeption 3.0.0 Export-Daten für die Abonnements der Spielzeit.
    /// </summary>
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>, ICsvMetaDataProvider
    {
        public const string FileName = "seasonsubscriptions.csv";
        /// <summary>
        /// Used by the first row function and the first metadata column, so both agree on the key
        /// column's name.
        /// </summary>
        public const string IdentityColumnName = "SeasonSubscriptionId";

        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            // Column names differ from property names. SeasonSubscriptionId is read from
            // SubscriptionId, and SubscriptionId is read from SubscriptionTypeId, so a record with
            // SubscriptionId 7 and SubscriptionTypeId 3 yields SeasonSubscriptionId 7 and
            // SubscriptionId 3. Likewise, ShortName is read from Name and Name from LongName.
            return new[]
			{
				new Tuple<string, Func<ts_DataSubscription, object>>(IdentityColumnName, data => data.SubscriptionId),
				new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", data => data.SubscriptionTypeId),
				new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
				new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", data => data.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSubscription, object>>("Name", data => data.LongName.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
			};
        }

        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscription_C), cultures),
                Columns = new[]
					{
						new CsvColumn
						{
							// The key column has no localized names. The captions of the other
							// columns built here come from the same properties the row functions
							// read, not from the column names.
							Name = IdentityColumnName,
							DataType = CsvDataType.Int
						},
						new CsvColumn
						{
							Name = "SubscriptionId",
							DataType = CsvDataType.Int,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.SubscriptionTypeId, cultures),
							Relations = new[] { new CsvRelation { CsvFile = "subscriptions.csv", Column = "SubscriptionId", }, }
						},
						new CsvColumn
						{
							Name = "SeasonId",
							DataType = CsvDataType.Int,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.SeasonId, cultures),
							Relations = new[] { new CsvRelation { CsvFile = SeasonDataBuilder.FileName, Column = SeasonDataBuilder.IdentityColumnName, }, }
						},
						new CsvColumn
						{
							Name = "ShortName",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.Name, cultures),
						},
						new CsvColumn
						{
							Name = "Name",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.LongName, cultures),
						},
						ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
					}
            };
        }
    }
}
