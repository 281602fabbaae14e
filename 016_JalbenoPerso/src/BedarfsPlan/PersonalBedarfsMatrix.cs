/*
 * Holds role records in a grid indexed by production and activity/role-type key. The constructor
 * places each loaded role at the cell named by its production id and a key rebuilt from its
 * count-down's activity type and its role type. Roles with no role type, or with a production not
 * in the list, are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.BedarfsPlan
{
	public class PersonalBedarfsMatrix
	{
		private Matrixplan<ts_DataProduction, AuffTypABGruppe, ts_DataRole> m_data;

		private readonly IList<ts_DataProduction> m_stuecke;

		private readonly IList<AuffTypABGruppe> m_aufftAB;

		public PersonalBedarfsMatrix(IList<ts_DataProduction> stuecke,
			IList<AuffTypABGruppe> aufftAB,
			IList<ts_DataRole> bes)
		{
			m_aufftAB = aufftAB;

			// ToDictionary throws if two productions share a ProductionId.
			var dic = stuecke.ToDictionary(p => p.ProductionId);

			m_data = new Matrixplan<ts_DataProduction, AuffTypABGruppe, ts_DataRole>(stuecke, m_aufftAB);

			m_stuecke = stuecke;

			foreach (var nn in bes)
			{
				if(nn.RoleType == null)
					continue;

				// The key is rebuilt for each role; value equality on AuffTypABGruppe lets it
				// match the column key supplied by the caller.
				var auftAb = new AuffTypABGruppe { ActivityType = nn.CountDown?.AuffTyp, WorkAreaGroup = nn.RoleType };

				if (dic.TryGetValue(nn.ProductionId, out var stueck))
				{
					m_data[stueck, auftAb] = nn;
				}
			}
		}

		[CanBeNull]
		public ts_DataRole GetValue(ts_DataProduction stueck, AuffTypABGruppe aufftAB)
		{
			return m_data[stueck, aufftAB];
		}

		public void SetValue(ts_DataProduction stueck, AuffTypABGruppe aufftAB, ts_DataRole value)
		{
			m_data[stueck, aufftAB] = value;
		}

		public IList<ts_DataProduction> Stuecke => m_stuecke;

		public IList<AuffTypABGruppe> aufftAB => m_aufftAB;
	}
}
