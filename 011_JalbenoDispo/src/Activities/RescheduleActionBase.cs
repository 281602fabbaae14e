using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Activities
{
	/// <summary>
	/// Base of the reschedule actions: loads the activities of the filters, lets the action change them
	/// and saves them through the activity check (collisions, auto cast).
	/// </summary>
	public abstract class RescheduleActionBase : IRescheduleAction
	{
		protected RescheduleActionBase(IActivityViewService activityViewService, IUserService userService)
		{
			ActivityViewService = activityViewService;
			UserService = userService;
		}

		protected IActivityViewService ActivityViewService { get; }
		protected IUserService UserService { get; }

		public abstract string Caption { get; }
		public abstract RescheduleUiMode UiMode { get; }

		protected abstract IEnumerable<ts_DataActivity> GetRescheduledActivities(IEnumerable<ts_DataActivity> activities, RescheduleActivitiesParameter parameter);

		/// <summary>Only activities the user may write can be rescheduled.</summary>
		public virtual bool CanExecute(ts_DataActivity activity) => activity != null && UserService.IsActivityWritable(activity);

		public virtual OperationResult VerifyParameters(RescheduleActivitiesParameter parameter) => OperationResult.Succeeded();

		/// <summary>The activities of the period on the stage, in the status and variant filtered (all when a filter is null).</summary>
		public virtual IEnumerable<ts_DataActivity> LoadActivities(RescheduleActivitiesParameter parameter)
		{
			var filter = new ActivityFilter(parameter.Period)
			{
				Stages = parameter.StageFilter != null ? new[] { parameter.StageFilter } : null,
				Status = parameter.StatusFilter != null ? new[] { parameter.StatusFilter } : null
			};
			var activities = new ts_DataActivity_C(ts_evt.aktConnection, filter).AsEnumerable();
			if (parameter.VariantFilter != null) activities = activities.Where(a => a.VariantId == parameter.VariantFilter.VariantId);
			return activities.Where(CanExecute).ToList();
		}

		/// <summary>Verifies the parameters, changes the activities the user may write and saves them.</summary>
		public virtual OperationResult Run(IEnumerable<ts_DataActivity> activities, RescheduleActivitiesParameter parameter)
		{
			var verified = VerifyParameters(parameter);
			if (!verified.Success) return verified;
			try
			{
				var rescheduled = GetRescheduledActivities(activities.Where(CanExecute).ToList(), parameter).ToList();
				SaveChanges(rescheduled);
				return OperationResult.Succeeded();
			}
			catch (Exception ex)
			{
				return OperationResult.Failed(ex);
			}
		}

		protected virtual void SaveChanges(IList<ts_DataActivity> rescheduledActivities)
		{
			ActivityViewService.CheckAndAutoCastActivities(rescheduledActivities);
		}
	}
}
