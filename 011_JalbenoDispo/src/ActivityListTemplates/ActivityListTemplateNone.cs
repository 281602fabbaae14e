/*
 * Leaves a new activity plan untouched because CreateNewActivityList does nothing. The plan keeps
 * whatever columns, fields and settings it already had, and only the resource-backed name and
 * description set this template apart.
 */
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo.ActivityListTemplates
{
    [UsedImplicitly]
    public class ActivityListTemplateNone : IActivityListTemplate
    {
        #region IActivityListTemplate Members

        public string Name
        {
            get { return Resources.ActivityListTemplateNone_Name; }
        }

        public string Description
        {
            get { return Resources.ActivityListTemplateNone_Description; }
        }

        public void CreateNewActivityList(ts_DataActivityPlan plan)
        {
        }

        #endregion
    }
}
