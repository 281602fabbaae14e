/*
 * Swaps activities between two stages. LoadActivities queries both stages in the given period.
 * GetRescheduledActivities exchanges their stage values. SaveChanges passes the changed list to
 * the activity view service. VerifyParameters rejects a parameter missing either stage. The
 * remaining steps are hooks of RescheduleActionBase.
 */
namespace Jalbeno.Dispo.Activities
{
	using System.Collections.Generic;

	using Framework;
	using Framework.Annotations;

    using DataClasses;
    using DataClasses.Dispo;
	using DataClasses.Security;

	using Core;
	using Core.Interfaces;

	using Properties;

	public class SwitchStageRescheduleAction
		: RescheduleActionBase
	{
		public SwitchStageRescheduleAction(IActivityViewService activityViewService, IUserService userService)
			: base(activityViewService, userService)
		{
		}

		public override string Caption
		{
			get { return Resources.SwitchStageRescheduleAction_Caption; }
		}

		/// <summary>
		/// Lazy iterator: stages change only as the sequence is enumerated. With StageFilter A and
		/// TargetStage B, an A activity becomes B, a B activity becomes A, and a C activity is
		/// yielded unchanged.
		/// </summary>
		protected override IEnumerable<ts_DataActivity> GetRescheduledActivities(IEnumerable<ts_DataActivity> activities, [NotNull] RescheduleActivitiesParameter parameter)
		{
			foreach (var activity in activities)
			{
				if (activity.Stage == parameter.StageFilter)
				{
					activity.Stage = parameter.TargetStage;
				}
				else if (activity.Stage == parameter.TargetStage)
				{
					activity.Stage = parameter.StageFilter;
				}

				yield return activity;
			}
		}

		public override RescheduleUiMode UiMode
		{
			get
			{
			   return RescheduleUiMode.StageSwitch;
			}
		}

		public override OperationResult VerifyParameters([NotNull] RescheduleActivitiesParameter parameter)
		{
			if (parameter.StageFilter == null || parameter.TargetStage == null)
			{
				return OperationResult.Failed(Resources.SwitchStageRescheduleAction_VerifyParametersFailedText);
			}

			return OperationResult.Succeeded();
		}

		/// <summary>
		/// The second argument is passed as true to CheckAndAutoCastActivities.
		/// </summary>
		protected override void SaveChanges(IList<ts_DataActivity> rescheduledActivities)
		{
			ActivityViewService.CheckAndAutoCastActivities(rescheduledActivities, true);
		}

		/// <summary>
		/// Both stages go into the filter so that activities on either side of the swap are loaded;
		/// WithLocked is true.
		/// </summary>
		public override IEnumerable<ts_DataActivity> LoadActivities([NotNull] RescheduleActivitiesParameter parameter)
		{
			var filter = new ActivityFilter
				{
					Period = parameter.Period,
					Stages = new[] { parameter.StageFilter, parameter.TargetStage },
					Status = null,
					WithLocked = true
				};
			return new ts_DataActivity_C(DataClasses.Global.ts_evt.aktConnection, filter, null);
		}
	}
}
