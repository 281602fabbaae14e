/*
 * Decides whether the user of the current HTTP request may open a navigation page or use a
 * feature, by combining sign-in state, permission rules, product licences and database lookups.
 * Both constructors read the user id from the request once and work out the public-access flag,
 * which is the only difference between them. UserHasRoutePermission maps each navigation node to
 * one of the public checks below. Most checks read the injected permissions and context, but the
 * roster check resolves them again from the request's services.
 */
using System;
using Giraffe;
using Microsoft.AspNetCore.Http;
using Jalbeno.ApiServer.Persons;
using Jalbeno.Core;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.License;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Services;
using Contract = Jalbeno.Data.Models.Contract;

public class PermissionHelper
{


	private readonly UserPermissions _userPermissions;
	private readonly HttpContext _context;
	private readonly JalbenoContext _ctx;

	/// <summary>
	/// Null when the request carries no signed-in user; several checks return false in that case.
	/// </summary>
	private readonly int? _userId;
	private readonly PersonService _personService;

	public readonly bool allowPublicAccess;

	public PermissionHelper(IHttpContextAccessor contextAccessor, LicenseData licences, UserPermissions userPermissions, JalbenoContext ctx, ISettingsService settings)
	{
		// Public access needs both the global Web/AllowPublicAccess setting and a valid Aac
		// product licence; if either is missing, the flag stays false.
		allowPublicAccess = settings.GetGlobalSetting<bool>(new SettingsInfo("Web", "AllowPublicAccess")) && licences.ValidProductLicenses.Any(l => l.Product == JalbenoProduct.Aac);

		_ctx = ctx;
		_context = contextAccessor.HttpContext;
		_userId = _context.GetUserIdFromHttpContext(out var _);

		_userPermissions = userPermissions;
		_personService = new PersonService(ctx, userPermissions);
	}

	/// <summary>
	/// For the navigation tree: public access also needs the Aac product in the verified licence file;
	/// without a licence manager (no verified licence) it stays off.
	/// </summary>
	public PermissionHelper(IHttpContextAccessor contextAccessor, UserPermissions userPermissions, JalbenoContext ctx, ILicenseManager? licenseManager, bool allowPublicAccess)
	{
		// The flag passed in is kept only when a licence manager exists and its licence file holds
		// Aac.
		this.allowPublicAccess = allowPublicAccess && licenseManager != null && licenseManager.HasLicenseForProductInFile(JalbenoProduct.Aac);
		_ctx = ctx;
		_context = contextAccessor.HttpContext;
		_userId = _context.GetUserIdFromHttpContext(out var _);
		_userPermissions = userPermissions;
		_personService = new PersonService(ctx, userPermissions);
	}

	/// <summary>Whether the current user may open the page of a navigation node (and the API behind it).</summary>
	public bool UserHasRoutePermission(eNavigationTreeNodeId nodeId)
	{
		var signedIn = _userId.HasValue;
		// The arms are tried in order, so Dashboard and Schedules are decided before the guard
		// against anonymous users and can be granted to them. Every arm after the guard runs only
		// for signed-in users. For example, an anonymous request for Persons stops at the guard
		// with false, so the contact-data check never sees a missing user id.
		return nodeId switch
		{
			eNavigationTreeNodeId.Dashboard or eNavigationTreeNodeId.DashboardUserTiles => signedIn || allowPublicAccess,
			eNavigationTreeNodeId.Schedules => allowPublicAccess || (signedIn && AnyScheduleIsReleased()),
			_ when !signedIn => false,
			eNavigationTreeNodeId.DashboardAdminTiles or eNavigationTreeNodeId.AdminSettingsDashboard
				or eNavigationTreeNodeId.AdminSettingsAbsences or eNavigationTreeNodeId.AdminSettingsInfo => UserPermissionContainsAnyRule("Konfigurieren"),
			eNavigationTreeNodeId.AdminSettingsUsers => UserPermissionContainsAnyRule("db_securityadmin"),
			eNavigationTreeNodeId.AdminSettings => UserPermissionContainsAnyRule("Konfigurieren", "db_securityadmin"),
			eNavigationTreeNodeId.SelfDuty or eNavigationTreeNodeId.PrintMReports => RosterPermissionAndContractAvailable(),
			eNavigationTreeNodeId.SelfAbsence => UserHasPerson(),
			eNavigationTreeNodeId.ApprovalAbsence => ApproverHasAnyLeaveRequest(),
			eNavigationTreeNodeId.Orchestra or eNavigationTreeNodeId.DutyRoster => HasDepartmentPermission() && HasAnyUserLicense(),
			eNavigationTreeNodeId.Productions or eNavigationTreeNodeId.Activities => HasAnyArtisticUserLicense(),
			eNavigationTreeNodeId.Calendars or eNavigationTreeNodeId.CalendarSubscriptions => HasAnyArtisticLicense(),
			eNavigationTreeNodeId.Persons => UserHasLicenseAndPermissionForContactData(),
			_ => false
		};
	}

