/*
 * Reads users with related data and edits a user's group memberships through one JalbenoContext.
 * GetUserAsync and UpdateGroupMembershipsAsync first call EnsureSecurityAdmin, which throws
 * ForbiddenException unless the caller holds a security-admin rule. The two DTO readers make no
 * such check and answer null for an unknown id, where GetUserAsync throws NotFoundException.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Users;

namespace Jalbeno.ApiServer.Users;

/// <summary>Reads users with their licences and groups and changes group memberships.</summary>
public class UserService
{
    private readonly JalbenoContext _ctx;
    private readonly UserPermissions _permissions;

    public UserService(JalbenoContext ctx, UserPermissions permissions)
    {
        _ctx = ctx;
        _permissions = permissions;
    }

    /// <summary>
    /// Passes when UserPermissions contains either rule, so both role names grant the same access.
    /// </summary>
    private void EnsureSecurityAdmin()
    {
        if (!_permissions.ContainsAnyRule("db_securityadmin", "WebSecurityAdmin"))
            throw new ForbiddenException("Not in role DbSecurityadmin or WebSecurityadmin");
    }

    /// <summary>Another user than the caller, for security admins only; throws when there is none.</summary>
    public async Task<User> GetUserAsync(int userId, bool withDetails)
    {
        EnsureSecurityAdmin();
        IQueryable<User> users = _ctx.Users;
        // Without details, Person, licences and memberships stay unloaded on the returned user.
        if (withDetails)
            users = users.Include(u => u.Person).Include(u => u.UserLicenses).Include(u => u.UserGroupMemberUsers);
        return await users.SingleOrDefaultAsync(u => u.UserId == userId) ?? throw new NotFoundException("User not found");
    }

    public async Task<UserWithLicensesDto?> GetUserWithLicensesDtoAsync(int userId)
    {
        // The data is only copied into a DTO, so tracking is switched off and the collections are
        // copied with ToList.
        var user = await _ctx.Users.AsNoTracking()
            .Include(u => u.UserLicenses)
            .Include(u => u.UserManagedGroupUsers)
            .SingleOrDefaultAsync(u => u.UserId == userId);
        return user == null ? null : new UserWithLicensesDto
        {
            UserId = user.UserId,
            UserName = user.UserName,
            UserLicenses = user.UserLicenses.ToList(),
            UserManagedGroups = user.UserManagedGroupUsers.ToList(),
            PersonId = user.PersonId,
        };
    }

    public async Task<WebUserDetailsDto?> GetWebUserDetailsDtoAsync(int userId)
    {
        // This query is tracked and loads the person's contact data with its communication types
        // for MapUser.
        var user = await _ctx.Users
            .Include(u => u.Person).ThenInclude(p => p.PersonContactData).ThenInclude(c => c.CommunicationType)
            .Include(u => u.UserLicenses)
            .Include(u => u.UserGroupMemberUsers)
            .SingleOrDefaultAsync(u => u.UserId == userId);
        return user == null ? null : WebUserDetailsDto.MapUser(user);
    }

    /// <summary>Security admins add and remove the user's memberships in groups.</summary>
    public async Task UpdateGroupMembershipsAsync(List<int> removeGroupIds, List<int> addGroupIds, int userId, int changedByUserId)
    {
        EnsureSecurityAdmin();
        // The user's memberships are loaded once, and both the removal and the add filter work
        // from this list.
        var memberships = await _ctx.UserGroupMembers.Where(m => m.UserId == userId).ToListAsync();
        // Group ids in removeGroupIds that the user does not hold are ignored.
        _ctx.UserGroupMembers.RemoveRange(memberships.Where(m => removeGroupIds.Contains(m.UserGroupId)));
        // Groups already held are skipped, and repeated ids are added once. For example, with
        // groups {1,2}, remove [2] and add [2,3,3], group 2 is removed and not re-added, and only
        // group 3 is added.
        foreach (var groupId in addGroupIds.Except(memberships.Select(m => m.UserGroupId)).Distinct())
            _ctx.UserGroupMembers.Add(new UserGroupMember { UserId = userId, UserGroupId = groupId, Uc = changedByUserId, Um = changedByUserId });
        // A single save stores the removals and additions together.
        await _ctx.SaveChangesAsync();
    }
}
