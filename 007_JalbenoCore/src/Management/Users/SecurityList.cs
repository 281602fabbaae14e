using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.License;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Core.Management.Users
{
    /// <summary>
    ///     Contains a list of users and groups plus their permission information
    /// </summary>
    public class SecurityList
    {
        /// <summary>
        /// Rows are users, columns are groups, and each cell holds the permission record for that
        /// pair, or nothing if none exists.
        /// </summary>
        private readonly Matrixplan<ts_DataUser, ts_DataOwnerGroup, ts_DataPermission> m_data;
        private readonly ts_DataPermission.ts_PermissionArea? m_bereich;

        /// <summary>
        ///     A list of groups
        /// </summary>
        public IList<ts_DataOwnerGroup> Groups { get; private set; }

        /// <summary>
        ///     A list of users
        /// </summary>
        public ts_DataUser[] Users { get; private set; }

        private readonly ILicenseManager m_licenseManager;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="bereich"></param>
        /// <param name="withInactiveUsers">true, if inactive users and all groups should be loaded</param>
        public SecurityList(ts_DataPermission.ts_PermissionArea? bereich, bool withInactiveUsers)
        {
            // Without a permission area, the list has no groups and loads no permissions, so every
            // lookup yields no record and new records are never created.
            m_bereich = bereich;

            m_licenseManager = Dependency.Resolve<ILicenseManager>();

            IEnumerable<ts_DataUser> users;

            // A caller outside the "SecurityAdmin" database role only sees their own user; the
            // inactive filter does not apply to that case.
            if (!ts_evt.Security.IsMemberInDatabaseRole("SecurityAdmin"))
            {
                users = new[] { ts_evt.Security.User };
            }
            else
            {
                var userData = ts_evt.DataCache.GetMasterDataList<ts_DataUser_C, ts_DataUser>();

                // The related data is loaded before filtering and sorting on the user list.
                userData.LoadGroups();
                userData.LoadPersons();
                userData.LoadComputer();
                userData.LoadDatabasePrincipalInfo();

                // Database roles are excluded because they are not rows in the matrix.
                users = userData.Where(n => !n.IsDatabaseRole);

                if (!withInactiveUsers)
                {
                    users = users.Where(n => !n.IsInactive);
                }
            }

            // Groups come before users, since false sorts before true; both are then ordered by
            // user name, which fixes the row indices used by GetDataByIndex.
            Users = users.OrderBy(u => !u.IsGroup).ThenBy(u => u.UserName).ToArray();

            Groups = new List<ts_DataOwnerGroup>();

            if (m_bereich.HasValue)
            {
                if (!withInactiveUsers)
                {
                    Groups.AddRange(m_licenseManager.GetGroupsWithLicenses());
                }
                else
                {
                    // Only group ids greater than -1 are included; the same filter is applied to
                    // the permission records loaded below.
                    Groups.AddRange(ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().Where(n => n.OwnerGroupId > -1).ToList());
                }

                // This ordering fixes the column indices used by GetDataByIndex and
                // GetDataPermissionByIndex.
                Groups = Groups.OrderBy(g => g.Modul).ThenBy(g => g.Sort).ThenBy(g => g.Name).ToList();
            }

            m_data = new Matrixplan<ts_DataUser, ts_DataOwnerGroup, ts_DataPermission>(Users, Groups);

            if (m_bereich.HasValue)
            {
                // ToDictionary throws on a duplicate UserID or OwnerGroupId, so both lists must
                // have unique ids.
                var userDict = Users.ToDictionary(n => n.UserID);
                var groupDict = Groups.ToDictionary(n => n.OwnerGroupId);

                foreach (var rights in new ts_DataPermission_C(ts_evt.aktConnection, bereich.Value).Where(n => n.OwnerGroupId > -1))
                {
                    // Permission records whose user or group is not in the shown lists are
                    // skipped, e.g. an inactive user when inactive users are excluded.
                    if (userDict.TryGetValue(rights.UserId, out var user) &&
                        groupDict.TryGetValue(rights.OwnerGroupId, out var group))
                    {
                        m_data.SetData(user, group, rights);
                    }
                }
            }
        }

        /// <summary>
        ///     Matrixplan containing the permission data
        /// </summary>
        public Matrixplan<ts_DataUser, ts_DataOwnerGroup, ts_DataPermission> Matrixplan => m_data;

        private ts_DataPermission GetNew()
        {
            if (!m_bereich.HasValue) return null;

            var res = ts_evt.DataCache.GetDataNew<ts_DataPermission_C, ts_DataPermission>();
            res.PermissionArea = m_bereich.Value;

            return res;
        }

        /// <summary>
        ///     Get a data row
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="group">Group</param>
        /// <param name="getNewIfNull">True, if a new object should be created if it was not found</param>
        /// <returns></returns>
        [CanBeNull]
        public ts_DataPermission GetData(ts_DataUser user, ts_DataOwnerGroup group, bool getNewIfNull)
        {
            var res = m_data.GetData(user, group);

            // A new record is added to the matrix right away, so a second call for the same pair
            // returns the same object.
            if (res == null && getNewIfNull && m_bereich.HasValue)
            {
                res = GetNew();

                res.OwnerGroup = group;
                res.User = user;
                m_data.SetData(res.User, res.OwnerGroup, res);
            }

            return res;
        }

        /// <summary>
        ///     Get a data row by index
        /// </summary>
        /// <param name="rowUser">Row index</param>
        /// <param name="colGroup">Column index</param>
        /// <param name="getNewIfNull">True, if a new object should be created if it was not found</param>
        /// <returns></returns>
        [CanBeNull]
        public ts_DataPermission GetDataByIndex(int rowUser, int colGroup, bool getNewIfNull)
        {
            var res = m_data.GetDataByIndex(rowUser, colGroup);

            if (res == null && getNewIfNull && m_bereich.HasValue)
            {
                res = GetNew();

                // Indices must be valid for Users and Groups, or this throws
                // ArgumentOutOfRangeException or IndexOutOfRangeException.
                res.OwnerGroup = Groups[colGroup];
                res.User = Users[rowUser];
                m_data.SetData(res.User, res.OwnerGroup, res);
            }

            return res;
        }

        /// <summary>
        ///     Get a permission value (of existing data entry)
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="group">Group</param>
        /// <returns></returns>
        public GroupRight GetDataPermission(ts_DataUser user, ts_DataOwnerGroup group)
        {
            var rights = m_data.GetData(user, group);

            // A missing record counts as Forbidden, so no record and an explicit Forbidden record
            // behave the same here.
            if (rights == null)
            {
                return GroupRight.Forbidden;
            }

            return rights.HasWritePermission;
        }

        /// <summary>
        ///     Get a permission value (of existing data entry) by index
        /// </summary>
        /// <param name="rowUser">Row index</param>
        /// <param name="colGroup">Column index</param>
        /// <returns></returns>
        public GroupRight GetDataPermissionByIndex(int rowUser, int colGroup)
        {
            var rights = m_data.GetDataByIndex(rowUser, colGroup);

            if (rights == null)
            {
                return GroupRight.Forbidden;
            }

            return rights.HasWritePermission;
        }
    }
}
