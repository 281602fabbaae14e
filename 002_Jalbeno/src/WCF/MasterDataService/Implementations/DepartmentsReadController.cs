/*
 * Serves department lookups. The generic base controller is given a projection to
 * SimpleDepartment, and GetDepartments returns name-sorted departments filtered by the current
 * user's roster permissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno;
using Jalbeno.Data;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using static Jalbeno.DataClasses.Security.ts_DataPermission;
using Jalbeno.Users;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.WCF.MasterDataService.Implementations;

[ApiController]
[Route("api/departments")]
public class DepartmentsReadController
	: GenericReadController<Jalbeno.Data.Models.Department, SimpleDepartment>
{
	public DepartmentsReadController(JalbenoContext ctx, UserPermissions perms)
		: base(ctx, v => new SimpleDepartment(v.DepartmentId, v.Name))
	{
		_ctx = ctx;
		_perms = perms;
	}

	private JalbenoContext _ctx;
	private UserPermissions _perms;

	[HttpGet("perso-list-with-roster-read-permission")]
	public Task<List<SimpleDepartment>> GetDepartments()
	{
		var departs = _ctx.Departments;
		// Keeps departments whose owner group is among the user's group ids for the
		// CCR_RosterPersomat area and whose owner group module, compared as an int across the two
		// enum types, is OrchesterMitHrTimePlan.
		var e = departs
			.Where(n =>
				_perms.GetUserGroupIds(ts_PermissionArea.CCR_RosterPersomat).Contains(n.OwnerGroupId)
				&& (int)n.OwnerGroup.Modul == (int)Jalbeno.DataClasses.ts_Module.OrchesterMitHrTimePlan
			)
			.OrderBy(n => n.Name);
		// Selecting only id and name before building SimpleDepartment limits the query to those
		// two columns.
		var e2 = e.Select(n => new { n.DepartmentId, n.Name });
		return e2.Select(n => new SimpleDepartment(n.DepartmentId, n.Name)).ToListAsync();
	}
}
