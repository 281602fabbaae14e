/*
 * Holds one request's user context for navigation: the product licences from the user's claims and
 * the user id, both read once when the service is built. Its checks combine this with permissions,
 * feature flags and database lookups. Each check answers one yes/no question about what the
 * current user may see.
 */
using System.Linq.Expressions;
using System.Security.Claims;
using Giraffe;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Jalbeno.ApiServer.Persons;
using Jalbeno.Core.License;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.Security;
using TS_Dispo;

namespace Jalbeno.AppServer.Navigation;

public class NavigationTreeService
{
    private readonly UserPermissions _userPermissions;
    private readonly IWebHostEnvironment _env;
    private readonly List<JalbenoProduct> _licenses;
    private readonly HttpContext _context;
    private readonly JalbenoContext _ctx;
    private readonly int? _userId;
    private readonly PersonService _personService;
    private readonly ILicenseManager _licenceManager;
    private readonly bool _allowPublicAccess;
    private readonly IConfiguration _config;

    public NavigationTreeService(IHttpContextAccessor contextAccessor, UserPermissions userPermissions, JalbenoContext ctx, IWebHostEnvironment env, ILicenseManager licenseManager, bool allowPublicAccess)
    {
        _env = env;
        // The accessor must carry a live request, so the service can only be built while a request
        // is being handled.
        _context = contextAccessor.HttpContext!;

        // Licences come from the token claims, not the database. Later licence checks therefore
        // reflect the claims at sign-in.
        _licenses = _context.User.Claims.ToList().GetLicenses().ToList();

        // This is null for anonymous callers. Checks that depend on it return false in that case.
        _userId = _context.GetUserIdFromHttpContext(out string userIdClaimType);
        _ctx = ctx;

        _userPermissions = userPermissions;

        _personService = new PersonService(ctx, userPermissions);
        _licenceManager = licenseManager;
        _allowPublicAccess = allowPublicAccess;
    }

    public bool UserHasPerson()
    {
        // Reads the id from the request again. It is false when there is no id, no matching user
        // row, or the user has no linked person.
        var UserId = _context.GetUserIdFromHttpContext(out string userIdClaimType);

        if(UserId != null) {
            User? user = _ctx.Users.Find(UserId);
            if(user == null) {
                return false;
            }
            return user.PersonId != null;
        }
        return false;
    }

    private bool HasDepartmentPermission()
    {
        // True as soon as the user belongs to any department permission group.
        HashSet<int> perm = _userPermissions.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.Department).ToHashSet();
        return perm.Any();
    }
    public bool RosterPermissionAndContractAvailable()
    {
        // Flags and the data context are resolved from the request's services rather than the
        // constructor's.
        FeatureFlags featureFlags = _context.GetService<FeatureFlags>();

        bool personWithContract = false;

        if (_userId.HasValue)
        {
            JalbenoContext dataCtx = _context.GetService<JalbenoContext>();
            User user = dataCtx.Users.Find(_userId.Value);

            if (user != null && user.PersonId.HasValue)
            {
                // Looks for a contract of the user's person owned by a Roster-module group within
                // the period from today to one year ahead.
                personWithContract = dataCtx.ContractsWithDefaultFilter(new DateOnlyPeriod(DateOnly.FromDateTime(DateTime.Today), DateOnly.FromDateTime(DateTime.Today).AddYears(1), null)).Any(n => n.PersonId == user.PersonId.Value && n.OwnerGroup.Modul == Modul.Roster);
            }
        }

        // All three must hold: such a contract, the personal duty roster flag, and at least one of
        // the four own-roster read or write rules.
        return (personWithContract && featureFlags.PersonalDutyRoster
                && _context.GetService<UserPermissions>().ContainsAnyRule(new string[] {
                        "PersoWriteOwnRoster",
                        "PersoWriteOwnRegularRoster",
                        "PersoReadOwnRegularRoster",
                        "PersoReadOwnRoster",
                }));
    }

    private bool UserHasProductLicence(params JalbenoProduct[] requiredProductLicences)
    {
        // True if any of the given products is licensed. Called with no products, it returns
        // false.
        return requiredProductLicences.Any(_licenses.Contains);
    }

    private bool ApproverHasAnyLeaveRequest ()
    {
        if(_userId is null) {
            return false;
        }
        // True if the user is listed as an approver on at least one row, regardless of that row's
        // state.
        return _ctx.AbsenceLeaveRequestApprovers.Any(n => n.UserId == _userId.Value);
    }

    private bool UserHasContactDataPermissions()
    {
        // Person-area group permissions with GroupId -1 do not count.
        return _userPermissions.GetAuthorisedGroupPermissions(ts_DataPermission.ts_PermissionArea.Person).Any(v => v.GroupId != -1);
    }
}
