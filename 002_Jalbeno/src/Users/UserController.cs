/*
 * Exposes ASP.NET Core endpoints under api/users for managing web user accounts: creating a user
 * for an existing person, deleting one, listing and reading users, renaming one, relinking one to
 * a person, changing its inactive date, managing group memberships, and setting a first password.
 * Most endpoints first call the admin permission check, then query or change the Entity Framework
 * context and commit with a single SaveChangesAsync. Detail reads and group-membership updates are
 * passed to UserService. The initial-password and logged-in-user endpoints allow anonymous
 * callers, and account data and group-membership updates use the caller's own user id without the
 * role check.
 */
using Absents;
using Absents.App.Handlers;
using Jalbeno.ApiServer.Users;

namespace Jalbeno.Users;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core;
using Jalbeno.Security;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataTypes.Exceptions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Jalbeno.DataTypes.Enums;

[ApiController]
[Route("api/users")]
public class UserController : ControllerBase
{
    private readonly JalbenoContext _ctx;
    /// <summary>
    /// The authentication manager sets passwords from reset tokens and sends the mail that carries
    /// a reset token; CreateUser hands it this controller's context.
    /// </summary>
    private readonly WebAuthenticationManager _authManager;
    private readonly UserPermissions _permissions;
    private readonly ILogger<UserController> _logger;
    private readonly UserService _svc;

    public UserController(
        JalbenoContext ctx,
        WebAuthenticationManager authManager,
        UserPermissions permissions,
        ILogger<UserController> logger,
        UserService svc)
    {
        _ctx = ctx;
        _authManager = authManager;
        _permissions = permissions;
        _logger = logger;
        _svc = svc;
    }

    /// <summary>
    /// Gate used by most endpoints: true when the current caller's permissions contain either the
    /// db_securityadmin or the WebSecurityAdmin rule.
    /// </summary>
    private bool LoggedInUserIsWebOrDbSercurityAdmin()
    {
        return _permissions.ContainsAnyRule("db_securityadmin", "WebSecurityAdmin");
    }

    [HttpPost]
    [Route("delete-user")]
    public async Task<ActionResult> DeleteUser(DeleteUserRequest request)
    {
        // The role check runs before the lookup, so a caller without either role gets Forbidden
        // even for a user id that does not exist.
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't delete User: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        var user = await _ctx.Users.FirstOrDefaultAsync(u => u.UserId == request.UserId);
        if (user == null)
        {
            throw new NotFoundException("Can't delete User: User not found");
        }

        // The Users set also holds other user types, such as the UserGroup rows listed by
        // GetGroupsToAdd; only WebUser rows may be deleted here.
        if (user.UserType != UserType.WebUser)
        {
            throw new ForbiddenException("Can't delete User: UserType is not WebUser");
        }

        // The user's permission rows are marked for removal before the user itself. All removals
        // are written by the one SaveChangesAsync below.
        var permissions = await _ctx.Permissions.Where(v => v.UserId == user.UserId).ToListAsync();
        foreach (var permission in permissions)
        {
            _ctx.Permissions.Remove(permission);
        }

        _ctx.Users.Remove(user);
        await _ctx.SaveChangesAsync();

        return Ok();
    }


    [HttpGet]
    [Route("get-initial-values-for-create")]
    public async Task<ActionResult<CreateUser>> GetInitialValuesForCreateUserForPerson(
        [FromQuery] GetInitialValuesRequest request)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't get initial form values: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        // The includes load every collection read below: Users for the duplicate check, Contracts
        // for the inactive date, and contact data with its communication type for the email
        // lookup.
        var dbPerson = await _ctx.Persons
                                 .Include(v => v.Users)
                                 .Include(v => v.Contracts)
                                 .Include(v => v.PersonContactData).ThenInclude(v => v.CommunicationType)
                                 .FirstOrDefaultAsync(v => v.PersonId == request.PersonId)
                       ?? throw new NotFoundException("Person not found.");

