/*
 * Builds an in-memory snapshot of one user's access rights from the database context, then answers
 * permission questions from that snapshot without querying again. GetUserPermissions loads several
 * things and stores them in the instance: permission rows grouped by area and owner group, season
 * grants, database roles, user group memberships and product licenses. Every check method reads
 * the private area/owner-group dictionary or one of the sets. Each row's OptionsFlag is a bit
 * field whose meaning depends on its area, so the checks cast it to a different flag enum per
 * area. A directly constructed instance holds only empty collections, so its checks answer false,
 * No, null or empty.
 */
using System.Collections.Immutable;
using Microsoft.Extensions.Logging;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using static Jalbeno.DataClasses.Security.ts_DataPermission;
using Jalbeno.DataTypes.Enums;
using ts_Module = Jalbeno.DataClasses.ts_Module;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.Data.Permissions;

public class UserPermissions
{
    /// <summary>
    /// One stored permission row reduced to its owner group, write bit, option flags and area. The
    /// constructor is internal, so only this assembly creates instances.
    /// </summary>
    public class Permission
    {
        internal Permission(Data.Models.Permission permission)
        {
            // The stored area number is cast to the enum with no range check, so an unknown number
            // becomes an undefined enum value rather than an error.
            PermissionArea = (ts_DataPermission.ts_PermissionArea)permission.PermissionArea;
            GroupId = permission.OwnerGroupId;
            CanWrite = permission.HasWritePermission;
            OptionsFlag = permission.OptionsFlag;
        }

        public int GroupId { get; }

        /// <summary>
        /// Bit flags whose meaning depends on PermissionArea. The checks below read them as
        /// ContactDataPermission, ActivityDataPermissions, CastDataPermissions, ToursDataPermission
        /// or DienstplanArtenPermission.
        /// </summary>
        public int OptionsFlag { get; }
        public bool CanWrite { get; }
        public ts_DataPermission.ts_PermissionArea PermissionArea { get; }
    }

    /// <summary>
    /// None is an alias with the same value as No, so default(PermissionType) and both names
    /// compare equal.
    /// </summary>
    public enum PermissionType
    {
        No,
        Read,
        Write,
        None = No
    }

    public HashSet<JalbenoProduct> WriteLicenses { get; private set; } = [];
    public HashSet<JalbenoProduct> Licenses { get; private set; } = [];
    /// <summary>
    /// Stays MinValue to MinValue when the user has no season grants.
    /// </summary>
    public DateOnlyPeriod SeasonPeriod { get; set; } = new(DateOnly.MinValue, DateOnly.MinValue);
    public HashSet<int> AuthorizedSeasonIds { get; private set; } = [];
    public HashSet<string> DataBaseRules { get; private set; } = [];
    public HashSet<int> MemberOfUserGroupIds { get; private set; } = [];

    /// <summary>
    /// The outer key is the permission area and the inner key is the owner group id. At most one
    /// Permission exists per pair.
    /// </summary>
    private Dictionary<ts_DataPermission.ts_PermissionArea, Dictionary<int, Permission>>
        _permissionsByAreaAndOwnerGroupDictinary = new(0);

