/*
 * Reads and writes person counts in a grid of productions by activity/role-type keys. Each change
 * is saved before the grid is updated. Reading an empty cell yields 0. Writing an empty cell
 * creates a new role record, links it to a count-down for the production and activity type, and
 * fills in the role type, production and owner group. The count-down is reused from the cached
 * list or created and saved first.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.BedarfsPlan
{
	public class PersonalBedarfsManager
	{
		private readonly PersonalBedarfsMatrix bs;

		private readonly IList<ts_DataCountDown> m_cd;

		private readonly ts_DataRole_C b_C;

		private readonly ts_DataDepartment m_department;

		/// <summary>
		/// Editing requires one of the user's groups to have write right on the personal matrix
		/// plan area and to share this department's owner group.
		/// </summary>
		public bool AllowEdit => ts_evt.Security.User.UserGroups.Any(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.PersonalMatrixPlan &&
																		  n.HasWriteRight && n.OwnerGroup == m_department.OwnerGroup);

		public int GetValue(ts_DataProduction production, AuffTypABGruppe aufftAB)
		{
			ts_DataRole bail = bs.GetValue(production, aufftAB);

			if (!(bail == null))
				return bail.PersonCount;
			else return 0;
		}

		public void SetValue(ts_DataProduction stueck, AuffTypABGruppe aufftAB, ts_DataOwnerGroup group, int value)
		{
			string message;
			ts_DataRole bail = bs.GetValue(stueck, aufftAB);
			if (bail == null)
			{
				bail = b_C.GetNew();
				// CountDown anlegen
				ts_DataCountDown cd = null;
				if (aufftAB.ActivityType != null)
				{
					// nachsehen ob schon vorhanden
					cd = m_cd.FirstOrDefault(aaa => aaa.AuffTyp == aufftAB.ActivityType &&
														 aaa.Stueck == stueck);

					if (cd == null)
					{
						cd = new ts_DataCountDown_C(ts_evt.aktConnection, -1).GetNew();
						cd.Stueck = stueck;
						cd.AuffTyp = aufftAB.ActivityType;
						// If the new count-down cannot be saved, the method returns before a role
						// is filled in or the grid is touched.
						if (!cd.Save(out message))
							return;

						m_cd.Add(cd);
					}
				}

				// When the key has no activity type, no count-down is looked up or made, so
				// CountDown stays null.
				bail.CountDown = cd;
				bail.RoleType = aufftAB.WorkAreaGroup;
				bail.Production = stueck;
				bail.OwnerGroup = group;
			}
			bail.PersonCount = value;
			// A failed save leaves the grid unchanged, although PersonCount has already been set
			// on the record in memory.
			if (!bail.Save(out message))
				return;

			bs.SetValue(stueck, aufftAB, bail);
		}

		public IList<ts_DataProduction> Stuecke => bs.Stuecke;

		public IList<AuffTypABGruppe> aufftAB => bs.aufftAB;
	}
}
