/*
 * Builds the contract rows for one role in one season and sums their fee figures. The constructor
 * takes one of three paths. Production-team roles pair each basic-cast entry with that person's
 * contracts. Other roles with no performances get one row per group position. Roles with
 * performances collect cast information from the helper for each cast order index and group it
 * into rows. Finally, any contract that no row reports as its RoleContract is appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Productions.Models
{

	public class ProductionRoleContracts
	{
		private readonly IList<ProductionRoleContract> m_roleContracts;
		private readonly ts_DataRole                   m_role;

		public ProductionRoleContracts([Jalbeno.Framework.Annotations.NotNull] ts_DataRole role, [Jalbeno.Framework.Annotations.NotNull] ts_DataSeason season, [Jalbeno.Framework.Annotations.NotNull] IList<ICast> castList, IList<ts_DataCast> cast, [Jalbeno.Framework.Annotations.CanBeNull] IList<FeeProductionItems> flatFee, [Jalbeno.Framework.Annotations.NotNull] IList<ts_DataActivity> performances, [Jalbeno.Framework.Annotations.NotNull] IList<ts_DataBasicCast> basicCast,
		                                        [Jalbeno.Framework.Annotations.NotNull] IList<ts_DataContractEngagement> roleContracts, [Jalbeno.Framework.Annotations.CanBeNull] ts_DataRole_Season roleSeason, CastFeeHelper helper)
		{
			m_role          = role;
			m_roleContracts = new List<ProductionRoleContract>();

			// Each basic-cast entry adds at least one row: one per contract whose person matches,
			// or a person-only row when none match.
			if (role.IsProductionTeam)
			{
				foreach (var bc in basicCast)
				{
					var biw = new BasicCastPositionData(role, bc.GroupPosition, new List<ts_DataBasicCast> { bc }, season, roleSeason);
					var lst = new List<ProductionRoleContract>();

					foreach (var roleContract in roleContracts.Where(rc => rc.Contract.Person == bc.Person))
					{
						lst.Add(new ProductionRoleContract(biw, season, roleContract, new List<CastInformation>(0), flatFee?.Where(n => n.ContractEngagement == roleContract).ToList()));
					}

					if (lst.Count == 0)
					{
						lst.Add(new ProductionRoleContract(biw, season, bc.Person));
					}

					m_roleContracts.AddRange(lst);
				}


				// Since every basic-cast entry adds a row, this only runs when basicCast is empty;
				// each contract is then placed at position 1 without basic cast.
				if (m_roleContracts.Count == 0)
				{
					foreach (var roleContract in roleContracts)
					{
						m_roleContracts.Add(new ProductionRoleContract(new BasicCastPositionData(role, 1, null, season, roleSeason), season, roleContract, new List<CastInformation>(0), flatFee?.Where(n => n.ContractEngagement == roleContract).ToList()));
					}
				}

				// With neither basic cast nor contracts, the role still yields one row at position
				// 1 with a null person.
				if (m_roleContracts.Count == 0)
				{
					m_roleContracts.Add(new ProductionRoleContract(new BasicCastPositionData(role, 1, null, season, roleSeason), season, (ts_DataPerson)null));
				}
			}
			else
			{
				if (performances.Count == 0)
				{
					// Positions run from 1 to PersonCount, each using the basic casts with that
					// GroupPosition and the first one's person, or null; PersonCount 2 gives rows
					// for positions 1 and 2.
					for (int i = 1; i <= role.PersonCount; i++)
					{
						var basicCasts = basicCast.Where(n => n.GroupPosition == i);


						m_roleContracts.Add(new ProductionRoleContract(new BasicCastPositionData(role, i, basicCasts.ToList(), season, roleSeason), season, basicCasts.FirstOrDefault()?.Person));
					}
				}
				else
				{
					int numRoleCast = role.PersonCount;
					// The nullable cast makes Max return null on an empty cast list instead of
					// throwing. The loop then covers the larger of PersonCount and the highest
					// CastOrderIndex, so PersonCount 2 with an index 3 present gives positions 1
					// to 3.
					var max = cast.Max(c => (int?)c.CastOrderIndex);
					if (max != null)
					{
						numRoleCast = Math.Max(numRoleCast, max.Value);
					}

					var tmp = new List<CastInformation>();

					for (int i = 1; i <= numRoleCast; i++)
					{
						tmp.AddRange(helper.SetupCastInformationForRole(performances, new BasicCastPositionData(role, i, basicCast.Where(n => n.GroupPosition == i).ToList(), season, roleSeason), castList.Where(n => n.CastOrderIndex == i).ToList(),
						                                                cast.Where(n => n.CastOrderIndex == i).ToList(), roleContracts));
					}

					// Cast information sharing basic cast, person, contract, displayed name and
					// fee type becomes one row, so a person appearing at several positions or fee
					// types yields separate rows.
					var rc = tmp.GroupBy(ci => new { ci.BasicCast, ci.Person, ci.ContractRole, ci.DisplayedName, ci.FeeType });

					foreach (var group in rc)
					{
						// Rows without a contract take the grouped fee type. Rows with a contract
						// get that contract's flat fees, or null when flatFee is null.
						if (group.Key.ContractRole == null)
						{
							m_roleContracts.Add(new ProductionRoleContract(group.Key.BasicCast, season, group.ToList(), group.Key.FeeType));
						}
						else
						{
							m_roleContracts.Add(new ProductionRoleContract(group.Key.BasicCast, season, group.Key.ContractRole, group.ToList(), flatFee?.Where(n => n.ContractEngagement == group.Key.ContractRole).ToList()));
						}
					}
				}
			}

			// This ensures that a contract not matched by any earlier path still produces a row,
			// placed at position 1 without basic cast.
			foreach (var contract in roleContracts.Where(n => m_roleContracts.All(n2 => n2.RoleContract != n)))
			{
				m_roleContracts.Add(new ProductionRoleContract(new BasicCastPositionData(role, 1, null, season, roleSeason), season, contract, new List<CastInformation>(0), flatFee?.Where(n => n.ContractEngagement == contract).ToList()));
			}
		}

		public string RoleName      => m_role.Name;
		public IList<ProductionRoleContract> RoleCs => m_roleContracts;

		/// <summary>
		/// Each total sums the per-row values, giving 0 when there are no rows.
		/// </summary>
		public double PerformanceTotalFee => m_roleContracts.Sum(rc => rc.PerformanceTotalFee);

		public double CoverPerformanceTotalFee => m_roleContracts.Sum(rc => rc.CoverPerformanceTotalFee);

		public double RehearsalTotalFee => m_roleContracts.Sum(rc => rc.RehearsalTotalFee);

		public double Dues => m_roleContracts.Sum(rc => rc.DuesValue);

		public double Agency => m_roleContracts.Sum(rc => rc.AgencyFee);

		public double Total => m_roleContracts.Sum(rc => rc.TotalFee);

		public double Plan   => m_roleContracts.Sum(rc => rc.TotalPlan);
		public double Diff   => m_roleContracts.Sum(rc => rc.TotalDiff);
	}

}
