/*
 * Names a view only when its configuration is single-instance: the Id if non-empty, otherwise
 * ImplementingType; otherwise null.
 */
using Jalbeno.Core.Commands;

namespace Jalbeno.Core.Regions
{
	internal class DefaultViewNameGenerator : IViewNameGenerator
	{
		public string GetViewName(IViewConfiguration viewConfiguration)
		{
			if (!viewConfiguration.SingleInstance)
			{
				return null;
			}
			if (!string.IsNullOrEmpty(viewConfiguration.Id))
			{
				return viewConfiguration.Id;
			}
			return viewConfiguration.ImplementingType;
		}
	}
}
