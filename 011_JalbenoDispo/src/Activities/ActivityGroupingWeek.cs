/*
 * Groups activities by the calendar week of their date for an activity list report, and turns each
 * week key into a converter for its period.
 */
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
	[UsedImplicitly]
	public class ActivityGroupingWeek : IActivityListGrouping
	{
		public ActivityGrouping Grouping
		{
			get { return ActivityGrouping.Week; }
		}

		/// <summary>
		/// Each activity's Date becomes a YearWeek key, cast to object so that the grouping
		/// interface can carry keys of any type.
		/// </summary>
		public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities( IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings )
		{
			// One group per calendar week (YearWeek key), in time order.
			return activities.GroupBy( a => new YearWeek( a.Date ) ).OrderBy( g => g.Key ).ToDictionary( g => (object) g.Key, g => g.ToList() );
		}

		public IConverter GetKeyConverter( object key )
		{
			// Any key that is not a YearWeek, null included, falls through to an EmptyConverter
			// instead of failing.
			if ( ( key is YearWeek ) )
				return new PeriodConverter( ( (YearWeek) key ).Period );
			return new EmptyConverter();
		}
	}
}
