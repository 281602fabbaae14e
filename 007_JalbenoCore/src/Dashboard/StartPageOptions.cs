/*
 * Dashboard options tagged SettingsInfo("Dashboard", "Options"): whether to show the start page at
 * startup, and the ids of hidden and visible views, either of which may be null.
 */
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Dashboard
{
	[SettingsInfo("Dashboard", "Options")]
	public class StartPageOptions
	{
		public bool ShowPageOnStartup { get; set; }

		[CanBeNull]
		public string[] IdsOfHiddenStartPageViews { get; set; }

		[CanBeNull]
		public string[] IdsOfVisibleStartPageViews { get; set; }
	}
}
