/*
 * Maps ts_DataSubscriptionType rows to the subscription CSV columns of SubscriptionsFileSchema,
 * using the name and selector pairs from the InitializeFunctions override.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class SubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscriptionType>
	{
		#region overrides of CSVDataBuilder

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataSubscriptionType, dynamic>>[] InitializeFunctions()
		{
			// The subscription id comes from SubscriptionTypeId, the short name from Name and the
			// name from LongName, the same mapping that SeasonSubscriptionsDataBuilder uses for
			// these columns. Text goes through ConvertLineBreaks, the date through
			// GetInvariantLongDate and the user through GetUserName.
			var funcs = new[]
			{
				new Tuple<string, Func<ts_DataSubscriptionType, dynamic>>(
					SubscriptionsFileSchema.SubscriptionIdField.Name, (subscriptionType) => subscriptionType.SubscriptionTypeId),
				new Tuple<string, Func<ts_DataSubscriptionType, dynamic>>(
					SubscriptionsFileSchema.ShortNameField.Name, data => data.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSubscriptionType, dynamic>>(
					SubscriptionsFileSchema.NameField.Name, data => data.LongName.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSubscriptionType, dynamic>>(
					SubscriptionsFileSchema.LastModifiedField.Name,
					data => data.LastModified.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSubscriptionType, dynamic>>(
					SubscriptionsFileSchema.LastModifiedByField.Name,
					data => data.UserModified.GetUserName())
			};

			return funcs;
		}

		#endregion
	}
}
