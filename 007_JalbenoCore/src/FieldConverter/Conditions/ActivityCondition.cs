using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Conditions
{
    public class ActivityCondition : Condition
    {
        private Dictionary<int, int> m_alreadyUsedProductionIds;

        public ActivityCondition()
        {
            SerializableRule = new ActivityRule();
        }

        public ActivityRule SerializableRule
        {
            get => Rule as ActivityRule;
            set => Rule = value;
        }

        /// <summary>
        /// Anything that is not an activity fails the condition regardless of Negate.
        /// </summary>
        public override Func<object, bool> ObjectRuleFunc => a =>
        {
            if (a is IActivity activity)
            {
                return CheckCondition(activity, SerializableRule, ref m_alreadyUsedProductionIds);
            }
            return false;
        };

        /// <summary>
        /// Each criterion that does not match returns Negate at once, so later criteria are
        /// skipped. An empty list, or null stages, means the criterion matches everything.
        /// </summary>
        public static bool CheckCondition(IActivity activity, ActivityRule rule,
            ref Dictionary<int, int> alreadyUsedProductionIds)
        {
            // Check Activity Types
            if (rule.ActivityTypeIds.Count > 0 &&
                !rule.ActivityTypeIds.Contains(activity.ActivityType.ActivityTypeId))
            {
                return rule.Negate;
            }

            // Check Stages (or Sales Order)
            if (rule.Stages != null && !rule.Stages.Contains(activity.Stage))
            {
                return rule.Negate;
            }

            // Check Genre
            var genreIds = rule.GenreIds.SelectMany(b =>
                TreeViewHelper.GetGenresByName(b).Select(c => c.GenreId));
            if (rule.GenreIds.Count > 0 && !genreIds.Contains(activity.Production.GenreId))
            {
                return rule.Negate;
            }

            // Check Category
            if (rule.Categories.Count > 0 && activity.ActivityType.Category.EqualsNone(rule.Categories))
            {
                return rule.Negate;
            }

            // Check Following Performance
            if (rule.OnFollowingPerformances && activity.ActivityType.IsPerformance)
            {
                // The dictionary is created on first use through the ref parameter, so it persists
                // in the caller's field across calls.
                if (alreadyUsedProductionIds == null)
                {
                    alreadyUsedProductionIds = new Dictionary<int, int>(32);
                }
                // The first performance seen for a production is recorded and treated as not
                // matching. Later ones go on to the remaining criteria, but that same first activity
                // keeps failing if checked again. Example: activities 5 then 9 of production 3 give
                // Negate for 5, and 9 is then checked against the status criteria.
                if (!alreadyUsedProductionIds.TryGetValue(activity.ProductionId, out var firstActivityId))
                {
                    alreadyUsedProductionIds.Add(activity.ProductionId, activity.ActivityId);
                    return rule.Negate;
                }
                if (firstActivityId == activity.ActivityId)
                {
                    return rule.Negate;
                }
            }

            // Check Activity Status
            if (rule.States.Count > 0 && activity.ActivityStatus.Status.EqualsNone(rule.States))
            {
                return rule.Negate;
            }

            // Check Detailed Activity Status
            if (rule.ActivityStatusesIds.Count > 0 && !rule.ActivityStatusesIds.Contains(activity.ActivityStatus.ActivityStatusId))
            {
                return rule.Negate;
            }

            // All set criteria matched.
            return !rule.Negate;
        }
    }
}
