/*
 * Extension shorthands for IActivityViewService that fill in default arguments and then delegate
 * to the service's full overloads. The Save shorthand first turns an optional department into
 * department information through the inversion-of-control container.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;

namespace Jalbeno.Core
{
	public static class ActivityViewServiceExtensions
	{
		public static OperationResult<ActivityChanges> ShowActivityDetailsDialog(this IActivityViewService activityViewService, ts_DataActivity activity, bool topMost = false, 
            string pageKey = null)
		{
            // The three null arguments fill parameters this shorthand does not expose; topMost and
            // pageKey are passed through unchanged.
            return activityViewService.ShowActivityDetailsDialog(activity, null, null, topMost, pageKey, null);
		}

        public static OperationResult<ActivityChanges> Save(this IActivityViewService activityViewService, ts_DataActivity activity, ts_DataDepartment department)
        {
            ActivityDepartmentInformation departmentInformation = null;
            // With a null department, no lookup service is resolved and the service's Save
            // receives null department information.
            if (department != null)
            {
                departmentInformation = InversionOfControl.Dependency.Resolve<IActivityDepartmentInformationService>().GetDepartmentInformation(activity, department);
            }

            return activityViewService.Save(activity, departmentInformation);
        }
	}
}
