/*
 * Works out the font, colors and extra display conditions for items in activity-based plans. The
 * formatting code calls it in three stages: GetFontFormatBeforeConditions, then
 * GetAdditionalConditions, then GetFontFormatAfterConditions. The before stage starts from the
 * plan's base font and adds the category font, the status style and a choice of colors. The extra
 * conditions are picked by content path and by subscription colors. The after stage overrides font
 * and colors for items changed since a cut-off date, but only when change highlighting is on. All
 * stages share the injected activity service and the generation settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.PlanGenerator
{
    /// <summary>
    /// Class corresponding to Plan generation.
    /// </summary>
    public partial class ActivityPlanGeneratorExtender : IPlanGeneratorExtender
    {
        /// <summary>
        /// Used only to turn an activity status into a font style in GetActivityFontInfo.
        /// </summary>
        [NotNull]
        private readonly IActivityService m_activityService;

        /// <summary>
        /// Its Plan must be set before GetAdditionalConditions or change highlighting runs, because
        /// Plan.PlanSettings is read there directly.
        /// </summary>
        [NotNull]
        private readonly PlanGenerationSettings m_settings;

        /// <summary>
        /// Applies the public category font only to activities whose type id was among the public
        /// types when this instance was built.
        /// </summary>
        [NotNull]
        private readonly ICondition m_performanceCondition;

        /// <summary>
        /// Has no Rule, only the title font; GetAdditionalConditions adds it only for activities
        /// that pass the production check.
        /// </summary>
        [NotNull]
        private readonly ICondition m_titleFontCondition;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityPlanGeneratorExtender"/> class.
        /// </summary>
        /// <param name="activityService">The activity service.</param>
        /// <param name="settings">The settings.</param>
        public ActivityPlanGeneratorExtender([NotNull] IActivityService activityService, [NotNull] PlanGenerationSettings settings)
        {
            m_activityService = activityService;
            m_settings = settings;

            // Alle öffentlich sichtbaren ActivityTypes ermitteln
            var publicActivityTypes = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
            // ToList makes the type id list here, so the cache query runs once per instance and
            // not each time the rule is checked.
            m_performanceCondition = new ActivityCondition
                {
                    Font = settings.Plan.PlanSettings.PublicCategoryFont,
                    Rule = new ActivityRule { ActivityTypeIds = publicActivityTypes.Select(a => a.ActivityTypeId).ToList() }
                };

            m_titleFontCondition = new ActivityCondition
                {
                    Font = m_settings.Plan.PlanSettings.TitleFont,
                };
        }

        #region Font

        /// <summary>
        /// Puts the internal category font over the given info, then adds the status style, then
        /// forces strikeout for any cancel status, whatever that style was.
        /// </summary>
        private FontInfo GetActivityFontInfo(FontInfo info, IActivity activity, ts_DataActivityBasedPlanBase.ActivityBasedPlanSettings settings)
        {
            info = info.CreateInfo(settings.InternalCategoryFont);

            info = info.AddStyle(m_activityService.GetStatusStyle(activity.ActivityStatus));
            if (activity.ActivityStatus.IsCancelStatus)
            {
                info.Strikeout = DefaultBoolean.True;
            }
            return info;
        }

        /// <summary>
        /// Returns the plan's base font unchanged, with no colors, when the plan is not
        /// activity-based.
        /// </summary>
        public FontFormat GetFontFormatBeforeConditions(object data, IPlan plan, FontInfo baseFont)
        {
            var actvityBasedPlan = plan as ts_DataActivityBasedPlanBase;
            var format = new FontFormat { Font = baseFont };
            if (actvityBasedPlan == null)
            {
                return format;
            }

            // Only production plans start from the internal category font here; other plans keep
            // baseFont until GetActivityFontInfo adds it for activities.
            if (actvityBasedPlan is ts_DataProductionPlan)
            {
                format = new FontFormat { Font = format.Font.CreateInfo(actvityBasedPlan.PlanSettings.InternalCategoryFont) };
            }

            var activity = data as IActivity;
            if (activity != null)
            {
                format.Font = GetActivityFontInfo(format.Font, activity, actvityBasedPlan.PlanSettings);
                // Type uses the production genre colors, and only for public activity types;
                // Activity uses the activity's own title colors, and only when it is a
                // ts_DataActivity; any other setting leaves the colors unset.
                switch (actvityBasedPlan.PlanSettings.Colors)
                {
                    case MasterPlanColorSetting.Type:
                        if (activity.ActivityType.IsPublic)
                        {
                            format.BackColor = activity.Production.Genre.BackColor;
                            format.ForeColor = activity.Production.Genre.ForeColor;
                        }
                        break;
                    case MasterPlanColorSetting.Activity:
                        var dispoActivity = activity as ts_DataActivity;
                        if (dispoActivity != null)
                        {
                            format.BackColor = dispoActivity.ColorsTitle.BackColor;
                            format.ForeColor = dispoActivity.ColorsTitle.ForeColor;
                        }
                        break;
                }

                // Overrides each channel on its own: an empty type color keeps what was chosen
                // above. For example, a type with a back color and an empty fore color replaces
                // only the background.
                if (actvityBasedPlan.PlanSettings.UseActivityColorTyp)
                {
                    format.BackColor = activity.ActivityType.BackColor.IsEmptyColor() ? format.BackColor : activity.ActivityType.BackColor;
                    format.ForeColor = activity.ActivityType.ForeColor.IsEmptyColor() ? format.ForeColor : activity.ActivityType.ForeColor;
                }
            }

            // For personnel status items, cancelled takes precedence and gives strikeout;
            // otherwise unconfirmed gives italic.
            var activityStatus = data as ts_DataPersStatus;
            if (activityStatus != null)
            {
                if (activityStatus.IsCanceled)
                {
                    format.Font = format.Font.AddStyle(FontStyle.Strikeout);
                }
                else if (activityStatus.IsUnconfirmed)
                {
                    format.Font = format.Font.AddStyle(FontStyle.Italic);
                }
            }

            return format;
        }

        /// <summary>
        /// Copies baseFormat so the change overrides below never change the caller's instance. The
        /// passed plan decides whether highlighting is on, but the highlight font and colors come
        /// from m_settings.Plan.
        /// </summary>
        public FontFormat GetFontFormatAfterConditions(object data, IPlan plan, FontFormat baseFormat)
        {
            var actvityBasedPlan = plan as ts_DataActivityBasedPlanBase;
            var format = new FontFormat { Font = baseFormat.Font, BackColor = baseFormat.BackColor, ForeColor = baseFormat.ForeColor };

            if (actvityBasedPlan == null)
            {
                return format;
            }

            if (!actvityBasedPlan.PlanSettings.HighlightChanges)
            {
                return format;
            }

            var dataClass = data as ts_DataClass;
            if (dataClass == null || m_settings.Plan == null)
            {
                return format;
            }

            // An explicit ChangesSinceDate wins; otherwise the permission service gives the
            // earliest history date for the current user. A null result turns highlighting off for
            // this item.
            var changesSince = GetChangesSinceDate(m_settings.Plan, m_settings);

            if (changesSince == null)
            {
                return format;
            }

            // Activities count as changed by their log entries; any other data class counts as
            // changed by its LastModified.
            var activity = dataClass as ts_DataActivity;
            if (activity != null)
            {
                return GetChangeFontFormatByActivity(format, activity, changesSince.Value);
            }

            return GetChangeFontFormat(format, dataClass, changesSince.Value);
        }

        /// <summary>
        /// Colors are overwritten only when a change was found, because the helpers return null for
        /// unchanged activities, which keeps the earlier colors.
        /// </summary>
        private FontFormat GetChangeFontFormatByActivity(FontFormat format, ts_DataActivity activity, DateTime changeDate)
        {
            format.Font = GetChangesFontInfoByActivity(format.Font, activity, changeDate, m_settings.Plan.PlanSettings.HighlightHistoryFont);

            var backColor = GetChangesBackColorByActivity(activity, changeDate, m_settings.Plan.PlanSettings.HighlightChangesBackColor);
            if (backColor != null)
            {
                format.BackColor = backColor;
            }

            var foreColor = GetChangesForeColorByActivity(activity, changeDate, m_settings.Plan.PlanSettings.HighlightChangesForeColor);
            if (foreColor != null)
            {
                format.ForeColor = foreColor;
            }

            return format;
        }

        /// <summary>
        /// Same pattern as the activity version, but the change is judged by the item's
        /// LastModified timestamp.
        /// </summary>
        private FontFormat GetChangeFontFormat(FontFormat format, ts_DataClass dataClass, DateTime changeDate)
        {
            format.Font = GetChangesFontInfo(format.Font, dataClass, changeDate, m_settings.Plan.PlanSettings.HighlightHistoryFont);

            var backColor = GetChangesBackColor(dataClass, changeDate, m_settings.Plan.PlanSettings.HighlightChangesBackColor);
            if (backColor != null)
            {
                format.BackColor = backColor;
            }

            var foreColor = GetChangesForeColor(dataClass, changeDate, m_settings.Plan.PlanSettings.HighlightChangesForeColor);
            if (foreColor != null)
            {
                format.ForeColor = foreColor;
            }

            return format;
        }

        /// <summary>
        /// The permission service is resolved on every call, even when ChangesSinceDate is set and
        /// the service is not needed.
        /// </summary>
        private static DateTime? GetChangesSinceDate(ts_DataPlanLayout plan, PlanGenerationSettings settings)
        {
            var permissionService = Dependency.Resolve<IPlanPermissionsSettingsService>();

            return settings.ChangesSinceDate ?? permissionService.GetEarliestHistorySinceDate(ts_evt.Security.User, plan);
        }

        /// <summary>
        /// Only a LastModified strictly before changeDate counts as unchanged, so a timestamp equal
        /// to the cut-off gets highlighted.
        /// </summary>
        private static FontInfo GetChangesFontInfo(FontInfo info, ts_DataClass dataClass, DateTime changeDate, FontInfo fontInfo)
        {
            return dataClass.LastModified < changeDate
                       ? info
                       : info.CreateInfo(fontInfo);
        }

        private static Color? GetChangesBackColor(ts_DataClass dataClass, DateTime changeDate, Color backColor)
        {
            return dataClass.LastModified < changeDate ? null : (Color?)backColor;
        }

        private static Color? GetChangesForeColor(ts_DataClass dataClass, DateTime changeDate, Color foreColor)
        {
            return dataClass.LastModified < changeDate ? null : (Color?)foreColor;
        }

        /// <summary>
        /// Only log entries flagged XHRelevant and created at or after the cut-off count; an
        /// activity with an empty log is never highlighted.
        /// </summary>
        private static bool HasLogChanges(ts_DataActivity activity, DateTime changeDate)
        {
            return activity.ActivityLog.Any(n => n.XHRelevant && n.CreateAt >= changeDate);
        }

        private static FontInfo GetChangesFontInfoByActivity(FontInfo info, ts_DataActivity activity, DateTime changeDate, FontInfo fontInfo)
        {
            return HasLogChanges(activity, changeDate)
                       ? info.CreateInfo(fontInfo)
                       : info;
        }

        private static Color? GetChangesBackColorByActivity(ts_DataActivity activity, DateTime changeDate, Color backColor)
        {
            return HasLogChanges(activity, changeDate) ? (Color?)backColor : null;
        }

        private static Color? GetChangesForeColorByActivity(ts_DataActivity activity, DateTime changeDate, Color foreColor)
        {
            return HasLogChanges(activity, changeDate) ? (Color?)foreColor : null;
        }

        #endregion Font

        #region Conditions

        /// <summary>
        /// Non-activity data gets an empty list, so only the content's own conditions apply to it.
        /// </summary>
        public IEnumerable<ICondition> GetAdditionalConditions(object data, IPlanContent content)
        {
            var additionalConditions = new List<ICondition>();
            var activity = data as IActivity;
            if (activity == null)
            {
                return additionalConditions;
            }

            // if plan is not for productions, HashedPerformanceFontFields is empty
            // for productions check fields specified in PlanLayout
            var path = content.ContentPath.ToLower();

            // && binds before ||. With no title font fields set, any path containing "title"
            // qualifies, so "Production.Title" becomes "production.title" and passes. "*" matches
            // every path; otherwise the path must be listed, ignoring case.
            if (m_settings.HashedPerformanceFontFields.Count == 0 && path.Contains("title") ||
                m_settings.HashedPerformanceFontFields.Contains("*") ||
                m_settings.HashedPerformanceFontFields.Contains(path, StringComparer.OrdinalIgnoreCase))
            {
                additionalConditions.Add(m_performanceCondition);

                // Added after the performance condition, so when both match, its title font is
                // layered over the public category font.
                if (m_settings.Production != null && GetIsProductionPlanProduction(activity, m_settings.ProductionsToCheck))
                {
                    additionalConditions.Add(m_titleFontCondition);
                }
            }

            // A white background or a black foreground counts as no color, the same as empty. The
            // rule limits the condition to this activity's type id.
            if (m_settings.Plan.PlanSettings.UseSubscriptionColors)
            {
                additionalConditions.Add(new ActivityCondition
                {
                    BackColor = activity.SubscriptionColors.BackColor,
                    UseBackColor = !activity.SubscriptionColors.BackColor.ARGBEquals(Color.Empty) && !activity.SubscriptionColors.BackColor.ARGBEquals(Color.White),
                    ForeColor = activity.SubscriptionColors.ForeColor,
                    UseForeColor = !activity.SubscriptionColors.ForeColor.ARGBEquals(Color.Empty) && !activity.SubscriptionColors.ForeColor.ARGBEquals(Color.Black),
                    Rule = new ActivityRule { ActivityTypeIds = new List<int> { activity.ActivityType.ActivityTypeId } }
                });
            }

            return additionalConditions;
        }

        #endregion Conditions
    }
}
