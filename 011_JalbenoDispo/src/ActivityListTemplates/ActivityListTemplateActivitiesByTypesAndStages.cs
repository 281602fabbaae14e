/*
 * Fills a new activity plan with a seven-column layout, header and footer placeholder text, and
 * filter switches that show the category and stage filters but hide the production-genre filter.
 * CreateNewActivityList writes the plan fields and settings first. It then calls AddColumns, which
 * adds every column through a single ActivityListCreator.
 */
using System;
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.ActivityListTemplates
{
    [UsedImplicitly]
    public class ActivityListTemplateActivitiesByTypesAndStages : IActivityListTemplate
    {
        #region IActivityListTemplate Members

        public string Name
        {
            get { return Resources.ActivityListTemplateActivitiesByTypesAndStages_Name; }
        }

        public string Description
        {
            get { return Resources.ActivityListTemplateActivitiesByTypesAndStages_Description; }
        }

        public void CreateNewActivityList(ts_DataActivityPlan plan)
        {
            //HEADER
            plan.Field1 = "[period]";

            //FOOTER
            plan.Field2 = "[stages]" + System.Environment.NewLine + "[activitytypes]";
            // The footer text comes from the Production template's resource, so changing that
            // resource changes the footer of both templates.
            plan.Field4 = Resources.ActivityListTemplateProduction_FooterText;
            plan.ActivitySettings.UseDefaultFooter = true;


            plan.ActivitySettings.HideDoubleDateEntry = true;

            //Category
            plan.ActivitySettings.ShowActivityCategorieFilter = true;
            //Stage
            plan.ActivitySettings.ShowStageFilter = true;
            //Production Genre
            plan.ActivitySettings.ShowProductionGenreFilter = false;

            AddColumns(plan);

        }

        #endregion


        private static void AddColumns(ts_DataActivityPlan plan)
        {
            var creator = new ActivityListCreator();

            // Each CreateColumn call returns a column, and the content calls that follow fill it.
            // Reassigning the column variable moves that target to the next column. The widths
            // here total 8+22+11+50+35+34+33 = 193.
            var column = creator.CreateColumn(plan, string.Empty, 8);
            creator.CreateDateContent(column, "ddd.");
            column = creator.CreateColumn(plan, string.Empty, 22);
            creator.CreateDateContent(column, "d");
            column = creator.CreateColumn(plan, string.Empty, 11);
            creator.CreateContent(column, "start", false);
            // This template shows "originaltitle" and the full "stage.name", where the
            // subscription templates use "title" or a subscription name and "stage.shortname".
            column = creator.CreateColumn(plan, string.Empty, 50);
            creator.CreateContent(column, "originaltitle", false);
            column = creator.CreateColumn(plan, string.Empty, 35);
            creator.CreateContent(column, "typelong", false);
            column = creator.CreateColumn(plan, string.Empty, 34);
            creator.CreateContent(column, "stage.name", false);
            column = creator.CreateColumn(plan, string.Empty, 33);
            creator.CreateContent(column, "note", false);

        }


    }
}
