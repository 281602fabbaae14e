/*
 * Sets up a new activity plan grouped by subscription and filtered to the "root" subscription. The
 * plan gets an eight-column layout and header and footer text from resources.
 * CreateNewActivityList calls SetPlanValues and then AddColumns.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo.ActivityListTemplates
{
    [UsedImplicitly]
    public class ActivityListTemplateBySubscriptions : IActivityListTemplate
    {
        #region IActivityListTemplate Members

        public string Name
        {
            get { return Resources.ActivityListTemplateBySubscriptions_Name; }
        }

        public string Description
        {
            get { return Resources.ActivityListTemplateBySubscriptions_Description; }
        }

        public void CreateNewActivityList(ts_DataActivityPlan plan)
        {
            SetPlanValues(plan);
            AddColumns(plan);
        }



        #endregion

        private static void AddColumns(ts_DataActivityPlan plan)
        {
            var creator = new ActivityListCreator();

            // The first column holds "RowNumber" at width 5, and the two date columns follow. No
            // other template in this set starts with a row-number column.
            var column = creator.CreateColumn(plan, string.Empty, 5);
            creator.CreateContent(column, "RowNumber", false);
            column = creator.CreateColumn(plan, string.Empty, 8);
            creator.CreateDateContent(column, "ddd.");
            column = creator.CreateColumn(plan, string.Empty, 22);
            creator.CreateDateContent(column, "d");
            column = creator.CreateColumn(plan, string.Empty, 20);
            creator.CreateContent(column, "start", false);
            column = creator.CreateColumn(plan, string.Empty, 40);
            creator.CreateContent(column, "typelong", false);

            // The last three columns each get width 25, so the eight widths total
            // 5+8+22+20+40+25+25+25 = 170.
            column = creator.CreateColumn(plan, string.Empty, 25);
            creator.CreateContent(column, "title", false);
            column = creator.CreateColumn(plan, string.Empty, 25);
            creator.CreateContent(column, "stage.shortname", false);
            column = creator.CreateColumn(plan, string.Empty, 25);
            creator.CreateContent(column, "note", false);


        }

        private static void SetPlanValues(ts_DataActivityPlan plan)
        {
            // Grouping is set to subscription here, while ActivityListTemplateProductions and
            // ActivityListTemplateSubscriptionsByProductions use production grouping instead.
            plan.ActivitySettings.Grouping = DataClasses.Dispo.ActivityGrouping.GROUP_SUBSCRIPTION;

            //HEADER
            plan.Field1 = Resources.ActivityListTemplateBySubscriptions_HeaderFormat;

            //FOOTER
            plan.Field4 = Resources.ActivityListTemplateBySubscriptions_FooterText;

            // The subscription filter is replaced by a new list holding only "root", so any
            // earlier entries on the plan are dropped.
            plan.ActivitySettings.Subscriptions = new List<string>() { "root" };
        }

    }
}