	public void EnsurePublicAccessIsAllowed()
	{
		if (!allowPublicAccess)
		{
			throw new NotAuthenticatedException();
		}
	}

	public bool UserPermissionContainsAnyRule(params string[] rules)
	{
		return _userPermissions.ContainsAnyRule(rules);
	}

	public bool UserHasPerson()
	{
		// Returns false both when no user id is present and when the user row has no linked
		// person.
		int? userId = _context.GetUserIdFromHttpContext(out var _);
		if (userId.HasValue)
		{
			User? user = _ctx.Users.Find(userId);
			return user is not null && user.PersonId.HasValue;
		}

		return false;
	}

	public bool HasDepartmentPermission()
	{
		// True once the user belongs to at least one group in the PersonDepartment area.
		return _userPermissions.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.PersonDepartment).Any();
	}

	public bool RosterPermissionAndContractAvailable()
	{
		bool atLeastOneContractAvailable = false;
		if (_userId.HasValue)
		{
			JalbenoContext service = _context.GetService<JalbenoContext>();
			User user = service.Users.Find(_userId.Value);
			if (user is not null && user.PersonId.HasValue)
			{
				// Looks for a contract of the user's person in the period from today to one year
				// from today, whose owner group belongs to the PersonRoster module.
				atLeastOneContractAvailable = service.ContractsWithDefaultFilter(new DateOnlyPeriod(DateOnly.FromDateTime(DateTime.Today), DateOnly.FromDateTime(DateTime.Today).AddYears(1))).Any((Contract n) => n.PersonId == user.PersonId.Value && n.OwnerGroup.Modul == (short)ts_DataPermission.ts_PermissionArea.PersonRoster);
			}
		}

		// Access needs both a matching contract and at least one of the four own-roster rules.
		// Because of short-circuiting, the permissions are not resolved when no contract was
		// found.
		return atLeastOneContractAvailable && _context.GetService<UserPermissions>().ContainsAnyRule(new string[4] { "PersoWriteOwnRoster", "PersoWriteOwnRegularRoster", "PersoReadOwnRegularRoster", "PersoReadOwnRoster" });
	}

	public bool UserHasProductLicence(params JalbenoProduct[] requiredProductLicences)
	{
		// True if the user holds any one of the listed products. An empty list gives false.
		return requiredProductLicences.Any(_userPermissions.Licenses.Contains);
	}

	public bool UserHasWriteProductLicence(params JalbenoProduct[] requiredProductLicences)
	{
		return requiredProductLicences.Any(_userPermissions.WriteLicenses.Contains);
	}

	public bool HasAnyArtisticUserLicense()
	{
		return UserHasProductLicence(JalbenoProductInfo.ArtisticUserProducts);
	}

	public bool HasAnyArtisticWriteUserLicense()
	{
		return UserHasWriteProductLicence(JalbenoProductInfo.ArtisticUserProducts);
	}

	public bool HasAnyArtisticLicense()
	{
		return UserHasProductLicence(JalbenoProductInfo.ArtisticProducts);
	}

	public bool HasAnyUserLicense()
	{
		return UserHasProductLicence(JalbenoProductInfo.UserProducts);
	}

	public bool ApproverHasAnyLeaveRequest()
	{
		if (!_userId.HasValue)
		{
			return false;
		}

		// True when the user is set as approver on at least one leave-request approver row.
		return _ctx.AbsenceLeaveRequestApprovers.Any(n => n.UserId == _userId.Value);
	}

	public bool AnyScheduleIsReleased()
	{
		// Any stored plan permission setting counts as a released schedule, whoever the user is.
		return _ctx.PlanPermissionSettings.Any();
	}

	public bool UserHasContactDataPermissions()
	{
		// Group permissions with group id -1 do not count as contact-data permission.
		return _userPermissions.GetAuthorisedGroupPermissions(ts_DataPermission.ts_PermissionArea.Person).Any((v) => v.GroupId != -1);
	}

	public bool UserHasLicenseAndPermissionForContactData()
	{
		// Requires a signed-in user, because reading the value of a null _userId throws.
		return _personService.UserHasLicenseAndPermissionForContactData(_userId.Value);
	}
}
