/*
 * Prepares a new activity plan grouped by production and filtered to the "root" subscription, with
 * header and footer text from resources and seven columns. CreateNewActivityList calls
 * SetPlanValues and then AddColumns. AddColumns uses a single ActivityListCreator and reassigns
 * the column variable after each CreateColumn call.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.ActivityListTemplates
{
    [UsedImplicitly]
    public class ActivityListTemplateSubscriptionsByProductions : IActivityListTemplate
    {
        #region IActivityListTemplate Members

        public string Name
        {
            get { return Resources.ActivityListTemplateSubscriptionsByProductions_Name; }
        }

        public string Description
        {
            get { return Resources.ActivityListTemplateSubscriptionsByProductions_Description; }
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

            var column = creator.CreateColumn(plan, string.Empty, 8);
            creator.CreateDateContent(column, "ddd.");
            column = creator.CreateColumn(plan, string.Empty, 22);
            creator.CreateDateContent(column, "d");
            column = creator.CreateColumn(plan, string.Empty, 15);
            creator.CreateContent(column, "start", false);
            column = creator.CreateColumn(plan, string.Empty, 40);
            creator.CreateContent(column, "typelong", false);
            column = creator.CreateColumn(plan, string.Empty, 25);
            // The subscription column shows the subscription's "name" content at width 25.
            creator.CreateSubscriptionContent(column, "name");
            column = creator.CreateColumn(plan, string.Empty, 25);
            creator.CreateContent(column, "stage.shortname", false);
            // The widest column, at 50, holds both the note and the special title. The widths
            // total 8+22+15+40+25+25+50 = 185.
            column = creator.CreateColumn(plan, string.Empty, 50);
            creator.CreateContent(column, "note", false);
            creator.CreateContent(column, "SpecialTitle", false);
        }

        private static void SetPlanValues(ts_DataActivityPlan plan)
        {
            plan.ActivitySettings.Grouping = DataClasses.Dispo.ActivityGrouping.GROUP_PRODUCTION;

            //HEADER
            plan.Field1 = Resources.ActivityListTemplateSubscriptionsByProductions_HeaderFormat;

            // ActivityListTemplateBySubscriptions pairs this same "root" filter with subscription
            // grouping, while this template pairs it with production grouping.
            plan.ActivitySettings.Subscriptions = new List<string>() { "root" };
            //FOOTER
            plan.Field4 = Resources.ActivityListTemplateSubscriptionsByProductions_FooterText;
        }

    }
}