        // A person who already has a linked user gets no create form, so this path gives each
        // person at most one user.
        if (dbPerson.Users.Count > 0)
        {
            throw new BadRequestException("Person already has a user");
        }

        var email = dbPerson.GetPrimaryEmail();
        // Builds a prefilled create form. With FirstName "Anna" and LastName "Berg" the name is
        // "Anna.Berg", and with no first name it is just "Berg". The inactive date is the latest
        // end date among the person's contracts.
        return new CreateUser
        {
            Name = dbPerson.FirstName != null ? $"{dbPerson.FirstName}.{dbPerson.LastName}" : dbPerson.LastName,
            Email = email?.DataValue,
            PersonId = request.PersonId,
            PrimaryOwnerGroupId = dbPerson.OwnerGroupId,
            GroupId = null,
            InactiveDate = dbPerson.Contracts.Max(v => v.EndDate),
        };
    }
    
    [HttpPost]
    [Route("set-inital-password")]
    [AllowAnonymous]
    public async Task<ActionResult<bool>> SetInitialPassword(SetInitialPasswordRequest request)
    {
        // The token in the request stands in for a login. A false result is turned into an
        // exception, so a successful response only ever carries true.
        var result = await _authManager.ChangePasswordByToken(request.Token, request.Password);
        if (!result)
        {
            throw new Exception("Something went wrong while setting the password.");
        }

        return result;
    }

    [HttpPost]
    [Route("create")]
    public async Task<ActionResult<CreateUserResponse>> CreateUser(CreateUser createUser)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't create User: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        // The name is checked against every row in Users, whatever its UserType, before anything
        // is written.
        if (await _ctx.Users.AnyAsync(user => user.UserName == createUser.Name))
        {
            throw new BadRequestException("Username already taken");
        }

        // SingleAsync throws if no person, or more than one person, matches the requested id.
        var person = await _ctx.Persons
                               .Include(v => v.PersonContactData)
                               .ThenInclude(v => v.CommunicationType)
                               .SingleAsync(v => v.PersonId == createUser.PersonId);

        var primaryEmail = person.GetPrimaryEmail();
        // With no primary email on file, the request's email is added as a new contact entry. It
        // uses the mail communication type with the lowest Sort, and FirstAsync throws if no mail
        // type exists.
        if (primaryEmail == null)
        {
            var communicationType = await _ctx.CommunicationTypes.OrderBy(v => v.Sort)
                                              .FirstAsync(v => v.Medium == KomTyp.kMail);
            person.PersonContactData.Add(new PersonContactData
            {
                CommunicationType = communicationType,
                DataValue = createUser.Email,
            });
        }
        else if (primaryEmail.DataValue != createUser.Email)
        {
            // An email that differs from the person's existing primary address rejects the request
            // before anything is saved.
            throw new Exception("Provided email value is not the persons primary email address");
        }

        // The user is linked through the Person navigation, so the user, any new contact entry and
        // any group membership are all inserted by the one save below.
        var dbUser = new User
        {
            UserName = createUser.Name,
            Person = person,
            PrimaryOwnerGroupId = createUser.PrimaryOwnerGroupId,
            UserType = UserType.WebUser,
            InactiveDate = createUser.InactiveDate,
        };

        // The membership is attached through the navigation collection so that Entity Framework
        // fills in the new user's id when it saves.
        if (createUser.GroupId.HasValue)
        {
            dbUser.UserGroupMemberUsers = new List<UserGroupMember>
            {
                new()
                {
                    UserGroupId = createUser.GroupId.Value
                },
            };
        }

        _ctx.Users.Add(dbUser);

        _logger.LogInformation("Saving user...");
        // Saving first gives dbUser its database-generated UserId, which the mail step and the
        // response both use.
        await _ctx.SaveChangesAsync();
        _logger.LogInformation("Saving user done.");

        // MailSended starts as true and is set to false when the mail step reports failure or throws.
        var result = new CreateUserResponse(dbUser.UserId, true);
        // A mail failure does not undo the saved user. The account stays created, and only the
        // response flag reports that the mail was not sent.
        try
        {
            var sendingMailResult = await _authManager.GeneratePasswordResetTokenAndSendMail(_ctx, dbUser, createUser.Email, true);
            if (!sendingMailResult.Success)
            {
                var message = $"User was created, but mail was not sent. Error: {sendingMailResult.Error}";
                _logger.LogWarning(message);
                result = new CreateUserResponse(dbUser.UserId, false);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex.Message);
            result = new CreateUserResponse(dbUser.UserId, false);
        }

        return Ok(result);
    }

    /// <summary>
    /// Result of CreateUser: the new user's id and whether the password mail went out.
    /// </summary>
    public record CreateUserResponse(
        int UserId,
        bool MailSended);

    [HttpPost("update-inactive-date")]
    public async Task<ActionResult<int>> UpdateInactiveDate(UpdateInactiveDateRequest request)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't update User: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        var queryUser = await _ctx.Users.FirstOrDefaultAsync(v => v.UserId == request.UserId);
        if (queryUser == null)
        {
            throw new KeyNotFoundException("No user with requested key.");
        }

        queryUser.InactiveDate = request.Date;
        // Returns SaveChangesAsync's count of written entries, for example 1 when the date
        // changed. A null Date clears the user's inactive date.
        return await _ctx.SaveChangesAsync();
    }

    public record UpdateInactiveDateRequest(DateOnly? Date, int UserId);

    /// <summary>
    /// Person is read with null-conditional access, so a user with no loaded or linked person maps
    /// to null first and last names.
    /// </summary>
    private static WebUserDto MapUserToWebUserDto(User user)
    {
        return new WebUserDto
        {
            UserId = user.UserId,
            UserName = user.UserName,
            PersonId = user.PersonId,
            IsInactive = user.IsInactive,
            FirstName = user.Person?.FirstName,
            LastName = user.Person?.LastName,
        };
    }

    [HttpGet("get-web-users")]
    public async Task<ActionResult<List<WebUserDto>>> GetWebUsers()
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't get Users: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        // Only WebUser rows are listed, ordered by UserName, and each is mapped through
        // MapUserToWebUserDto.
        return await _ctx.Users.Where(u => u.UserType == UserType.WebUser)
                         .Include(u => u.Person)
                         .OrderBy(v => v.UserName)
                         .Select(u => MapUserToWebUserDto(u))
                         .ToListAsync();
    }

    [HttpGet("get-web-user")]
    public async Task<ActionResult<WebUserDto>> GetWebUser([FromQuery] GetWebUserRequest request)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't get User: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        // FindAsync looks the user up by primary key and returns an entity the context already
        // tracks without a database query.
        var queryUser = await _ctx.Users.FindAsync(request.UserId);
        if (queryUser == null)
        {
            throw new KeyNotFoundException("No user with requested key.");
        }

        return MapUserToWebUserDto(queryUser);
    }

    public record GetWebUserRequest(int UserId);

    [HttpGet("get-account-data")]
    public async Task<ActionResult<WebUserDetailsDto?>> GetAccountData()
    {
        // Returns the caller's own details by the user id taken from the request context, so no
        // admin role is needed.
        return await _svc.GetWebUserDetailsDtoAsync(HttpContext.GetUserId());
    }


    [HttpGet("get-web-user-details")]
    public async Task<ActionResult<WebUserDetailsDto?>> GetWebUserDetails(int userId)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't get User-Details: Not in role DbSecurityadmin or WebSecurityadmin");
        }
        return await _svc.GetWebUserDetailsDtoAsync(userId);
    }

    [HttpGet("get-groups-to-add")]
    public async Task<ActionResult<List<SimpleGroup>>> GetGroupsToAdd(int? userId)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't add UserGroups: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        // The caller's user row is used to limit groups to those they manage. isAdmin is true only
        // for db_securityadmin, so a WebSecurityAdmin-only caller sees just the groups they
        // manage.
        var currentUser = await _ctx.Users.FirstOrDefaultAsync(v => v.UserId == HttpContext.GetCurrentUserId().Val);
        var isAdmin = _permissions.ContainsAnyRule("db_securityadmin");


        // The filters keep only UserGroup rows, then groups the caller may see, then groups the
        // given user is not yet in. With userId null, the last filter is skipped and every visible
        // group is returned.
        return await _ctx.Users
                         .Where(u => u.UserType == UserType.UserGroup)
                         .Where(u => isAdmin || u.UserManagedGroupUserGroups.Any(v => v.UserId == currentUser.UserId))
                         .Where(u => !userId.HasValue || !u.UserGroupMemberUserGroups.Any(v => v.UserId == userId))
                         .Select(g => new SimpleGroup
                         {
                             GroupId = g.UserId,
                             GroupName = g.Name,
                         })
                         .ToListAsync();
    }


    [HttpPost("update-web-user")]
    public async Task<ActionResult> UpdateWebUser([FromBody] WebUserDetailsDto request)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't update User: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        var dbUser = await _ctx.Users.FindAsync(request.UserId);
        if (dbUser == null)
        {
            throw new NotFoundException("User not found");
        }

        dbUser.UserName = request.UserName;
        // When no person has the given id, FindAsync yields null and the user's person link is set
        // to null.
        dbUser.Person = await _ctx.Persons.FindAsync(request.PersonId);

        // A group id only adds a membership row. Existing memberships are left as they are.
        if (request.GroupId.HasValue) _ctx.UserGroupMembers.Add(new() { UserId = request.UserId, UserGroupId = request.GroupId.Value });

        await _ctx.SaveChangesAsync();

        return NoContent();
    }

    public record ChangeUserNameRequest(int UserId, string UserName);

    [HttpPost("change-username")]
    public async Task<ActionResult> UpdateWebUserName(ChangeUserNameRequest request)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't update username: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        var dbUser = await _ctx.Users.FindAsync(request.UserId);
        if (dbUser == null)
        {
            throw new NotFoundException("User not found");
        }

        // The new name is written as given, and NoContent is returned once it is saved.
        dbUser.UserName = request.UserName;
        await _ctx.SaveChangesAsync();

        return NoContent();
    }

    public record ChangePersonRequest(int UserId, int? PersonId);

    [HttpPost("change-person")]
    public async Task<ActionResult> UpdateWebPerson(ChangePersonRequest request)
    {
        if (!LoggedInUserIsWebOrDbSercurityAdmin())
        {
            throw new ForbiddenException("Can't update person: Not in role DbSecurityadmin or WebSecurityadmin");
        }

        var dbUser = await _ctx.Users.FindAsync(request.UserId) ?? throw new NotFoundException("User not found.");
        // A null PersonId leaves the current person link untouched, though the save still runs.
        if (request.PersonId.HasValue)
        {
            dbUser.Person = await _ctx.Persons.FindAsync(request.PersonId);
        }

        await _ctx.SaveChangesAsync();

        return NoContent();
    }

    public record UpdateGroupMembershipsRequest(List<int> RemoveGroupIds, List<int> AddGroupIds, int UserId);

    [HttpPost("update-group-memberships")]
    public async Task<ActionResult> UpdateGroupMemberships(UpdateGroupMembershipsRequest request)
    {
        // The service gets both lists, the target user and the acting user's id from the request
        // context. This endpoint does not run the role check itself.
        await _svc.UpdateGroupMembershipsAsync(request.RemoveGroupIds, request.AddGroupIds, request.UserId, HttpContext.GetUserId());
        return NoContent();
    }

    [AllowAnonymous]
    [HttpGet("get-logged-in-user-with-licenses")]
    public async Task<ActionResult<UserWithLicensesDto>> GetLoggedInUserWithLicenses()
    {
        // TryGetCurrentUserId gives null when the request has no identified user, and the endpoint
        // then returns a null result instead of an error. Otherwise Val unwraps the numeric id for
        // the service call.
        var userId = HttpContext.TryGetCurrentUserId();
        if (userId == null)
        {
            return null;
        }
        return await _svc.GetUserWithLicensesDtoAsync(userId.Value.Val);
    }
}
