using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands;

/// <summary>
/// Permission and role checks for the signed-in user, plus editing of other users' permissions.
/// </summary>
public interface ISecurityService
{
    /// <summary>Überprüft die Berechtigung mit den angegebenen Namen für den angemeldeten Benutzer.</summary>
    /// <param name="permissionNames">Berechtigungsname der zu überprüfenden Berechtigung.</param>
    /// <returns>true, wenn alle Berechtigungen mit den angegebenen Namen vorhanden sind oder wenn die Sicherheitsmethode deaktiviert ist. Andernfalls false.</returns>
    bool HasPermissions(IEnumerable<string> permissionNames);

    /// <summary>Überprüft die Berechtigung mit den angegebenen Namen für den angemeldeten Benutzer.</summary>
    /// <param name="permissionNames">Berechtigungsnamen, die getrennt durch ein MultiStringSeparator Zeichen sind. Diese müssen alle zu überprüfenden Berechtigungen sein.</param>
    /// <returns>true, wenn alle Berechtigungen mit den angegebenen Namen vorhanden sind oder wenn die Sicherheitsmethode deaktiviert ist. Andernfalls false.</returns>
    bool HasPermissions(string permissionNames);

    /// <summary>Überprüft die Berechtigung mit den angegebenen Namen für den angemeldeten Benutzer.</summary>
    /// <param name="permissionName">Berechtigungsname der zu überprüfenden Berechtigung.</param>
    /// <returns>true, wenn die Berechtigung mit dem angegebenen Namen vorhanden ist oder wenn die Sicherheitsmethode deaktiviert ist. Andernfalls false.</returns>
    bool HasPermission(string permissionName);

    bool IsMemberOf(string roleName);

    /// <summary>
    /// Null module is allowed; the implementation decides what admin means in that case.
    /// </summary>
    bool IsModuleAdmin(ts_Module? module);

    GroupRight GetGroupRight(ts_DataOwnerGroup group, ts_DataPermission.ts_PermissionArea area);

    bool HasAnyGroupWithThatRight(ts_DataPermission.ts_PermissionArea area, GroupRight right);

    /// <summary>
    /// The fully qualified name is kept on purpose; the attribute stops the redundancy warning.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    void RemoveUserFromRole(ts_DataUser user, DatabaseRole roleName);
    
    void AddUserToRole(ts_DataUser user, DatabaseRole role);

    /// <summary>
    /// Each tuple pairs a permission name with its granted flag; effectiveOnly limits the list to
    /// effective permissions.
    /// </summary>
    IList<Tuple<string, bool>> GetUserPermissions([NotNull] ts_DataUser user, bool effectiveOnly);

    IEnumerable<ts_DataPermission> GetOwnerGroups(ts_DataPermission.ts_PermissionArea area);

    IEnumerable<ts_DataUser> GetUserForRole(DatabaseRole role);

    /// <summary>
    /// Returns how many permissions were set, added and deleted; a null area applies the copy to
    /// all areas.
    /// </summary>
    OperationResult<(int permissionCount, int added, int deleted)> SetUserPermissions(ts_DataUser user, UserPermissionModel copiedPermissions, [CanBeNull] ts_DataPermission.ts_PermissionArea? permissionArea = null);

    /// <summary>
    /// The overload with an area only cleans the permissions of that area.
    /// </summary>
    void CleanUserPermissions(ts_DataUser user);

    void CleanUserPermissions(ts_DataUser user, ts_DataPermission.ts_PermissionArea value);
}
