/*
 * Defines the full navigation menu, before any permission filtering, as a tree of routes keyed by
 * eNavigationTreeNodeId. GetNavigationTree builds a new list and new nodes on every call. Callers
 * such as NavigationTreeController can therefore prune the result without affecting later
 * requests. Top-level nodes come in the order listed. Three of them carry children: the personal
 * duty roster, the calendar and the admin settings.
 */
using System.Collections.Concurrent;
using Jalbeno.Data;

namespace Jalbeno.AppServer.Trees.NavigationTree;

/// <summary>
/// Keeps no state, so the controller can create its own instance with new.
/// </summary>
public class NavigationTreeService
{
	/// <summary>
	/// Returns twelve top-level nodes. Each node's Value is its NodeId enum member turned into a
	/// string with ToString, so Value and NodeId always name the same entry.
	/// </summary>
	public List<TreeNode<NavTreeRoute>> GetNavigationTree()
	{
		return new List<TreeNode<NavTreeRoute>>()
		   {
					 new TreeNode<NavTreeRoute>()
					 {
						  // Route is the path the client opens. NodeId is what the permission
						  // check in the controller looks at, so a node is kept or dropped by its
						  // id, never by its path.
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/dashboard",
							   NodeId = eNavigationTreeNodeId.Dashboard,
							  },
						  Value = eNavigationTreeNodeId.Dashboard.ToString()
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/personal-duty-roster",
							   NodeId = eNavigationTreeNodeId.SelfDuty
							  },
						  Value = eNavigationTreeNodeId.SelfDuty.ToString(),
						  Children = new List<TreeNode<NavTreeRoute>>()
						  {
							   new TreeNode<NavTreeRoute>()
							   {
									// A child route extends its parent's path; here
									// /app/personal-duty-roster has /print-monthly-report
									// appended.
									NodeProps = new NavTreeRoute()
									{
										 Route = "/app/personal-duty-roster/print-monthly-report",
										 NodeId = eNavigationTreeNodeId.PrintMReports
									},
									Value = eNavigationTreeNodeId.PrintMReports.ToString()
							   }
						  }
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/absences/my-absences",
							   NodeId = eNavigationTreeNodeId.SelfAbsence
							  },
						  Value = eNavigationTreeNodeId.SelfAbsence.ToString(),
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/absences/leave-requests",
							   NodeId = eNavigationTreeNodeId.ApprovalAbsence
							  },
						  Value = eNavigationTreeNodeId.ApprovalAbsence.ToString(),
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/orchestra",
							   NodeId = eNavigationTreeNodeId.Orchestra
							  },
						  Value = eNavigationTreeNodeId.Orchestra.ToString(),
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/schedules",
							   NodeId = eNavigationTreeNodeId.Schedules
							  },
						  Value = eNavigationTreeNodeId.Schedules.ToString(),
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute()
						  {
							   Route = "/app/productions",
							   NodeId = eNavigationTreeNodeId.Productions
							  },
						  Value = eNavigationTreeNodeId.Productions.ToString(),
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute() { Route = "/app/activities", NodeId = eNavigationTreeNodeId.Activities },
						  Value     = eNavigationTreeNodeId.Activities.ToString()
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute() { Route = "/app/calendar" , NodeId = eNavigationTreeNodeId.Calendars},
						  Value     = eNavigationTreeNodeId.Calendars.ToString(),
						  Children = new List<TreeNode<NavTreeRoute>>()
						  {
							   new TreeNode<NavTreeRoute>()
							   {
									// The calendar route is /app/calendar, while its enum members
									// are Calendars and CalendarSubscriptions. Paths and enum
									// names need not match, so a new node must set both Route and
									// NodeId explicitly.
									NodeProps = new NavTreeRoute(){ Route = "/app/calendar/subscriptions" , NodeId = eNavigationTreeNodeId.CalendarSubscriptions},
									Value = eNavigationTreeNodeId.CalendarSubscriptions.ToString()
							   },
						   }
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute() { Route = "/app/duty-roster", NodeId = eNavigationTreeNodeId.DutyRoster},
						  Value     = eNavigationTreeNodeId.DutyRoster.ToString()
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute() { Route = "/app/persons",  NodeId = eNavigationTreeNodeId.Persons},
						  Value     = eNavigationTreeNodeId.Persons.ToString()
					 },
					 new TreeNode<NavTreeRoute>()
					 {
						  NodeProps = new NavTreeRoute() { Route = "/app/admin-settings", NodeId = eNavigationTreeNodeId.AdminSettings },
						  Value     = eNavigationTreeNodeId.AdminSettings.ToString(),
						  Children  = [
										  new TreeNode<NavTreeRoute>()
											  {
												 // The admin settings children are written as a
												 // collection expression rather than new List, but
												 // they fill the same Children property as the other
												 // parents. Each child path adds one segment to
												 // /app/admin-settings.
												 NodeProps = new NavTreeRoute() { Route = "/app/admin-settings/dashboard", NodeId = eNavigationTreeNodeId.AdminSettingsDashboard },
												 Value     = eNavigationTreeNodeId.AdminSettingsDashboard.ToString()
											  },
										  new TreeNode<NavTreeRoute>()
										  {
											  NodeProps = new NavTreeRoute() { Route = "/app/admin-settings/absences", NodeId = eNavigationTreeNodeId.AdminSettingsAbsences },
											  Value     = eNavigationTreeNodeId.AdminSettingsAbsences.ToString()
										  },
										  new TreeNode<NavTreeRoute>()
										  {
											  NodeProps = new NavTreeRoute() { Route = "/app/admin-settings/info", NodeId = eNavigationTreeNodeId.AdminSettingsInfo },
											  Value     = eNavigationTreeNodeId.AdminSettingsInfo.ToString()
										  },
										  new TreeNode<NavTreeRoute>()
										  {
											  NodeProps = new NavTreeRoute() { Route = "/app/admin-settings/users", NodeId = eNavigationTreeNodeId.AdminSettingsUsers },
											  Value     = eNavigationTreeNodeId.AdminSettingsUsers.ToString()
										  }
									  ]
					 },
			};
	}
}
