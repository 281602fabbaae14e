/*
 * Builds the CastInformation rows that decide, for each activity of a role, which fee is shown and
 * whose name appears. The constructor first loads each person's fee-contract span for the period.
 * SetupCastInformationForRole then uses an activity's cast fee entries when it has any. Otherwise,
 * and only when fees are shown, it builds one row from the plain casts and role contracts. A slot
 * counter shared by all activities of one call lets the first EnsembleCount uncontracted slots
 * show no fee, so list order matters.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
	public class CastFeeHelper
	{
		/// <summary>
		/// Maps each person who has fee contracts in the constructor's period to one span, from the
		/// earliest start to the latest end of those contracts.
		/// </summary>
		private Dictionary<ts_DataPerson, Zeitraum> m_ensemblePeriods;
		private readonly bool m_showFees;

		public CastFeeHelper(Zeitraum period, [CanBeNull] IList<ts_DataPerson> persons, bool showFees)
		{
			m_showFees = showFees;
			InitializeEnsemblePeriods(period, persons);
		}

		public IList<CastInformation> SetupCastInformationForRole(IList<ts_DataActivity> activities, BasicCastPositionData basicCast,
			IList<ICast> castFee, IList<ts_DataCast> cast, IList<ts_DataContractEngagement> roleContracts)
		{
			// When fees are hidden, guestNn stays 0, so every guestNn > additionalRoleSum test
			// below is false. Example: EnsembleCount 2 and three activities with no fee entries,
			// no casts and no role contracts give NoFee, NoFee, RoleFee, because the counter goes
			// 0, 1, 2 and the third test is 2 > 2.
			var guestNn = 0;
			var additionalRoleSum = 0;
			if (m_showFees)
			{
				//Just for competence checking: the count should be 0 when we don't have to show fees
				guestNn = basicCast.EnsembleCount;
			}
			additionalRoleSum = 0;

			var feeType = DisplayedFeeType.NoFee;

			var castInformationList = new List<CastInformation>();

			// Canceled entries are dropped only when fees are shown; when fees are hidden they
			// still produce rows.
			var castFeebyActivityAll = castFee
				.Where(c => !m_showFees || !c.IsCanceled)
				.GroupBy(c => c.Activity)
				.ToDictionary(ac => ac.Key, ac => ac.ToList());

			var castByActivityAll = cast
				.Where(c => !m_showFees || !c.IsCanceled)
				.GroupBy(c => c.Activity)
				.ToDictionary(ac => ac.Key, ac => ac.ToList());

			foreach (var activity in activities)
			{
				ts_DataContractEngagement roleContract = null;
				List<ICast> castFeebyActivity;
				if (castFeebyActivityAll.TryGetValue(activity, out castFeebyActivity))
				{
					// Entries with the same CastId become one row: the first entry decides the fee
					// type, person and contract, and the whole group is passed on as the per-cast
					// fee items.
					foreach (var castFeeGroup in castFeebyActivity.GroupBy(n => n.CastId))
					{
						var currentCastFee = castFeeGroup.First();
						roleContract = GetContractRole(roleContracts, activity, currentCastFee.Person);

						if (currentCastFee.Contract != null)
						{
							if (currentCastFee.Contract.ContractType.ContractTypesCategory !=
								ts_DataContractType.ts_ContractTypesCategory.FeeContract)
							{
								feeType = DisplayedFeeType.ContractFee;
							}
							else
							{
								feeType = DisplayedFeeType.NoFee;
								additionalRoleSum++;
							}
						}
						else
						{
							// 30402: Improved logic regarding guestNn calculation.
							// The logic were not right if projected persons were present in the list of ICast.
							Zeitraum? personCastPeriod = GetEnsemblePeriod(currentCastFee.Person);
							// A person whose fee-contract span matches this entry's period under
							// ExactlyEqual shows no fee, and the slot counter is left unchanged.
							if (personCastPeriod != null && personCastPeriod.Value.OverlapsWith(currentCastFee.Period, PeriodComparisonType.ExactlyEqual))
							{
								// Projected person found for role, but reference cast entry exists as well,
								// so we do not need to show this cast entry.
								feeType = DisplayedFeeType.NoFee;
							}
							else
							{
								if (m_showFees)
								{
									// While fewer than guestNn slots are used, the entry shows
									// nothing and uses up a slot; after that it shows the role
									// fee.
									if (guestNn > additionalRoleSum)
									{
										feeType = DisplayedFeeType.NoFee;
										additionalRoleSum++;
									}
									else
									{
										feeType = DisplayedFeeType.RoleFee;
									}
								}
								else
								{
									feeType = DisplayedFeeType.NoFee;
								}
							}
						}
						// Every entry that is not a ts_DataCast is treated as a FeeCastItems with
						// at least one cast. If no role contract matched by person and date, that
						// item's own engagement is used instead.
						var refCast = currentCastFee as ts_DataCast ?? ((FeeCastItems)currentCastFee).Casts.First();
						if (roleContract == null && !(currentCastFee is ts_DataCast))
						{
							roleContract = ((FeeCastItems)currentCastFee).ContractEngagement;
						}
						if (refCast != null)
						{
							var cast1 = new CastInformation(refCast, activity, basicCast, currentCastFee.Contract,
									castFeeGroup.OfType<IFeePerCast>().ToList(), feeType, DisplayedNameType.CastPerson, m_showFees)
								{ ContractRole = roleContract };

							castInformationList.Add(cast1);
						}
					}
				}
				else
				{
					// When fees are hidden, activities without fee entries get no row at all.
					if (m_showFees)
					{
						ts_DataCast refCast = null;
						List<ts_DataCast> castsOfActivity;
						if (castByActivityAll.TryGetValue(activity, out castsOfActivity))
						{
							refCast = castsOfActivity.FirstOrDefault();
						}

						DisplayedNameType displayedNameType = DisplayedNameType.Unknown;
						var contractRole = GetContractRole(roleContracts, activity, refCast?.Person);
						// && binds tighter than ||, so the test reads: a slot is still free, or
						// the first cast has a fee contract. Both cases use up a slot, and
						// roleContract stays null, which changes the name chosen below.
						if (guestNn > additionalRoleSum || refCast != null && refCast.Contract != null && refCast.Contract.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.FeeContract)
						{
							feeType = DisplayedFeeType.NoFee;
							additionalRoleSum++;
						}
						else
						{
							// Show uncasted fee on print if role contract salary is not free and if role split option contract is fee on print, otherwise, show role fee only as uncasted
							if (contractRole != null && refCast == null &&
							    contractRole.ContractSalaryRules.Any(
							        n => n.HasSalary && n.CostType == MaturityCostType.UncastedFeeCost)) //Uncasted fee if MaturityCostType is UncastedFeeCost
							{
								feeType = DisplayedFeeType.ContractUncastedFee;
								roleContract = contractRole;
							}
							else if (contractRole != null &&
							         refCast != null
							         && contractRole.GetFeeUnit(MaturityCostType.UncastedFeeCost) == ts_DataContractEngagement.eVAbrechnung.RoleSplitAsFee)
							{
								feeType = DisplayedFeeType.ContractFee;
								roleContract = contractRole;
							}
							else
							{
								feeType = DisplayedFeeType.RoleFee;
								roleContract = contractRole;
							}
						}
						// The name falls back in this order: the cast person, then the role
						// contract person, then BasicCast when the whole cast list is empty,
						// otherwise GuestNn.
						if (refCast != null)
						{
							displayedNameType = DisplayedNameType.CastPerson;
						}
						else if (roleContract != null)
						{
							displayedNameType = DisplayedNameType.ContractPerson;
						}
						else if (cast.Count == 0)
						{
							displayedNameType = DisplayedNameType.BasicCast;
						}
						else
						{
							displayedNameType = DisplayedNameType.GuestNn;
						}

						var cast1 = new CastInformation(refCast, activity, basicCast, roleContract?.Contract, null, feeType, displayedNameType, m_showFees)
							{ ContractRole = roleContract };

						castInformationList.Add(cast1);
					}
				}
			}

			return castInformationList;
		}

		private Zeitraum? GetEnsemblePeriod(ts_DataPerson person)
		{
			Zeitraum period;
			if (!m_ensemblePeriods.TryGetValue(person, out period))
			{
				return null;
			}
			return period;
		}

		private void InitializeEnsemblePeriods(Zeitraum period, [CanBeNull] IEnumerable<ts_DataPerson> persons)
		{
			m_ensemblePeriods = new Dictionary<ts_DataPerson, Zeitraum>();
			var tsDBA = DataClasses.Global.ts_evt.aktConnection;
			var c = new ts_DataContract_C(tsDBA, new ContractFilter
			{
				Period = period,
				Persons = persons,
				ContractTypeTypes = new[]
				{
					ts_DataContractType.ts_ContractTypesCategory.FeeContract
				},
				Modul = ts_Module.Department
			}, null);

			c.LoadPersonen();

			// Example: fee contracts over days 1–10 and 20–30 give a single span 1–30, with the
			// gap included.
			m_ensemblePeriods = c.GroupBy(a => a.Person).ToDictionary(a => a.Key, a => new Zeitraum(a.Min(c => c.StartOrStartBaseDate), a.Max(c => c.EndOrEndBaseDate)));
		}

		/// <summary>
		/// Returns the role contract of the person that is valid at the date of the activity.
		/// </summary>
		[CanBeNull]
		private ts_DataContractEngagement GetContractRole(IList<ts_DataContractEngagement> roleContracts, ts_DataActivity activity,
			[CanBeNull] ts_DataPerson person, [CanBeNull] IEnumerable<ts_DataCast> roleCast = null)
		{
			// Without a person, every role contract is a candidate. The first one whose period
			// contains the activity date wins, so list order decides between several matches.
			if (roleContracts == null || roleContracts.Count == 0)
			{
				return null;
			}
			IEnumerable<ts_DataContractEngagement> contractCasts = roleContracts;

			if (person != null)
			{
				contractCasts = contractCasts.Where(rc => rc.Contract.Person == person);
			}

			contractCasts = contractCasts.Where(rc => rc.Period.ContainsDate(activity.Date));
			if (roleCast == null)
			{
				return contractCasts.FirstOrDefault();
			}

			return null;
		}
	}
}
