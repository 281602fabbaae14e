/*
 * Declares a comparable data-class contract that links a subscription to a production, with an
 * alternate flag, an optional year-month, a note, an order date and optional activity check
 * details.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Subscriptions
	{
	public interface ISubscriptionProductionActivity : IDataClass, System.IComparable
		{
		ts_DataSubscription Subscription { get; set; }
		ts_DataProduction Production { get; set; }

		bool IsAlternate { get; set; }

		YearMonth? YearMonth { get; set; }

		Date OrderDate { get; }

		string Note { get; set; }
		[CanBeNull] ts_DataActivitySubscription ActivitySubscription { get; }

		[CanBeNull] ActivityWithCheckInfo ActivityCheckInfo { get; set; }
		string Messages { get; }
		}
	}
