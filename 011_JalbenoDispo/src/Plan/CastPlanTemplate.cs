/*
 * Gives a new cast-and-person-status plan a fixed starting setup. The caller passes in the plan,
 * and CreateNewActivityList turns on cast output. It then sets fee grouping, the group header
 * format, the fonts and the person filter on the plan's settings. Last, it hands the plan to the
 * injected service to build cast columns. Name and Description are read from the resource strings.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;

namespace Jalbeno.Dispo.Plan
{
    public class CastPlanTemplate : ICastAndPersStatusPlanTemplate
    {
        private readonly ICastAndPersStatusPlanService m_castAndPersStatusPlanService;

        public CastPlanTemplate(ICastAndPersStatusPlanService castAndPersStatusPlanService)
        {
            m_castAndPersStatusPlanService = castAndPersStatusPlanService;
        }

        public string Name { get { return Properties.Resources.CastPlanTemplate_Name; } }

        public string Description { get { return Properties.Resources.CastPlanTemplate_Description; } }

        /// <summary>
        /// Changes the given plan in place and returns nothing. Settings not written here keep
        /// whatever values the plan already held.
        /// </summary>
        public void CreateNewActivityList(ts_DataCastAndPersStatusPlan plan)
        {
            plan.CastAndPersStatusPlanSettings.WithCast = true;
            plan.CastAndPersStatusPlanSettings.Grouping = Cast.CastAndAbsendReportSettings.CastStatusGrouping.FixFees;
            plan.CastAndPersStatusPlanSettings.GroupHeaderFormat = "[Fullname]";
            plan.Field1 = "[filtercaptions]";
            plan.CastAndPersStatusPlanSettings.HeaderFont.Size = "+4";
            plan.CastAndPersStatusPlanSettings.GroupHeaderFont.Bold = Framework.Enums.DefaultBoolean.True;
            plan.CastAndPersStatusPlanSettings.PublicCategoryFont.Bold = Framework.Enums.DefaultBoolean.True;
            plan.CastAndPersStatusPlanSettings.TitleFontFields.Add("*");
            plan.CastAndPersStatusPlanSettings.ShowPersonFilter = true;
            // This call comes last, so the service sees every setting written above; the second
            // argument is false here, where CastWithFeesPlanTemplate passes true.
            m_castAndPersStatusPlanService.CreateCastColumns(plan, false, true, "N2", false, false);
        }
    }
}
