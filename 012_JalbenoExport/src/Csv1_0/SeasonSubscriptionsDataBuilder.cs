/*
 * Maps ts_DataSubscription rows to the columns of SeasonSubscriptionsFileSchema. The
 * InitializeFunctions override returns the column name and selector pairs.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>
	{
		#region overrides of CSVDataBuilder

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataSubscription, dynamic>>[] InitializeFunctions()
		{
			// Column names and property names are shifted here: the season subscription id comes
			// from SubscriptionId, the subscription id from SubscriptionTypeId, the short name
			// from Name and the name from LongName. SubscriptionsDataBuilder also fills its
			// subscription id column from SubscriptionTypeId, so both files hold the same kind of
			// value in that column.
			var funcs = new[]
			{
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.SeasonSubscriptionIdField.Name, data => data.SubscriptionId),
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.SubscriptionIdField.Name, data => data.SubscriptionTypeId),
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.SeasonIdField.Name, data => data.SeasonId),
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.ShortNameField.Name, data => data.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.NameField.Name, data => data.LongName.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.LastModifiedField.Name,
					data => data.LastModified.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSubscription, dynamic>>(
					SeasonSubscriptionsFileSchema.LastModifiedByField.Name,
					data => data.UserModified.GetUserName())
			};

			return funcs;
		}

		#endregion
	}
}
