/*
 * Default template for a cast and personnel status plan. CreateNewActivityList fills the plan's
 * settings with grouping by person, header formats, font styles and the person filter. It then has
 * the injected service add cast columns and, after enabling the status part, the status columns.
 * Name and Description come from localized resources.
 */
using System;
using Jalbeno.Framework;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Dispo.Cast;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Enums;
using Jalbeno.Dispo.Properties;


namespace Jalbeno.Dispo.Plan.CastAndPersStatusPlan.Templates
{
    public class DefaultCastAndPersstatusPlanTemplate : ICastAndPersStatusPlanTemplate
    {
        /// <summary>
        /// Set once in the constructor and used only by CreateNewActivityList.
        /// </summary>
        private ICastAndPersStatusPlanService m_castAndPersStatusPlanService;
        #region ICastAndPersStatusPlanTemplate Members

        public DefaultCastAndPersstatusPlanTemplate(ICastAndPersStatusPlanService castAndPersStatusPlanService)
	    {
            m_castAndPersStatusPlanService = castAndPersStatusPlanService;
	    }
        public String Name
        {
            get { return Resources.DefaultCastAndPersstatusPlanTemplate_Name; }
        }

        public String Description
        {
            get { return Resources.DefaultCastAndPersstatusPlanTemplate_Description; }
        }

        /// <summary>
        /// Changes the given plan in place and returns nothing; the plan, its settings and their
        /// font objects must already exist.
        /// </summary>
        public void CreateNewActivityList(ts_DataCastAndPersStatusPlan plan)
        {
            plan.CastAndPersStatusPlanSettings.WithCast = true;
            plan.CastAndPersStatusPlanSettings.Grouping = CastAndAbsendReportSettings.CastStatusGrouping.Person;
            plan.CastAndPersStatusPlanSettings.GroupHeaderFormat = "[Fullname]";
            plan.Field1 = "[filtercaptions]";
            plan.CastAndPersStatusPlanSettings.HeaderFont.Size = "+4";
            plan.CastAndPersStatusPlanSettings.GroupHeaderFont.Bold = DefaultBoolean.True;
            plan.CastAndPersStatusPlanSettings.PublicCategoryFont.Bold = DefaultBoolean.True;
            plan.CastAndPersStatusPlanSettings.TitleFontFields.Add("*");
            plan.CastAndPersStatusPlanSettings.ShowPersonFilter = true;
            // 'N2' is the standard .NET numeric format string for two decimal places.
            m_castAndPersStatusPlanService.CreateCastColumns(
                plan, false, true, "N2", false, false);
            plan.CastAndPersStatusPlanSettings.WithPersStatus = true;
            m_castAndPersStatusPlanService.CreatePersStatusColumns(plan, false);
        }

        #endregion

    }
}
