using System.Linq;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;

namespace Jalbeno.Core.Services
{
	public partial class PlanPermissionsSettingsService
	{
		/// <summary>
		/// A setting needs a plan and a user group, a start not after its end, and no other setting of the same plan
		/// and user group.
		/// </summary>
		public OperationResult CheckPlanPermissionSetting(ts_DataPlanLayoutPermission setting)
		{
			if (setting.Plan == null)
			{
				return OperationResult.Failed(Resources.PlanPermissionsSettingsService_CheckPlanPermissionSetting_NoPlanSettedMessage);
			}

			if (setting.User == null)
			{
				return OperationResult.Failed(Resources.PlanPermissionsSettingsService_CheckPlanPermissionSetting_NoUserGroupSetted);
			}

			if (setting.Start > setting.End)
			{
				return OperationResult.Failed(Resources.PlanPermissionsSettingsService_CheckPlanPermissionSetting_StartEndValidationFailedMessage);
			}

			var others = GetPlanPermissionSettings(setting.Plan, new[] { setting.User });
			if (others.Any(s => s.PlanPermissionSettingId != setting.PlanPermissionSettingId))
			{
				return OperationResult.Failed(Resources.PlanPermissionsSettingsService_CheckPlanPermissionSetting_SettingAlreadyExists);
			}

			return OperationResult.Succeeded();
		}
	}
}