    public static UserPermissions GetUserPermissions(JalbenoContext context, ILogger<UserPermissions> log, int userId)
    {
        if (context == null)
        {
            throw new ArgumentException("JalbenoContext is null");
        }

        // Single throws InvalidOperationException if the user has two rows with the same area and
        // owner group, so duplicates stop the whole build.
        var permissionsByAreaAndOwnerGroupDictinary = context.Permissions.Where(n => n.UserId == userId)
            .GroupBy(n => (ts_PermissionArea)n.PermissionArea)
            .ToDictionary(
                n => n.Key,
                n1 => n1.GroupBy(n => n.OwnerGroupId).ToDictionary(
                    n2 => n2.Key, n2 => new Permission(n2.Single())));

        // IgnoreQueryFilters makes grants on seasons that a global filter would hide still count.
        // Include loads Season so its dates can be read below.
        var seasons = context.SeasonPermissions
            .Include(n => n.Season)
            .IgnoreQueryFilters()
            .Where(n => n.UserId == userId).ToList();

        var result = new UserPermissions()
        {
            _permissionsByAreaAndOwnerGroupDictinary = permissionsByAreaAndOwnerGroupDictinary
        };

        // With no season grants, AuthorizedSeasonIds stays empty and SeasonPeriod keeps its
        // MinValue default.
        if (seasons.Count > 0)
        {
            result.AuthorizedSeasonIds = seasons.Select(n => n.SeasonId).ToHashSet();
            // The period runs from the earliest start to the latest end, and any gaps are
            // included. Example: seasons 2023-09-01..2024-06-30 and 2024-09-01..2025-06-30 give
            // 2023-09-01..2025-06-30.
            result.SeasonPeriod = new DateOnlyPeriod(seasons.Min(n =>
            {
                var startDate = n.Season.StartDate;

                return startDate;
            }), seasons.Max(n =>
            {
                var endDate = n.Season.EndDate;

                return endDate;
            }));
        }

        // The user is looked up only after the permission and season queries have run. An unknown
        // id therefore throws ApplicationException after those queries.
        var user = context.Users.Find(userId);

        if (user == null)
        {
            throw new ApplicationException($"User {userId} not found");
        }

        // A dbo user gets the name of every database-role user and keeps an empty
        // MemberOfUserGroupIds. This set uses the default case-sensitive comparer, while the other
        // branch ignores case, so ContainsRule matching depends on which branch filled it.
        if (user.IsDbo)
        {
            result.DataBaseRules = context.Users.Where(n => n.UserType == UserType.DatabaseRole).Select(n => n.UserName)
                .ToHashSet();
        }
        else
        {
            // Memberships are split by the group's UserType: database roles add names to
            // DataBaseRules, and user groups add ids to MemberOfUserGroupIds.
            var userAssignments = context.UserGroupMembers.Include(n => n.UserGroup).Where(n => n.UserId == userId)
                .ToList();
            result.DataBaseRules = userAssignments.Where(n => n.UserGroup.UserType == UserType.DatabaseRole)
                .Select(n => n.UserGroup.UserName).ToHashSet(StringComparer.OrdinalIgnoreCase);

            result.MemberOfUserGroupIds = userAssignments.Where(n => n.UserGroup.UserType == UserType.UserGroup)
                .Select(n => n.UserGroupId).ToHashSet();
        }

        // Licenses holds every licensed product. WriteLicenses holds only products whose license
        // type is ReadAndWrite.
        IList<UserLicense> licenses = GetJalbenoProductForUser(userId, context);
        result.Licenses = licenses.Select(n => n.Product).ToHashSet();
        result.WriteLicenses = licenses.Where(n => n.LicenseType == JalbenoLicenseType.ReadAndWrite).Select(n => n.Product).ToHashSet();

        log.LogDebug("Permissions created for '{name}' (userId: {userId}): Season-Period '{seasonPeriod}'", user.Name,
            user.UserId, result.SeasonPeriod.ToString());

        return result;
    }



    /// <summary>
    /// Returns every license row for the user, loaded into a list.
    /// </summary>
    public static IList<UserLicense> GetJalbenoProductForUser(int userId, JalbenoContext context)
    {
        var licenses = context.UserLicenses.Where(n => n.UserId == userId).ToList();

        return licenses;
    }

    public bool HasLicenseForProduct(JalbenoProduct product)
    {
        return Licenses.Contains(product);
    }

    /// <summary>
    /// True if any given product is licensed. An empty array gives false.
    /// </summary>
    public bool HasLicenseForProduct(params JalbenoProduct[] products)
    {
        return products.Any(Licenses.Contains);
    }

    /// <summary>
    /// An empty array gives false here, while ContainsAllRule gives true for an empty array.
    /// </summary>
    public bool ContainsAnyRule(params string[] rules)
    {
        return rules.Any(n => DataBaseRules.Contains(n));
    }

    public bool ContainsAllRule(params string[] rules)
    {
        return rules.All(n => DataBaseRules.Contains(n));
    }

    public bool ContainsRule(string rule)
    {
        return DataBaseRules.Contains(rule);
    }

