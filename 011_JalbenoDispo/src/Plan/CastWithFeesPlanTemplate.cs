/*
 * Gives a new cast-and-person-status plan the same starting setup as CastPlanTemplate. It turns on
 * cast output and sets fee grouping, the group header format, the fonts and the person filter on
 * the plan's settings. It then asks the injected service to build cast columns, differing only in
 * one column flag. Name and Description are read from the resource strings.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;

namespace Jalbeno.Dispo.Plan
{
    public class CastWithFeesPlanTemplate : ICastAndPersStatusPlanTemplate
    {
        private readonly ICastAndPersStatusPlanService m_castAndPersStatusPlanService;

        public CastWithFeesPlanTemplate(ICastAndPersStatusPlanService castAndPersStatusPlanService)
        {
            m_castAndPersStatusPlanService = castAndPersStatusPlanService;
        }

        public string Name { get { return Properties.Resources.CastWithFeesPlanTemplate_Name; } }

        public string Description { get { return Properties.Resources.CastWithFeesPlanTemplate_Description; } }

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
            // This runs after all the settings above are applied; its second argument, true, is
            // the only difference from CastPlanTemplate's call.
            m_castAndPersStatusPlanService.CreateCastColumns(plan, true, true, "N2", false, false);
        }
    }
}
