/*
 * Gives a new cast-and-person-status plan a starting setup for person status instead of cast. It
 * turns on person-status output, then sets fee grouping, the group header format, the fonts and
 * the person filter as the cast templates do. It then asks the injected service to build
 * person-status columns. Name and Description are read from the resource strings.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;

namespace Jalbeno.Dispo.Plan
{
    public class PersStatusPlanTemplate : ICastAndPersStatusPlanTemplate
    {
        private readonly ICastAndPersStatusPlanService m_castAndPersStatusPlanService;

        public PersStatusPlanTemplate(ICastAndPersStatusPlanService castAndPersStatusPlanService)
        {
            m_castAndPersStatusPlanService = castAndPersStatusPlanService;
        }

        public string Name { get { return Properties.Resources.PersStatusPlanTemplate_Name; } }

        public string Description { get { return Properties.Resources.PersStatusPlanTemplate_Description; } }

        /// <summary>
        /// Changes the given plan in place; WithCast is not written here, so it keeps whatever
        /// value the plan already held.
        /// </summary>
        public void CreateNewActivityList(ts_DataCastAndPersStatusPlan plan)
        {
            plan.CastAndPersStatusPlanSettings.WithPersStatus = true;            
            plan.CastAndPersStatusPlanSettings.Grouping = Cast.CastAndAbsendReportSettings.CastStatusGrouping.FixFees;
            plan.CastAndPersStatusPlanSettings.GroupHeaderFormat = "[Fullname]";
            plan.Field1 = "[filtercaptions]";
            plan.CastAndPersStatusPlanSettings.HeaderFont.Size = "+4";
            plan.CastAndPersStatusPlanSettings.GroupHeaderFont.Bold = Framework.Enums.DefaultBoolean.True;
            plan.CastAndPersStatusPlanSettings.PublicCategoryFont.Bold = Framework.Enums.DefaultBoolean.True;
            plan.CastAndPersStatusPlanSettings.TitleFontFields.Add("*");
            plan.CastAndPersStatusPlanSettings.ShowPersonFilter = true;
            // Unlike the cast templates, this calls CreatePersStatusColumns with a single flag set
            // to false, after all the settings above are in place.
            m_castAndPersStatusPlanService.CreatePersStatusColumns(plan, false);
        }
    }
}
