/*
 * Permission and role checks read the signed-in user's state from
 * DataClasses.Global.ts_evt.Security. Membership changes go to one of two stores. Roles that carry
 * a UserGroup, for users of type User, are stored as UserGroupMembers rows saved through the data
 * cache. Every other role is a SQL Server database role, changed with sp_addrolemember or
 * sp_droprolemember on the active connection. SetUserPermissions copies a UserPermissionModel onto
 * a user by merging owner-group entries, adding missing roles through AddUserToRole and adding
 * season entries, and CleanUserPermissions removes roles and owner groups again.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using System.Data.SqlClient;
using Jalbeno.Framework.Csv;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Core.Commands
{
	/// <summary>
	/// Answers permission, role and owner-group questions for the signed-in user held in
	/// DataClasses.Global.ts_evt.Security, and changes role memberships, owner groups and seasons for any given
	/// user.
	/// </summary>
	public class SecurityService : ISecurityService
	{
		public SecurityService()
		{
		}



		/// <summary>
		/// An empty sequence returns true, because All has nothing to fail; otherwise every name
		/// must pass HasPermission.
		/// </summary>
		public bool HasPermissions(IEnumerable<string> permissionNames)
		{
			return permissionNames.All(HasPermission);
		}

		public bool HasPermissions(string permissionNames)
		{
			// Empty entries are dropped, so an empty string or ",," yields true; each remaining
			// name is trimmed later in HasPermission.
			return HasPermissions(permissionNames.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
		}

		public bool HasPermission(string permissionName)
		{
			// Any permission level ordered above DBOPermission.Disabled counts as granted.
			return DataClasses.Global.ts_evt.Security.GetPermission(permissionName.Trim()) > DBOPermission.Disabled;
		}

		public bool IsMemberOf(string roleName)
		{
			return DataClasses.Global.ts_evt.Security.IsMemberInDatabaseRole(roleName);
		}

		public bool IsModuleAdmin(DataClasses.ts_Module? module)
		{
			return DataClasses.Global.ts_evt.Security.IsModuleAdmin(module);
		}

		public GroupRight GetGroupRight(ts_DataOwnerGroup group, ts_DataPermission.ts_PermissionArea area)
		{
			// The first entry matching both the area and the owner group id decides; its
			// HasWritePermission already holds the GroupRight to return.
			ts_DataPermission userGroup = DataClasses.Global.ts_evt.Security.User.UserGroups
					.FirstOrDefault(ug => ug.PermissionArea == area && ug.OwnerGroupId == group.OwnerGroupId);
			if (userGroup == null)
			{
				return GroupRight.NoRight;
			}
			return userGroup.HasWritePermission;
		}

		public bool HasAnyGroupWithThatRight(ts_DataPermission.ts_PermissionArea area, GroupRight right)
		{
			// NoRight is satisfied even when the user has no groups in the area.
			if (right == GroupRight.NoRight) return true;
			// GroupRight is compared by order, so a request for a lower right is met by any group
			// in the area holding that right or a higher one.
			return DataClasses.Global.ts_evt.Security.User.UserGroups
				.Any(ug => ug.PermissionArea == area && ug.HasWritePermission >= right);
		}

		public void RemoveUserFromRole(ts_DataUser user, DatabaseRole role)
		{
			// A user of type User in a role backed by a user group loses membership by deleting
			// the UserGroupMembers row; roles without a UserGroup and non-User accounts go through
			// the database-role procedure.
			if (role.UserGroup != null && user.UserType == UserType.User)
			{
				var req = new ts_DataUserGroupMember_C(DataClasses.Global.ts_evt.aktConnection, user, role.UserGroup).SingleOrDefault();
				// No row means the user was not a member, so nothing is deleted.
				if (req != null)
				{
					req.Delete();
				}
			}
			else
			{
				string sql = "exec sp_droprolemember @roleName, @memberName";
				ExecuteRoleMemberCommand(sql, role, user);
			}

		}

		public void AddUserToRole(ts_DataUser user, DatabaseRole role)
		{
			// Same routing as RemoveUserFromRole: a new membership row is created and saved, and
			// the database-role path is skipped.
			if (role.UserGroup != null && user.UserType == UserType.User)
			{
				var req = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataUserGroupMember_C, ts_DataUserGroupMember>();
				req.UserGroup = role.UserGroup;
				req.User = user;
				req.Save();
				return;
			}
			// The database-role path needs a name, so a nameless role returns without doing
			// anything; SetUserPermissions builds such a role when a requested name has no
			// matching group.
			if (role.Name == null)
			{
				return;
			}
			string sql = "exec sp_addrolemember @roleName, @memberName";
			ExecuteRoleMemberCommand(sql, role, user);
		}

		private static void ExecuteRoleMemberCommand(string sql, DatabaseRole role, ts_DataUser user)
		{
			// The procedures return nothing of interest, so the callback is empty and
			// ExecuteReader only runs the statement; empty names are sent as DBNull.
			Action<System.Data.Common.DbDataReader> callback = reader => { };
			DataClasses.Global.ts_evt.aktConnection.ExecuteReader(sql, callback, System.Data.CommandType.Text,
				new SqlParameter("@roleName", string.IsNullOrEmpty(role.Name) ? DBNull.Value : role.Name),
				new SqlParameter("@memberName", string.IsNullOrEmpty(user.UserName) ? DBNull.Value : user.UserName));
		}


		/// <summary>
		/// Gibt eine Liste aller Berechtigungen zurück die ein Benutzer hat. 
		/// Ist effectiveOnly gesetzt und der Benutzer nicht der angemeldete Benutzer, wird eine leere Liste zurückgegeben.
		/// </summary>
		/// <param name="user">Der Benutzer für den die Berechtigungen abgerufen werden sollen.</param>
		/// <param name="effectiveOnly">true falls die effektiven Berechtigungen einschließlich der geerbten zurückgegeben werden sollen</param>
		/// <returns>Eine Liste aller Berechtigungen</returns>
		public IList<Tuple<string, bool>> GetUserPermissions([NotNull] ts_DataUser user, bool effectiveOnly)
		{

			if (effectiveOnly && user != DataClasses.Global.ts_evt.Security.User)
			{
				return new List<Tuple<string, bool>>(0);
			}
			string sql;
			var parameters = new List<SqlParameter>();
			// For application users, every Users row with UserType 10 or higher is listed; unless
			// effectiveOnly is set, only non-inherited memberships (IsInherited = 0) count.
			if (user.UserType == UserType.User)
			{
				sql = $@"
				SELECT Users.UserName,
					CASE WHEN ugm.UserGroupMemberId IS NULL THEN 1 ELSE 0 END AS IsNoMember,
					0 AS IsAppRole
				  FROM Users LEFT JOIN (SELECT * FROM UserGroupMembers WHERE UserGroupMembers.UserId = {user.UserID} {(effectiveOnly ? string.Empty : " AND IsInherited = 0 ")}) AS ugm ON Users.UserId = ugm.UserGroupId
				  WHERE UserType >= 10
				  ORDER BY Users.UserName";

			}
			else
			{
				if (effectiveOnly)
				{
					// For database users, IS_MEMBER is evaluated for the current session, which is
					// why the effective view only runs for the signed-in user; db_owner counts as
					// member of every role whose name does not start with an underscore.
					sql = @"
					SELECT [Name],
							CASE WHEN IS_MEMBER(name) = 1 OR (IS_MEMBER('db_owner') = 1 AND name not like '[_]%') THEN 0 ELSE 1 END AS IsNoMember,
							0 AS IsAppRole
						FROM sys.database_principals
						WHERE [type] = 'R' --in ('R','G')
						ORDER BY name";
				}
				else
				{
					// The direct view joins sysmembers for the named user and hides the listed
					// fixed roles; public is always reported as a member, and IsAppRole is passed
					// through so the reader can drop application roles.
					sql = @"
				SELECT usu.Name, 
					CASE WHEN (c.GroupUId IS NULL AND usu.Name <> 'public')	THEN 1 ELSE 0 END AS IsNoMember,
					'IsAppRole' = usu.IsAppRole
				FROM SysUsers AS usu
					LEFT JOIN (SELECT * FROM sysMembers AS mem 
										INNER JOIN sysUsers AS usg ON mem.memberUId = usg.UId 
									  WHERE usg.Name = @userName
									) AS c ON usu.UId = c.GroupUId
				WHERE usu.IsAliased = 0 AND usu.IsSqlRole = 1
					AND usu.Name NOT IN ('public', 'db_accessadmin', 'db_ddladmin', 'db_backupoperator', 'db_datareader', 'db_datawriter', 'db_denydatareader', 'db_denydatawriter')
				ORDER BY usu.Name";
					parameters.Add(new SqlParameter("@userName", string.IsNullOrEmpty(user.UserName) ? DBNull.Value : user.UserName));
				}
			}

			var permissions = new List<Tuple<string, bool>>();
			Action<System.Data.Common.DbDataReader> callback = reader =>
			{
				while (reader.Read())
				{
					// Column 2 flags application roles, which are skipped; column 1 is IsNoMember,
					// so 0 means member. Example: the row ("Sales", 0, 0) becomes ("Sales", true).
					if (reader.GetValueOrEmpty<int>(2) == 1) continue;
					bool isMember = reader.GetValueOrEmpty<int>(1) != 1;
					string permissionName = reader.GetValueOrEmpty<string>(0);
					permissions.Add(Tuple.Create(permissionName, isMember));
				}
			};
			DataClasses.Global.ts_evt.aktConnection.ExecuteReader(sql, callback, System.Data.CommandType.Text, parameters.ToArray());
			return permissions;
		}


		public IEnumerable<ts_DataPermission> GetOwnerGroups(ts_DataPermission.ts_PermissionArea area)
		{
			return DataClasses.Global.ts_evt.Security.User.UserGroups.Where(ug => ug.PermissionArea == area);
		}

		public IEnumerable<ts_DataUser> GetUserForRole(DatabaseRole role)
		{
			// User ids come from two sources: members of the named database role, matched to Users
			// by login name, and, when the role has a user group, that group's UserGroupMembers
			// rows. Distinct removes ids found by both before the users are loaded from the cache.
			var sqlStr = @"SELECT up.UserId FROM sys.sysUsers AS us
									RIGHT JOIN sys.database_role_members rm ON us.uid = rm.member_principal_id
										  JOIN sys.database_principals dp ON rm.role_principal_id = dp.principal_id
									INNER JOIN Users up on us.name = up.UserName
									WHERE dp.name = @roleName";
			var ruser = DataClasses.Global.ts_evt.aktConnection.ExecuteReaderToList(sqlStr, record => (int)record[0], System.Data.CommandType.Text,
				new SqlParameter("@roleName", (object)role.Name ?? DBNull.Value));
			if (role.UserGroup != null)
			{
				sqlStr = $@"SELECT UserId 
						FROM UserGroupMembers
						WHERE UserGroupId = {role.UserGroup.UserID}";

				ruser.AddRange(DataClasses.Global.ts_evt.aktConnection.ExecuteReaderToList(sqlStr, record => (int)record[0]));
			}
			return DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataUser_C, ts_DataUser>(ruser.Distinct());

		}

		/// <summary>
		/// Returns counts of roles added, owner-group entries created and season entries created.
		/// When permissionArea is given, only permissions of that area are copied, and roles and
		/// seasons are skipped. Any exception becomes a failed result.
		/// </summary>
		public OperationResult<(int, int, int)> SetUserPermissions(
			ts_DataUser user, UserPermissionModel copiedPermissions,
			ts_DataPermission.ts_PermissionArea? permissionArea = null)
		{

			int roles = 0;
			int groups = 0;
			int seasons = 0;
			try
			{
				foreach (PermissionModellData copied_permission in copiedPermissions.Permissions.Where(n => permissionArea == null || n.PermissionArea == permissionArea.Value))
				{
					// An existing entry for the same owner group and area is merged rather than
					// duplicated.
					ts_DataPermission userPermission = user.GetUserGroup(copied_permission.GroupId, copied_permission.PermissionArea);
					if (userPermission == null)
					{
						userPermission = GetUserGruppe(copied_permission, user);
						// dbo users never keep inherited owner-group entries.
						if (user.IsDbo)
						{
							userPermission.IsInherited = false;
						}
						user.UserGroups.Add(userPermission);
						groups++;
					}
					else
					{
						// An existing entry becomes explicit if the copied one is explicit or the
						// user is dbo; entries that remain inherited are saved without their
						// rights changed.
						if (!copied_permission.IsInherited || user.IsDbo)
						{
							userPermission.IsInherited = false;
						}
						if (!userPermission.IsInherited)
						{
							// Write access is only raised, never lowered, so a copied Read leaves
							// an existing Write in place. OptionsFlag bits accumulate (for example
							// 01 | 10 gives 11), while Options is overwritten.
							if (copied_permission.WritePermission == GroupRight.Write)
							{
								userPermission.HasWritePermission = GroupRight.Write;
							}
							userPermission.OptionsFlag = userPermission.OptionsFlag | copied_permission.OptionsFlag;
							userPermission.Options = copied_permission.Options;
						}
					}
					userPermission.Save();
				}
				user.ResetUserGroups();

				if (permissionArea == null)
				{
					// Roles are copied only for non-dbo users.
					if (copiedPermissions.Roles.Count > 0 && !user.IsDbo)
					{
						var privUserRoles = user.MemberOfGroups.Select(n => n.UserName).ToList();
						// Group users are mapped by name, case-insensitively, to the first group
						// with that name; grouping first keeps ToDictionary from failing on
						// duplicate names.
						var roleName = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataUser_C, ts_DataUser>()
								.Where(n => n.IsGroup)
								.GroupBy(n => n.UserName)
								.ToDictionary(n => n.Key, n => n.First(), StringComparer.OrdinalIgnoreCase);
						foreach (string role in copiedPermissions.Roles)
						{
							// Only roles the user is not already in are added, compared
							// case-insensitively. A name with no matching group yields a
							// DatabaseRole built from the lookup's default value.
							if (privUserRoles.All(n => !n.EqualsIC(role)))
							{
								AddUserToRole(user, new DatabaseRole(roleName.GetOrDefault(role)));
								roles++;
							}
						}
					}

					foreach (int seasonId in copiedPermissions.Seasons)
					{
						// Existing season entries are kept but marked explicit; only newly created
						// entries are counted.
						var seasonPermission = user.SeasonUser.FirstOrDefault(n => n.SeasonID == seasonId);
						if (seasonPermission == null)
						{
							seasonPermission = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataSeasonPermission_C, ts_DataSeasonPermission>();
							seasonPermission.SeasonID = seasonId;
							seasonPermission.User = user;
							seasons++;
						}
						seasonPermission.IsInherited = false;
						seasonPermission.Save();
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return OperationResult.Failed<(int, int, int)>(Resources.SecurityService_SetUserPermissions_Failed, e);
			}
			return OperationResult.Succeeded((roles, groups, seasons));
		}

		/// <summary>
		/// Role memberships of dbo users and the public role are left alone. Owner-group entries in
		/// every area are deleted, and season entries are not touched.
		/// </summary>
		public void CleanUserPermissions(ts_DataUser user)
		{

			if (!user.IsDbo)
			{
				foreach (var role in user.GetRoleMembers())
				{
					if (!role.Name.Equals("public", StringComparison.OrdinalIgnoreCase))
					{
						RemoveUserFromRole(user, role);
					}
				}
			}

			if (user.UserGroups.Count > 0)
			{
				user.UserGroups.ForEach(n => n.Delete());
			}
			user.ResetUserGroups();
		}

		/// <summary>
		/// Deletes owner-group entries of one area only; roles are kept.
		/// </summary>
		public void CleanUserPermissions(ts_DataUser user, ts_DataPermission.ts_PermissionArea value)
		{
			user.UserGroups.Where(n => n.PermissionArea == value).ToList().ForEach(n => n.Delete());
			user.ResetUserGroups();
		}



		/// <summary>
		/// Builds an unsaved owner-group entry that copies every field of the model entry and
		/// belongs to the given user; the caller saves it.
		/// </summary>
		public static ts_DataPermission GetUserGruppe(PermissionModellData permissionModellData, ts_DataUser user)
		{
			var req = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataPermission_C, ts_DataPermission>();
			req.User = user;
			req.OwnerGroupId = permissionModellData.GroupId;
			req.PermissionArea = permissionModellData.PermissionArea;
			req.HasWritePermission = permissionModellData.WritePermission;
			req.OptionsFlag = permissionModellData.OptionsFlag;
			req.Options = permissionModellData.Options;
			req.IsInherited = permissionModellData.IsInherited;

			return req;
		}
	}
}