    public bool IsMemberOfUserGroup(int userGroupId)
    {
        return MemberOfUserGroupIds.Contains(userGroupId);
    }

    /// <summary>
    /// An empty sequence gives false.
    /// </summary>
    public bool IsMemberOfAnyUserGroup(IEnumerable<int> userGroupId)
    {
        return userGroupId.Any(IsMemberOfUserGroup);
    }

    /// <summary>
    /// True only when the activity is flagged secret and the user's ActivityData row for the
    /// production's owner group carries SecretContactData. activity.Production must be loaded, or
    /// reading its OwnerGroupId throws.
    /// </summary>
    public bool IsActivitySecrete(Activity activity)
    {
        if (activity.IsSecret == false)
        {
            return false;
        }

        var permission = GetActivityPermission(activity);

        return permission != null &&
               ((ActivityDataPermissions)permission.OptionsFlag).IsFlaggedWith(ActivityDataPermissions.SecretContactData);
    }

    private Permission? GetActivityPermission(Activity activity)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.ActivityData,
                out var dic))
        {
            if (dic.TryGetValue(activity.Production.OwnerGroupId, out var permission)) return permission;
        }

        return null;
    }

    /// <summary>
    /// Write when the row has write permission, Read when a row exists without it, and No when
    /// there is no row for the area or the owner group, or the row lacks any bit of optionsFlag.
    /// </summary>
    public PermissionType GetPermissionType(ts_PermissionArea area, int ownerGroupId, int? optionsFlag = null)
    {
        // Example with optionsFlag 6: a row flag of 7 gives 7 & 6 = 6, which matches, while a row
        // flag of 5 gives 4, so the result is No. An optionsFlag of 0 matches any existing row.
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(area,
                out var areaPermissions))
        {
            if (areaPermissions.TryGetValue(ownerGroupId, out var permission)
                && (optionsFlag == null || (permission.OptionsFlag & optionsFlag) == optionsFlag))
            {
                if (permission.CanWrite == false)
                {
                    return PermissionType.Read;
                }

                return PermissionType.Write;
            }
        }

        return PermissionType.No;
    }

    /// <summary>
    /// Read access uses the address group list with withSecrete false, so either the Address or the
    /// SecretAddress bit is enough and CanWrite is ignored. The write checks below also require
    /// CanWrite.
    /// </summary>
    public bool HasPersonAddressReadPermission(int ownerGroupId)
        => GetUserGroupIdsWithAddressDataReadPermission(false).Contains(ownerGroupId);

    public bool HasPersonAddressWritePermission(int ownerGroupId)
        => GetPermissionType(ts_PermissionArea.LogicContactData, ownerGroupId, (int)ContactDataPermission.Address) == PermissionType.Write;

    public bool HasPersonContactDataWritePermission(int ownerGroupId)
        => GetPermissionType(ts_PermissionArea.LogicContactData, ownerGroupId, (int)ContactDataPermission.BasicContactData) == PermissionType.Write;

    /// <summary>
    /// Compared with != No, so a read-only row that carries the flag is enough for this check and
    /// the ones below it.
    /// </summary>
    public bool HasSecretContactDataPermission(int ownerGroupId)
        => GetPermissionType(ts_PermissionArea.LogicContactData, ownerGroupId, (int)ContactDataPermission.SecretContactData) != PermissionType.No;

    public bool HasSecretAddressPermission(int ownerGroupId)
        => GetPermissionType(ts_PermissionArea.LogicContactData, ownerGroupId, (int)ContactDataPermission.SecretAddress) != PermissionType.No;

    public bool CanReadTourAttachments(int ownerGroupId)
        => GetPermissionType(ts_PermissionArea.Tours, ownerGroupId, (int)ToursDataPermission.ReadAttachments) != PermissionType.No;

    public bool CanWriteTourAttachments(int ownerGroupId)
        => GetPermissionType(ts_PermissionArea.Tours, ownerGroupId, (int)ToursDataPermission.WriteAttachments) != PermissionType.No;

    /// <summary>
    /// Returns null when there is no DutyRoster row for the group. A row with no bits set returns
    /// 0, which is not null.
    /// </summary>
    public DienstplanArtenPermission? GetDutyRosterPermissions(int ownerGroupId)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.DutyRoster,
                out var dic))
        {
            if (dic.TryGetValue(ownerGroupId, out var permission)) return (DienstplanArtenPermission)permission.OptionsFlag;
        }

        return null;
    }

    /// <summary>
    /// The returned sequences here and below are deferred LINQ queries over the stored dictionary.
    /// An area with no rows gives an empty array.
    /// </summary>
    public IEnumerable<int> GetUserGroupIds(ts_PermissionArea area)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(area,
                out var dic))
        {
            return dic.Select(n => n.Key);
        }

        return Array.Empty<int>();
    }

    /// <summary>
    /// With withSecrete false, every group with an ActivityData row counts whatever its flags are.
    /// With true, only groups with the SecretContactData bit count.
    /// </summary>
    public IEnumerable<int> GetUserGroupIdsWithActivityDataReadPermission(bool withSecrete)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.ActivityData,
                out var activityDic))
        {
            if (withSecrete)
            {
                return activityDic.Where(n => ((ActivityDataPermissions)n.Value.OptionsFlag).HasFlag(ActivityDataPermissions.SecretContactData))
                    .Select(n => n.Key);
            }

            return activityDic.Select(n => n.Key);
        }

        return Array.Empty<int>();
    }

    public IEnumerable<int> GetUserGroupIdsWithContactDataReadPermission(bool withSecrete)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.LogicContactData,
                out var logicContactData))
        {
            // Read access needs BasicContactData or SecretBasicContactData. withSecrete further
            // narrows the list to rows that also carry SecretContactData.
            IEnumerable<KeyValuePair<int, Permission>> activeGroup =
                logicContactData.Where(n =>
                ((ContactDataPermission)n.Value.OptionsFlag).HasFlag(ContactDataPermission
                    .SecretBasicContactData) ||
                ((ContactDataPermission)n.Value.OptionsFlag).HasFlag(ContactDataPermission
                    .BasicContactData));

            if (withSecrete)
            {
                activeGroup = activeGroup.Where(n => ((ContactDataPermission)n.Value.OptionsFlag).HasFlag(ContactDataPermission
                    .SecretContactData));
            }

            return activeGroup.Select(n => n.Key);
        }

        return Array.Empty<int>();
    }

    public IEnumerable<int> GetUserGroupIdsWithAddressDataReadPermission(bool withSecrete)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.LogicContactData,
                out var logicContactData))
        {
            IEnumerable<KeyValuePair<int, Permission>> activeGroup =
                logicContactData.Where(n =>
                ((ContactDataPermission)n.Value.OptionsFlag).HasFlag(ContactDataPermission
                    .SecretAddress)
                || ((ContactDataPermission)n.Value.OptionsFlag).HasFlag(ContactDataPermission.Address));

            if (withSecrete)
            {
                // The secret filter for addresses tests SecretAddress, so a group with address
                // flags but no SecretAddress drops out when withSecrete is
                // true.
                activeGroup = activeGroup.Where(n =>
                    ((ContactDataPermission)n.Value.OptionsFlag).HasFlag(ContactDataPermission.SecretAddress));
            }

            return activeGroup.Select(n => n.Key);
        }

        return Array.Empty<int>();
    }

    /// <summary>
    /// Pairs each owner group id with its Permission for the area, or gives an empty sequence when
    /// the area has no rows.
    /// </summary>
    public IEnumerable<Tuple<int, Permission>> GetAuthorisedGroups(ts_PermissionArea area)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(area,
                out var inner))
        {
            return inner.Select(n => Tuple.Create(n.Key, n.Value));
        }

        return Array.Empty<Tuple<int, Permission>>();
    }

    public IEnumerable<Permission> GetAuthorisedGroupPermissions(ts_PermissionArea area)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(area,
                out var inner))
        {
            return inner.Select(n => n.Value);
        }

        return Array.Empty<Permission>();
    }

    /// <summary>
    /// Only SecretCastData rows carrying FullSecretCastData are returned.
    /// </summary>
    public IEnumerable<int> GetSecreteCastUserGroupIds()
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.SecretCastData,
                out var castData))
        {
            return castData.Where(n =>
                    ((CastDataPermissions)n.Value.OptionsFlag).IsFlaggedWith(CastDataPermissions.FullSecretCastData))
                .Select(n => n.Key);
        }

        return Array.Empty<int>();
    }

    /// <summary>
    /// basicCast.Role must be loaded, since the role's owner group selects the permission row.
    /// </summary>
    public bool IsBasicCastSecrete(BasicCast basicCast)
    {
        if (basicCast.IsSecret == false)
        {
            return false;
        }

        var permission = GetRolePermission(basicCast.Role);

        return permission != null &&
               ((CastDataPermissions)permission.OptionsFlag).IsFlaggedWith(CastDataPermissions.FullSecretCastData);
    }

    /// <summary>
    /// Costume and make-up checks also read from the SecretCastData area, keyed by the role's owner
    /// group.
    /// </summary>
    private Permission? GetRolePermission(Role role)
    {
        if (_permissionsByAreaAndOwnerGroupDictinary.TryGetValue(ts_PermissionArea.SecretCastData,
                out var dic))
        {
            if (dic.TryGetValue(role.OwnerGroupId, out var permission)) return permission;
        }

        return null;
    }

    private bool CanWriteCostumeJobData(Role role)
    {
        var permission = GetRolePermission(role);

        if (permission == null)
        {
            return false;
        }

        return ((CastDataPermissions)permission.OptionsFlag).IsFlaggedWith(CastDataPermissions
            .WriteCostumeWorkData);
    }

    /// <summary>
    /// FlagType.Any makes either the read bit or the write bit grant read access, so write implies
    /// read. The make-up check below follows the same rule.
    /// </summary>
    private bool CanReadCostumeJobData(Role role)
    {
        var permission = GetRolePermission(role);

        if (permission == null)
        {
            return false;
        }

        return ((CastDataPermissions)permission.OptionsFlag).IsFlaggedWith(FlagType.Any,
            CastDataPermissions.ReadCostumeWorkData,
            CastDataPermissions.WriteCostumeWorkData);
    }

    private bool CanWriteMakeUpJobData(Role role)
    {
        var permission = GetRolePermission(role);

        if (permission == null)
        {
            return false;
        }

        return ((CastDataPermissions)permission.OptionsFlag).IsFlaggedWith(CastDataPermissions
            .WriteMakeUpData);
    }

    private bool CanReadMakeUpJobData(Role role)
    {
        var permission = GetRolePermission(role);

        if (permission == null)
        {
            return false;
        }

        return ((CastDataPermissions)permission.OptionsFlag).IsFlaggedWith(FlagType.Any,
            CastDataPermissions.ReadMakeUpData,
            CastDataPermissions.WriteMakeUpData);
    }

    /// <summary>
    /// category.Module is cast to ts_Module. Kostuem routes to the costume check, Maske to the
    /// make-up check, and any other module returns false.
    /// </summary>
    public bool CanReadRoleJobStep(Role role,
        RoleJobStepCategory category)
    {
        var module = (ts_Module)category.Module;

        if (module is ts_Module.Kostuem)
        {
            return CanReadCostumeJobData(role);
        }

        if (module is ts_Module.Maske)
        {
            return CanReadMakeUpJobData(role);
        }

        return false;
    }

    /// <summary>
    /// True if either the costume or the make-up read check passes. CanWriteRoleJobSteps combines
    /// the two write checks the same way.
    /// </summary>
    public bool CanReadRoleJobSteps(Role role)
    {
        return CanReadCostumeJobData(role) || CanReadMakeUpJobData(role);
    }

    public bool CanWriteRoleJobStep(Role role,
        RoleJobStepCategory category)
    {
        var module = (ts_Module)category.Module;

        if (module is ts_Module.Kostuem)
        {
            return CanWriteCostumeJobData(role);
        }

        if (module is ts_Module.Maske)
        {
            return CanWriteMakeUpJobData(role);
        }

        return false;
    }

    public bool CanWriteRoleJobSteps(Role role)
    {
        return CanWriteCostumeJobData(role) || CanWriteMakeUpJobData(role);
    }
}
