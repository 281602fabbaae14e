/*
 * Prepares a new activity plan of public activities grouped by production. SetPlanValues sets
 * production grouping, a resource header format with a period placeholder, footer text, a "public"
 * category filter and a per-group header showing the original title. AddColumns then adds seven
 * columns. Unlike the single-production template, this one groups by production rather than
 * filtering to production activities only, and it adds a special-title content to the note column.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.ActivityListTemplates
{
    [UsedImplicitly]
    public class ActivityListTemplateProductions : IActivityListTemplate
    {
        #region IActivityListTemplate Members

        public string Name
        {
            get { return Resources.ActivityListTemplateProductions_Name; }
        }

        public string Description
        {
            get { return Resources.ActivityListTemplateProductions_Description; }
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
            column = creator.CreateColumn(plan, string.Empty, 22);
            creator.CreateTimesContent(column, ts_TimeFormat.HourMinute);
            column = creator.CreateColumn(plan, string.Empty, 50);
            creator.CreateContent(column, "typelong", false);
            // Here the production-number texts have no brackets or leading space, unlike the
            // single-production template.
            creator.CreateProductionNoContent(column, "[Value]", false);
            creator.CreateProductionNoContent(column, "/[Value]", true);
            column = creator.CreateColumn(plan, string.Empty, 35);
            creator.CreateSubscriptionContent(column, "name");
            column = creator.CreateColumn(plan, string.Empty, 20);
            creator.CreateContent(column, "stage.shortname", false);
            // The last column, width 33, carries both the note and the "SpecialTitle" contents.
            column = creator.CreateColumn(plan, string.Empty, 33);
            creator.CreateContent(column, "note", false);
            creator.CreateContent(column, "SpecialTitle", false);
        }

        private static void SetPlanValues(ts_DataActivityPlan plan)
        {
            plan.ActivitySettings.Grouping = DataClasses.Dispo.ActivityGrouping.GROUP_PRODUCTION;

            //HEADER
            plan.Field1 = Resources.ActivityListTemplateProductions_HeaderFormat;
            plan.Field3 = "[period.period]";

            //FOOTER
            plan.Field4 = Resources.ActivityListTemplateProductions_FooterText;

            // The category filter is replaced by a list holding only "public".
            plan.ActivitySettings.ActivityCategories = new List<string>() { "public" };
            // Each production group gets its own header from the "[production.originaltitle]"
            // placeholder. This is separate from the page header set in Field1 and Field3.
            plan.GroupingHeaderFormat = "[production.originaltitle]";

        }

    }
}
