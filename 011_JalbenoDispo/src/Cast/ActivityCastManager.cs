/*
 * Tracks an activity's role cast slots and the ids of roles marked not needed, which IsRoleNeeded
 * checks by RoleId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Framework;
using Jalbeno.Framework.Localization;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Core;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Dispo.Cast
{

    public class ActivityCastManager
    {
        readonly IList<RoleCast> m_roleCast;

        public HashSet<int> RoleNotNeeded { get; private set; }

        #region  support methods

        static IEnumerable<RoleCast> GetRolCasts(ts_DataRole role)
        {
            // Yields RoleCast(role, 1..PersonCount) when PersonCount is at most 100, otherwise a
            // single slot: 3 gives slots 1-3, 150 gives only slot 1, and zero or less gives none.
            for (int i = 1; i <= (role.PersonCount <= 100 ? role.PersonCount : 1); ++i)
            {
                yield return new RoleCast(role, i);
            }

        }

        #endregion

        public IList<RoleCast> RoleCastList
        {
            get { return m_roleCast; }
        }

        bool IsRoleNeeded(ts_DataRole role)
        {
            return !RoleNotNeeded.Contains(role.RoleId);
        }
    }
}
