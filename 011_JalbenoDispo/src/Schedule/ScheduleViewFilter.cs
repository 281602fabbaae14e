/*
 * Groups the criteria that select and shape which activities a schedule view shows: period,
 * season, department, layout, activity types, stages, productions, persons, statuses, weekdays,
 * variants, tours and project task types. It holds only values and contains no filtering logic of
 * its own.
 */
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Layout;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Schedule
{
	public class ScheduleViewFilter
	{
		public CriteriaOperator CriteriaOperator { get; set; }
		public IEnumerable<ts_DataActivityType> ActivityTypes { get; set; }

		[CanBeNull]public ts_DataDepartment Department { get; set; }
		public ts_DataDispoLayout Layout { get; set; }
		public bool OnlySoliRehearsals { get; set; }
		public IList<ts_DataOwnerGroup> ProductionOwnerGroups { get; set; }
		public IList<ts_DataGenre> Genres { get; set; }
		public Zeitraum Period { get; set; }
		/// <summary>
		/// Computed on each read from Period. Both ends are converted to Date, which keeps the
		/// calendar days of the period.
		/// </summary>
		public DatePeriod DatePeriod { get { return new DatePeriod(new Date(Period.Start), new Date(Period.End)); } }
		public ts_DataSeason Season { get; set; }
		public IEnumerable<ts_DataLocation> Stages { get; set; }
		public IEnumerable<ts_DataSubscriptionType> Subscriptions { get; set; }
		public IEnumerable<ts_DataPerson> Persons { get; set; }
		public bool WithFreeSale { get; set; }
		public bool ShowActivitiesWithoutRights { get; set; }
		public IEnumerable<ts_DataProduction> Productions { get; set; }
		public IEnumerable<ts_DataActivityStatus> ActivityStatus { get; set; }
		/// <summary>
		/// A flags value, so several weekdays can be selected at once.
		/// </summary>
		public DayOfWeekFlag DaysOfWeek { get; set; }
		public IEnumerable<ts_DataVariant> ActivityVariants { get; set; }
		[CanBeNull]
		public IEnumerable<ts_DataTour> Tours { get; set; }
		public ts_DataProductionSet ProductionSet { get; set; }
		public IList<ts_DataProjectTaskType> ProjectTaskTypes { get; set; }
	}
}
