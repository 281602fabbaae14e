/*
 * Prepares a new activity plan limited to production activities. It turns on the production-only
 * filter, puts a title placeholder and a period placeholder in the header, and sets the footer
 * text and the default-footer switch. AddColumns then adds seven columns through a single
 * ActivityListCreator, and the fourth column combines three contents in one cell.
 */
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo.ActivityListTemplates
{
    [UsedImplicitly]
    public class ActivityListTemplateProduction : IActivityListTemplate
    {
        #region IActivityListTemplate Members

        public string Name
        {
            get { return Resources.ActivityListTemplateProduction_Name; }
        }

        public string Description
        {
            get { return Resources.ActivityListTemplateProduction_Description; }
        }

        public void CreateNewActivityList(ts_DataActivityPlan plan)
        {
            plan.ActivitySettings.OnlyProductionFilter = true;

            //Header
            plan.Field1 = "[production.OriginalTitle]";
            plan.Field3 = "[period.period]";

            //FOOTER
            plan.Field4 = Resources.ActivityListTemplateProduction_FooterText;
            plan.ActivitySettings.UseDefaultFooter = true;

            plan.ActivitySettings.HideDoubleDateEntry = true;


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
            // Times are written in hour-and-minute format through CreateTimesContent, unlike the
            // plain "start" field used by the stage and subscription templates.
            column = creator.CreateColumn(plan, string.Empty, 22);
            creator.CreateTimesContent(column, ts_TimeFormat.HourMinute);
            // This column first gets the long type name, then two production-number contents that
            // differ only in their text and their final flag. The opening bracket sits in the
            // first piece and the closing bracket in the second, so the two must be changed as a
            // pair.
            column = creator.CreateColumn(plan, string.Empty, 55);
            creator.CreateContent(column, "typenamelong", false);
            creator.CreateProductionNoContent(column, " ([Value]", false);
            creator.CreateProductionNoContent(column, "/[Value])", true);
            column = creator.CreateColumn(plan, string.Empty, 35);
            creator.CreateSubscriptionContent(column, "name");
            column = creator.CreateColumn(plan, string.Empty, 20);
            creator.CreateContent(column, "stage.shortname", false);
            column = creator.CreateColumn(plan, string.Empty, 33);
            creator.CreateContent(column, "note", false);
        }

    }
}
