/*
 * Supplies the activities of a period field from the activity list carried in the tuple's second
 * item. Both hooks load activities through ts_DataActivity_C on the shared activity connection,
 * restricted to the ids in that list. The settings path also applies the given filter together
 * with the id filter.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using System;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class PeriodActivitiesConverterField : ActivityConverterFieldBase<Tuple<Zeitraum, IEnumerable<ts_DataActivity>>>
	{
		public PeriodActivitiesConverterField() : base("activities")
		{
		}

		protected override IEnumerable<ts_DataActivity> GetActivitiesBySettings(Tuple<Zeitraum, IEnumerable<ts_DataActivity>> data, ActivityConverterFieldInnerSetting activityConverterFieldSetting, ActivityFilter filter)
		{
			// Without a filter, the id filter of the given activities stands in, so the combined
			// query still has a restriction. The multipart flag is then set on whichever filter is
			// used, including one passed in by the caller.
			if (filter == null)
				filter = new ActivityFilter(data.Item2.JoinIdString(d => d.ActivityId, -1));
			filter.IncludeParentChildProductions = activityConverterFieldSetting.IncludeAllMultipartProductionParts;

			// we get all subactivities inside the period
			return new ts_DataActivity_C(
				ts_evt.aktConnection,
				new[]
				{
					filter,
					new ActivityFilter(data.Item2.JoinIdString(d => d.ActivityId, -1))
				});
		}

		/// <summary>
		/// The field converter parameter is not consulted; only the ids of the given activities
		/// select the result.
		/// </summary>
		protected override IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter(Tuple<Zeitraum, IEnumerable<ts_DataActivity>> data, ActivityConverterFieldBase<Tuple<Zeitraum, IEnumerable<ts_DataActivity>>>.ActivityFieldParameter activityFieldParameter)
		{
			return new ts_DataActivity_C(
				ts_evt.aktConnection,
				new ActivityFilter(data.Item2.JoinIdString(d => d.ActivityId, -1)));
		}
	}
}
