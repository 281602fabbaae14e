/*
 * Collects the fees and bonuses owed under contracts, and estimates fees for roles that have no
 * cast. LoadDataAllBonusAndFee combines artistic cast fees from CastFeeManager with report bonuses
 * from the resolved IRapportManager. GetCalculationBonusByBasicCast and
 * GetCalculationFeesByEmptyRoles both get their activities from LoadActivities, which fills in
 * productions, roles, seasons and bonus lists. They then walk those activities by date to build
 * BonusFee or NotCastedFeeItem entries. Persons and departments come from the shared ts_evt caches
 * and connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Contract;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public static class RoleBonusList
    {
        /// <summary>
        /// Artistic fees are always included. Report bonuses are added for every engage cause
        /// except Solist.
        /// </summary>
        public static IList<IRoleBonusFee> LoadDataAllBonusAndFee(ReportPeriod period, [NotNull] IList<ts_DataContract> contracts, EngageCause engageCause, [CanBeNull] IList<ts_DataProduction> productions, [CanBeNull] HashSet<ts_DataRoleType> actorTeamFilter, bool wageTypeRequired = false, ts_DataCostUnit defaultCostUnit = null, bool onlyCurrencyUnit  = false)
		{
			// Loads the persons of all given contracts in one query, using a filter built from
			// their joined person ids, and adds them to the shared data cache before any fees are
			// calculated.
			ts_evt.DataCache.AddRangeDataClass(new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(contracts.JoinIdString(n => n.PersonId))));
            // The capacity is only an initial size estimate; the list grows as needed.
            IList<IRoleBonusFee> artisticFees = new List<IRoleBonusFee>(contracts.Count * 5);

            artisticFees.AddRange(GetArtisticFees(period, contracts, engageCause, productions, actorTeamFilter));
            if (engageCause != EngageCause.Solist)
            {
                artisticFees.AddRange(GetRapportBonuses(period, contracts, productions, wageTypeRequired, defaultCostUnit, onlyCurrencyUnit));
			}

            return artisticFees;
		}

        /// <summary>
        /// Only contracts that have a department in the period are passed to the report manager.
        /// Without a production filter, every bonus it returns is kept.
        /// </summary>
        public static IList<IRoleBonusFee> GetRapportBonuses(ReportPeriod period, IList<ts_DataContract> contracts, [CanBeNull] IList<ts_DataProduction> productionFilter, bool wageTypeRequired = false, ts_DataCostUnit defaultCostUnit = null, bool onlyCurrencyValues = false)
        {
            IRapportManager rapportManager = Dependency.Resolve<IRapportManager>();
            rapportManager.ReportPeriod = period;
            rapportManager.Contracts = contracts.Where(n => n.GetContractDepartment(period.Period) != null).ToList(); ;
			rapportManager.NoArtisticFees = true;
			IEnumerable<IRoleBonusFee> bonuses = rapportManager.GetBonus(wageTypeRequired, defaultCostUnit, onlyCurrencyValues);

            HashSet<ts_DataCostUnit> costUnitFilter = null;
            if (productionFilter == null)
            {
                return bonuses.ToList();
            }
            // Collects the cost units of all filter productions. A bonus is kept only if its cost
            // unit is in this set, so an empty production list returns no bonuses.
            costUnitFilter = productionFilter.SelectMany(n => n.CostUnits).Select(n => n.CostUnit).ToHashSet();
            bonuses = bonuses.Where(n => costUnitFilter.Contains(n.CostUnit));

            return bonuses.ToList();
        }

        /// <summary>
        /// Uses only contracts whose owner group is artistic, and gathers three kinds of fee from
        /// one CastFeeManager: cast fees, monthly production fees and production fees.
        /// </summary>
        private static IList<IRoleBonusFee> GetArtisticFees(ReportPeriod period, IList<ts_DataContract> contracts, EngageCause engageCause, [CanBeNull] IList<ts_DataProduction> productions, [CanBeNull] HashSet<ts_DataRoleType> actorTeamFilter)
        {
            List<IRoleBonusFee> bonuses = new List<IRoleBonusFee>();
            CastFeeManager casFeeManager = new CastFeeManager(period.Period, contracts.Where(n => n.OwnerGroup.IsArtistic).ToList())
            {
                RehearsalCalculationMode = RehearsalCalculation.ByCast,
                EngageCause = engageCause,
                ProductionsFilter = productions,
                ActorTeamFilter = actorTeamFilter,
                MaturityCostTypeFilter = null
            };

            bonuses.AddRange(casFeeManager.GetCastFees());
            // Each monthly fee becomes a BonusFee for the single day n.Date, labelled "Monat". Its
            // cost unit comes from the engagement's effective cost unit on that day, or is null
            // when there is no engagement.
            bonuses.AddRange(casFeeManager.GetMonthlyProductionFees().Select(n => new BonusFee(n.Contract, n.Account, n.ContractEngagement == null ? null : n.ContractEngagement.GetEffectivCostUnit(new Zeitraum(n.Date, n.Date)), (ts_DataActivity)null, (ts_DataWageType)null, new Zeitraum(n.Date, n.Date), n.Fee, "Monat") { Role = n.Role }));
            bonuses.AddRange(casFeeManager.GetProductionFees().Select(CastFeeManager.GetBonusItem));

            return bonuses;

        }

		/// <summary>
		/// Limits the fee manager to one day, one person and one production, with zero fees hidden.
		/// The result keeps only entries whose ActivityId equals this activity's id; entries
		/// without an ActivityId are dropped.
		/// </summary>
		public static IEnumerable<IRoleBonusFee> LoadDataAllBonusAndFee(ts_DataContract contract, [NotNull] ts_DataActivity activity)
		{
			CastFeeManager feeManager = new CastFeeManager(new Zeitraum(activity.Date), new[] { contract.OwnerGroup });
			feeManager.PersonsFilter = new[] { contract.Person };
			feeManager.ProductionsFilter = new[] { activity.Production };
			feeManager.RehearsalCalculationMode = RehearsalCalculation.ByCast;
			feeManager.ShowZeroFeeCast = false;
			feeManager.MaturityCostTypeFilter = null;
			return feeManager.GetCastFees().Where(n => n.ActivityId != null && n.ActivityId.Value == activity.ActivityId);
		}

		/// <summary>
		/// Contracts are grouped by owner group, so each group's activities are loaded with that
		/// group's department and person settings before its bonuses are calculated.
		/// </summary>
		public static IList<IRoleBonusFee> GetCalculationBonusByBasicCast(ActivityFilter af, [NotNull] IList<ts_DataContract> contracts, bool withRehearsals)
        {
            IList<IRoleBonusFee> items = new List<IRoleBonusFee>();
            foreach (IGrouping<ts_DataOwnerGroup, ts_DataContract> group in contracts.GroupBy(n => n.OwnerGroup))
            {
                List<ts_DataContract> contractsOfGroup = group.ToList();
				IList<ts_DataActivity> activities = LoadActivities(af, group.Key, withRehearsals, true, out _);
				items.AddRange(GetCalculationBonusByBasicCast(contractsOfGroup, activities));
			}

			return items;
        }

		private static IList<ts_DataActivity> LoadActivities(ActivityFilter activityFilter, ts_DataOwnerGroup group, bool withRehearsals, bool withBasicCast, out IList<ts_DataDepartment> departmentsOfGroup)
		{
            // The changes below are made on the object returned by Clone, not on the argument,
            // which the callers pass again for every group.
            ActivityFilter af = (ActivityFilter)activityFilter.Clone();
            af.Preload = af.Preload.SetFlagg(ActivityFilter.PreLoading.ActivityMetadata);

			// Only departments that the current user may see and that belong to this group are
			// considered. They are also handed back to the caller, which takes the default cost
			// center from them.
			departmentsOfGroup = ts_evt.BasicCache.DepartmentOfCurrentUser.Where(n => n.OwnerGroupId == group.OwnerGroupId).ToList();
			// When there is exactly one department and it has collective members, activities are
			// restricted to those persons, and the Dispo base category is used only when
			// rehearsals are wanted. In every other case the Cast base category is used.
			if (departmentsOfGroup.Count == 1 && departmentsOfGroup[0].DepartmentCollectives.Count > 0)
			{
				af.Persons = departmentsOfGroup[0].DepartmentCollectives.Select(n => n.Person);
				if (withRehearsals)
				{
					af.BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Dispo;
				}
			}
			else
			{
				af.BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Cast;
			}

			// Clears categories so that only the base category set above restricts the activity
			// types.
			af.Categories = null;
			ts_DataActivity_C activityList = new ts_DataActivity_C(ts_evt.aktConnection, af);
			// The loading chain runs from the activities to their productions, then to the roles
			// of this group and their seasons. Basic cast and role bonuses are loaded only on
			// request, and production bonuses always. The calculation methods read all of these
			// through the returned activities.
			ts_DataProduction_C productionList = activityList.LoadStuecke(false,false, true);
			ts_DataRole_C assignmentList = productionList.LoadRoles(new[] { group }, null);
			assignmentList.LoadRoleSeasons();
			if (withBasicCast)
            {
				assignmentList.LoadBesetzungSoli(DatePeriod.GetDatePeriodFromDateTimePeriod(af.Period));
                assignmentList.LoadRoleBonus();
            }

			productionList.LoadProductionBonus();

			return activityList;
		}

		private static IList<IRoleBonusFee> GetCalculationBonusByBasicCast([NotNull] IList<ts_DataContract> contracts, [NotNull] IList<ts_DataActivity> activities)
		{
			IList<IRoleBonusFee> items = new List<IRoleBonusFee>();
			foreach (ts_DataActivity activity in activities)
			{
				// Only contracts whose period contains the activity date are considered for that
				// activity.
				foreach (ts_DataContract contract in contracts.Where(n => n.Period.ContainsDate(activity.Date)))
				{
					IList<ts_DataRole> roles = new List<ts_DataRole>();
					foreach (ts_DataRole role in activity.Production.Roles.Where(n => contract.IsRoleMatching(n, activity.Date) && n.IsInSeason(activity.Season)))
					{
                        // A matching role counts only when the contract's person is in its basic
                        // cast at understudy position 1 on Date2 of the activity.
                        if (role.BasicCast.Any(n2 => n2.UnderstudyPosition == 1 && n2.PersonId == contract.PersonId && n2.Period.ContainsDate(activity.Date2)))
                        {
                            roles.Add(role);

							// Every role bonus whose rules accept this activity and contract type
							// becomes a BonusFee. A stored BonusValue is set as the fixed value.
							foreach (ts_DataRoleBonus roleBonus in role.Bonus.Where(n => n.FeeRuleSettings.CheckRules(activity, contract.ContractType)))
							{
                                BonusFee bonusFee = new BonusFee(contract, roleBonus.Bonus, activity, null) { Role = role };
                                if (roleBonus.BonusValue != null)
                                {
                                    bonusFee.BonusFixValue = roleBonus.BonusValue.Value;
                                }
                                items.Add(bonusFee);
							}

                            // Engagements tied to this role add fees from their salary rules that
                            // are effective on the activity date.
                            foreach (ts_DataContractEngagement engagement in contract.ContractEngagements.Where(n => n.RoleId == role.RoleId && n.DatePeriod.ContainsDate(activity.Date2)))
                            {
								items.AddRange(GetFees(contract, activity, new[] { role }, engagement.ContractSalaryRules.Where(n => n.EffectivPeriod.ContainsDate(activity.Date))));
							}
                        }
                    }

					// Contract-wide fees are added once per activity for all matched roles
					// together. A contract without engagements uses its own salary rules;
					// otherwise only engagements for this production with no role are used.
					if (roles.Count != 0)
					{
                        if (contract.ContractEngagements.Count == 0)
                        {
							items.AddRange(GetFees(contract, activity, roles, contract.ContractSalaryRules.Where(n => n.EffectivPeriod.ContainsDate(activity.Date))));
                        }
                        else
						{
							foreach (ts_DataContractEngagement engagement in contract.ContractEngagements.Where(n => n.ProductionId == activity.ProductionId && n.RoleId == null && n.DatePeriod.ContainsDate(activity.Date2)))
							{
								items.AddRange(GetFees(contract, activity, roles, engagement.ContractSalaryRules.Where(n => n.EffectivPeriod.ContainsDate(activity.Date))));
							}
						}
                        
						foreach (ts_DataProduction production in activity.Production.ProductionParts.Select(n => n.ChildProduction))
						{
							// A bonus of a child production applies only when the contract has a
							// department on Date2 whose work area department matches, the gender
							// check passes and the bonus rules accept the activity.
							foreach (ts_DataProductionBonus productionBonus  in production.Bonus.Where(n => contract.GetContractDepartment(activity.Date2) != null && n.DepartmentId == contract.GetContractDepartment(activity.Date2)?.WorkArea?.DepartmentId && MaleCheck(n, contract.Person) && n.FeeRuleSettings.CheckRules(activity, contract.ContractType)))
							{
								BonusFee bonusFee = new BonusFee(contract, productionBonus.Bonus, activity, null);
								items.Add(bonusFee);
							}
						}
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Iterator: the rules are evaluated only when the caller enumerates, here through
		/// AddRange. Only rules that have a salary or salary level and are fees are considered.
		/// </summary>
		private static IEnumerable<BonusFee> GetFees(ts_DataContract contract, ts_DataActivity activity, IEnumerable<ts_DataRole> roles, IEnumerable<ts_DataContractSalaryRules> rules)
		{
			foreach (ts_DataContractSalaryRules rule in rules.Where(n => n.HasSalaryOrSalaryLevel && n.IsFee))
			{
				if (rule.SalaryLevel != null)
				{
					ts_DataSalaryLevelData salaryData = rule.SalaryLevel.GetSalaryLevelDataByDate(activity.Date);
					if (salaryData != null)
					{
						// The fee rule is chosen by date and activity type. Minutes are passed as
						// a delegate, so they are computed only if GetFeeRule calls it.
						FeeRule feeRule = CastFeeManager.GetFeeRule(salaryData, activity.Date2, activity.ActivityType, false, () => CastFeeManager.GetMinutes(salaryData.FeeRuleSettings.UseMaskTimes, activity, roles.ToList()));
                        if (feeRule != null)
                        {
                            // The activity length goes in as whole minutes; for example 19:30 to
                            // 22:00 gives 150. Fees of exactly zero produce no entry.
                            var fee = CastFeeManager.CalculateFee(feeRule, salaryData.FeeRuleSettings.UseMaskTimes, roles, (int)activity.Period.GetTimeSpan().TotalMinutes);
                            if (fee != 0.0)
                            {
                                yield return new BonusFee(contract, rule.Account, null, activity, null, activity.Period, fee, null);
                            }
                        }
                    }
				}
				else if (rule.HasSalary && rule.SalaryPro == ts_DataContractEngagement.eVAbrechnung.Monat && rule.ActivityTypes.Contains(activity.ActivityType))
				{
					yield return new BonusFee(contract, rule.Account, null, activity, null, activity.Period, rule.SalaryValue.Value, null);
				}
			}
		}

		/// <summary>
		/// For each group, loaded without basic cast, fees are estimated for roles that have a
		/// calculation salary level and are in season. Activities are grouped by season, then
		/// production, then Date2. Items from all groups and roles collect in one dictionary keyed
		/// by activity.
		/// </summary>
		public static Dictionary<ts_DataActivity, List<NotCastedFeeItem>> GetCalculationFeesByEmptyRoles(ActivityFilter activityFilter, [NotNull] IList<ts_DataOwnerGroup> groups, bool withRehearsals)
		{
			Dictionary<ts_DataActivity, List<NotCastedFeeItem>> resultDictionary = new Dictionary<ts_DataActivity, List<NotCastedFeeItem>>();

			foreach (ts_DataOwnerGroup group in groups)
			{
                IList<ts_DataDepartment> departmentOfGroup;
				IList<ts_DataActivity> activities = LoadActivities(activityFilter, group, withRehearsals, false, out departmentOfGroup);
				// All items of the group share the first default cost center found among its
				// departments, or null if there is none.
				ts_DataCostCenter costCenter = departmentOfGroup.FirstOrDefault(n => n.DefaultCostCenter != null)?.DefaultCostCenter;


				foreach (IGrouping<ts_DataSeason, ts_DataActivity> activitiesInSeason in activities.GroupBy(n => n.Season))
				{
					foreach (var activityDay in activitiesInSeason.GroupBy(n => n.Production))
					{
						foreach (ts_DataRole role in activityDay.Key.Roles.Where(n => n.OwnerGroupId == group.OwnerGroupId && n.CalculationSalaryLevel != null && n.IsInSeason(activitiesInSeason.Key)))
						{
                            foreach (var activitys in activityDay.Where(n => n.Season == activitiesInSeason.Key).GroupBy(n => n.Date2))
							{
								ts_DataSalaryLevelData salaryData = role.CalculationSalaryLevel.GetSalaryLevelDataByDate(activitys.Key);
								// Role bonuses are added even when no salary level data exists for
								// the day.
								AddRoleBonus(activitys, role, costCenter, resultDictionary);
                                if (salaryData != null)
                                {
                                    // Levels that have count-based fee rules price the whole day
                                    // at once; other levels price each activity on its own.
                                    if (salaryData.HasFeeRuleByActivityCount)
                                    {
                                        AddRoleFeeByActivityOfDay(activitys, salaryData, role, costCenter, resultDictionary);
                                    }
                                    else
                                    {
                                        AddRoleFeeByActivity(activitys, salaryData, role, costCenter, resultDictionary);
                                    }
                                }
                            }
						}
					}
				}
			}

			return resultDictionary;
		}

		private static void AddRoleFeeByActivityOfDay(IGrouping<Date,ts_DataActivity> activityDay, ts_DataSalaryLevelData salaryData, ts_DataRole role, ts_DataCostCenter costCenter, Dictionary<ts_DataActivity, List<NotCastedFeeItem>> resultDictionary)
		{
            List<ts_DataActivity> tempActivyList = activityDay.ToList();
			// Only rules that are valid for the date, have an ActivityCount and are not cover fees
			// take part. They are tried in the order of FeeRules.
			foreach (FeeRule feeRule in salaryData.FeeRuleSettings.FeeRules.Where(n => n.CheckDateRules(activityDay.Key) && n.ActivityCount.HasValue && !n.IsCoverFee))
			{
				List<ts_DataActivity> acts = tempActivyList.Where(n => feeRule.ContainsActivityType(n.ActivityType)).ToList();
				// A rule applies when the number of matching activities equals ActivityCount, or
				// when ActivityCount is -1 and at least one activity matches. For example, a count
				// of 2 with three matches is skipped, while -1 with three matches applies.
				if (acts.Count() != feeRule.ActivityCount && (acts.Count <= 0 || feeRule.ActivityCount != -1))
				{
					continue;
				}

                int actMinutes = 0;
                if (acts.Count > 0)
                {
					// Minutes are taken from the first matched activity only, or are 0 when
					// nothing matched.
					actMinutes = (int)acts[0].Period.GetTimeSpan().TotalMinutes;
				}
				// The fee is booked on the first activity of the whole day group, not necessarily
				// on a matched one.
				AddNotCastFeeItem(CastFeeManager.CalculateFee(feeRule, salaryData.FeeRuleSettings.UseMaskTimes, new[] { role }, actMinutes), role, activityDay.First(), costCenter, resultDictionary);

				// Matched activities are removed so that later rules cannot count them again.
				foreach (ts_DataActivity activity in acts)
				{
					tempActivyList.Remove(activity);
				}
			}
		}

		private static void AddRoleFeeByActivity(IGrouping<Date, ts_DataActivity> activityDay, ts_DataSalaryLevelData salaryData, ts_DataRole role, ts_DataCostCenter costCenter, Dictionary<ts_DataActivity, List<NotCastedFeeItem>> resultDictionary)
		{
			foreach (ts_DataActivity activity in activityDay)
			{
				// Each activity gets its own fee rule, chosen by the day and its activity type,
				// and the fee is based on that activity's own length in minutes.
				FeeRule feeRule = CastFeeManager.GetFeeRule(salaryData, activityDay.Key, activity.ActivityType, false, () => CastFeeManager.GetMinutes(salaryData.FeeRuleSettings.UseMaskTimes, activity, new[] { role }));
				if (feeRule != null)
				{
					AddNotCastFeeItem(CastFeeManager.CalculateFee(feeRule, salaryData.FeeRuleSettings.UseMaskTimes, new[] { role },(int)activity.Period.GetTimeSpan().TotalMinutes), role, activity, costCenter, resultDictionary);
				}
			}
		}

		private static void AddRoleBonus(IGrouping<Date, ts_DataActivity> activityDay, ts_DataRole role, ts_DataCostCenter costCenter, Dictionary<ts_DataActivity, List<NotCastedFeeItem>> resultDictionary)
		{
			foreach (ts_DataActivity activity in activityDay)
			{
				// Adds up the BonusValue of every role bonus whose activity rule passes; bonuses
				// without a value are ignored. A sum of 0 adds nothing, because AddNotCastFeeItem
				// drops fees that are not positive.
				AddNotCastFeeItem(role.Bonus.Where(n => n.FeeRuleSettings.CheckActivityRule(activity) && n.BonusValue != null).Sum(n => n.BonusValue.Value), role, activity, costCenter, resultDictionary);
			}
		}

		/// <summary>
		/// Zufall matches any person. Mann and Frau require the salutation's IsMale to be true or
		/// false respectively, and any other combination returns false.
		/// </summary>
		private static bool MaleCheck(ts_DataProductionBonus n, ts_DataPerson person)
		{
			if (n.IsMale == ts_DataBodyMeasure.tsGender.Zufall)
			{
				return true;
			}
			if (n.IsMale == ts_DataBodyMeasure.tsGender.Mann && person.DataAnrede.IsMale == true)
			{
				return true;
			}
			if (n.IsMale == ts_DataBodyMeasure.tsGender.Frau &&  person.DataAnrede.IsMale == false)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// Only positive fees are stored. The fee is multiplied by the role's PersonCount, so 120
		/// with a PersonCount of 3 gives 360. Performances are booked as Vorstellung and everything
		/// else as Probe.
		/// </summary>
		private static void AddNotCastFeeItem(double fee, ts_DataRole role, ts_DataActivity activity, ts_DataCostCenter costCenter, Dictionary<ts_DataActivity, List<NotCastedFeeItem>> resultDictionary)
		{
            if (fee > 0.0)
            {
				NotCastedFeeItem item = new NotCastedFeeItem(role) { CostType = activity.ActivityType.IsPerformance ? MaturityCostType.Vorstellung : MaturityCostType.Probe, Fee = fee * role.PersonCount, CostCenter = costCenter };
				// Items for the same activity, from different roles or groups, are appended to one
				// list; the first item creates the list.
				if (resultDictionary.TryGetValue(activity, out var items))
				{
					items.Add(item);
				}
				else
				{
					resultDictionary.Add(activity, new List<NotCastedFeeItem>(32) { item });
				}
            }
		}


	}

	
}
