/*
 * Manages productions of the artistic dispo: it builds the per-role cast overview of a production
 * for a season, saves productions (optionally creating a matching cost unit), validates titles and
 * uniqueness, copies productions, basic casts and seasonal fees between seasons, recalculates
 * activity casts when a role's person changes, and derives roles from work versions. Data is read
 * and written through the shared ts_evt.aktConnection and the ts_evt.DataCache, user dialogs go
 * through m_messageService, and creating or deleting casts is handed to m_castService. Several
 * methods return ICheckObjects instead of acting at once; the caller applies them later, and for
 * season deletion the attached PerformApply handler does the actual deleting. Order matters in the
 * copy paths: a copied production is saved before field data that points to it is created, and in
 * UpdateCastData every problem cast is removed from the returned new casts.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Dispo.Productions {
	[UsedImplicitly]
	public partial class ProductionManager : IProductionManager {
		/// <summary>
		/// Passed to the private GetProductionCasts as the understudy position count; it keeps its
		/// default of 0 until a caller sets it.
		/// </summary>
		public int FirstStudyCastRank { get; set; }

		/// <summary>
		/// Static, so it is shared by all instances and reset to Module.ArtisticModuls by every
		/// constructor call.
		/// </summary>
		public static IList<ts_Module> AcceptedModules { get; private set; }

		private readonly IMessageService m_messageService;
		private readonly ICastService m_castService;


		/// <summary>
		/// Only the message and cast services are kept in fields.
		/// </summary>
		public ProductionManager(IMessageService messageService, ICastService castService,
			IActivityViewService activityViewService, ISecurityService securityService) {
			m_messageService = messageService;
			m_castService = castService;
			AcceptedModules = Module.ArtisticModuls;
		}

		/// <summary>
		/// Returns the next free sort position after the highest position below 1000. The highest
		/// such position is rounded down to a multiple of ten and 10 is added: positions 5, 23 and
		/// 1200 give 23, then 20, then 30. With no position below 1000, defaultVal is returned
		/// unchanged.
		/// </summary>
		public int GetNewPos(IEnumerable<ProductionCast> prodCasts, int defaultVal) {
			// ToList materializes the filtered sequence so that Any and Max do not filter the
			// input twice.
			prodCasts = prodCasts.Where(pc => pc.Position < 1000).ToList();

			if (! prodCasts.Any()) {
				return defaultVal;
			}

			return ((prodCasts.Max(pc => pc.Position) / 10) * 10) + 10;
		}

		/// <summary>
		/// Loads the roles of one production for the given owner groups and season, with their
		/// qualifications, season data and position infos, and turns them into the cast overview.
		/// groups may be null, as the two-argument overload passes it.
		/// </summary>
		public IEnumerable<ProductionCast> GetProductionCasts(ts_DataSeason season, ts_DataProduction production,
			IEnumerable<ts_DataOwnerGroup> groups, bool filterBySeason = false) {
			var filter = new RoleFilter {
				                            Productions = new[] { production }, Owners = groups, Season = season,
				                            WithTechnicalCountDownDemandRows = false, FilterBySeason = filterBySeason
			                            };

			ts_evt.DataCache.AddDataClass(production);

			var rc = new ts_DataRole_C(ts_evt.aktConnection, filter);

			// These three loads fill the roles before casts are built from them.
			rc.LoadQualifications();
			rc.LoadRoleSeasons();
			rc.LoadRolePositionInfos();
			// The role collection is passed as the IList of roles, and FirstStudyCastRank is
			// passed as the understudy positions.
			return GetProductionCasts(season, rc, FirstStudyCastRank);
		}

		/// <summary>
		/// Builds one ordered block of ProductionCast entries per role: existing basic casts first,
		/// then a placeholder for every slot number from 1 to PersonCount that no entry has as
		/// CastSort, the block sorted by CastSort. The role's PersonCount may be changed in memory
		/// here but is not saved.
		/// </summary>
		private IEnumerable<ProductionCast> GetProductionCasts(ts_DataSeason season,
			IList<ts_DataRole> roles, int understudyPositions) {
			var productionCasts = new List<ProductionCast>();
			// Basic casts for all roles in the season are loaded in one collection, and persons
			// are loaded before grouping by role.
			var dc = new ts_DataBasicCast_C(ts_evt.aktConnection,
				new BasicCastFilter { Roles = roles, Season = season }, null);
			dc.LoadPersons(null);
			foreach (BasicCastsByRole role in BasicCastsByRole.GetRoleCastIgnoreSeason(roles, dc, understudyPositions)) {
				var prodCastsForRole = role.BasicCastsByRoleGroupPosition.Select(cast =>
					new ProductionCast(role.Role, cast, season)).ToList();
				// Holds the highest GroupPosition among the role's casts, or 0 when the role has
				// none.
				int minSort = prodCastsForRole.Count > 0 ? prodCastsForRole.Max(n => n.Cast.GroupPosition) : 0;
				// Locked roles keep their PersonCount, even 0, which then yields no placeholders.
				// Unlocked roles grow to cover the highest group position and never drop below 1.
				// Example: PersonCount 2 with a cast at GroupPosition 4 becomes 4.
				if (! role.Role.IsLocked) {
					if (minSort > role.Role.PersonCount) {
						role.Role.PersonCount = minSort;
					}

					if (role.Role.PersonCount < 1) {
						role.Role.PersonCount = 1;
					}
				}

				// Example: with PersonCount 3 and existing entries whose CastSort values are 1 and
				// 3, one placeholder with slot 2 is added.
				for (int i = 1; i <= role.Role.PersonCount; i++) {
					if (! prodCastsForRole.Exists(n => n.CastSort == i)) {
						prodCastsForRole.Add(new ProductionCast(role.Role, i, season, understudyPositions));
					}
				}

				productionCasts.AddRange(prodCastsForRole.OrderBy(n => n.CastSort));
			}

			return productionCasts;
		}

		/// <summary>
		/// Uses no owner-group restriction and no season filtering.
		/// </summary>
		public IEnumerable<ProductionCast> GetProductionCasts(ts_DataSeason season, ts_DataProduction production) {
			return GetProductionCasts(season, production, null, false);
		}


		/// <summary>
		/// Returns the current user's groups whose owner group is among groups and whose permission
		/// area matches; the Where is deferred, so it is evaluated on each enumeration.
		/// </summary>
		public IEnumerable<ts_DataPermission> GetUserGroups(IEnumerable<ts_DataOwnerGroup> groups, ts_DataPermission.ts_PermissionArea rightArea) {
			return ts_evt.Security.User.UserGroups.Where(ug => ug.OwnerGroup.EqualsAny(groups) && ug.PermissionArea == rightArea);
		}

		/// <summary>
		/// Inactive productions are always excluded. A null season leaves the season filter unset,
		/// so productions of all seasons are returned.
		/// </summary>
		public IList<ts_DataProduction> GetProductions(ts_DataSeason season) {
			var filter = new ProductionFilter { WithInactive = false };
			if (season != null) {
				filter.Season = season;
			}

			return new ts_DataProduction_C(ts_evt.aktConnection, filter, null);
		}

		/// <summary>
		/// Uses the non-silent path, so failures are shown to the user and only the success flag is
		/// returned.
		/// </summary>
		public bool SaveProduction(ts_DataProduction production) {
			return SaveProduction(production, false).Success;
		}

		/// <summary>
		/// In silent mode SaveProd is called without any dialog and its exceptions reach the
		/// caller. Otherwise a failed result is shown as a warning with its message appended, and
		/// an exception is shown as an error and turned into a failed result.
		/// </summary>
		public OperationResult SaveProduction(ts_DataProduction production, bool silent) {
			if (silent) {
				return SaveProd(production);
			}

			try {
				var res = SaveProd(production);
				if (! res.Success) {
					m_messageService.ShowWarning(Resources.ProductionManager_SaveProduction_WarningMessage.AddLine(res.Message));
				}

				return res;
			} catch (Exception ex) {
				m_messageService.ShowError(Resources.ProductionManager_SaveProduction_ErrorMessage, ex);
				return OperationResult.Failed(ex.Message);
			}
		}

		/// <summary>
		/// Refuses to save a production that ProductionExists reports as a duplicate, saves it, and
		/// for a newly created production may also create a cost unit numbered by the production
		/// id.
		/// </summary>
		private OperationResult SaveProd(ts_DataProduction production) {
			string ret;

			if (ts_DataProduction_C.ProductionExists(ts_evt.aktConnection, production)) {
				// Only an Identifier equal to the empty string selects the message without
				// description; any other value is formatted into the message together with the
				// title.
				if (production.Identifier == string.Empty) {
					ret = string.Format(Resources.ProductionManager_SaveProd_SameTitleEmptyDescription_Message, production.Title);
				} else {
					ret = string.Format(Resources.ProductionManager_SaveProd_SameTitleSameDescription_Message, production.Title, production.Identifier);
				}

				return OperationResult.Failed(ret);
			}

			// Read before Save, so the cost-unit step below still knows whether this call created
			// the production.
			bool isNew = production.IsNew;

			if (! production.Save(out ret)) {
				return OperationResult.Failed(ret);
			}

			// A cost unit is created only for a newly saved production, only when the global
			// setting CostUnitSettings/CostUnitNoFromProductionId is true, and only when the user
			// has write right on cost units.
			if (isNew && GetCostUnitNoCreateSettingValue() &&
				ts_DataCostUnit_C.GetRight() ==
				SQLRight.Write)
			{
				var cu = new ts_DataCostUnit_C(ts_evt.aktConnection, - 1).GetNew();
				// The production is already saved, so ProductionId is set; the invariant culture
				// keeps the number free of culture-specific formatting, e.g. 1234 becomes "1234".
				cu.Number = production.ProductionId.ToString(CultureInfo.InvariantCulture);
				cu.CostUnitType = ts_DataCostUnit.CostUnitTypes.Production;
				cu.BuildTitleByProduction(production);
				// If the cost unit fails to save, the production stays saved but the result
				// reports the failure.
				if (! cu.Save(out ret)) {
					return OperationResult.Failed(ret);
				}

				// The production is linked only after the cost unit has been saved.
				cu.AddProduction(production);
			}

			return OperationResult.Succeeded();
		}

		private bool GetCostUnitNoCreateSettingValue() {
			return ts_DataSetting_C.GetGlobalSetting<bool>("CostUnitSettings", "CostUnitNoFromProductionId");
		}


		/// <summary>
		/// Returns an unsaved new production. Without an owner, the user's default group for the
		/// Produktion area among the artistic modules is used; null is returned when the user has
		/// none. A null season falls back to the current user's season for today, and if that is
		/// also null the production gets no season.
		/// </summary>
		public ts_DataProduction CreateNewProduction(ts_DataSeason season, ts_DataOwnerGroup owner = null) {
			if (owner == null) {
				var userGroupModule = ts_evt.Security.User.GetDefaultGroup(ts_DataPermission.ts_PermissionArea.Produktion, Module.ArtisticModuls, null);
				if (userGroupModule == null) {
					return null;
				}


				owner = userGroupModule;
			}

			if (season == null) {
				season = ts_DataSeason_C.GetSeasonOfCurrentUserFromDate(DateTime.Today);
			}

			var production = ts_evt.DataCache.GetDataNew<ts_DataProduction_C, ts_DataProduction>();
			production.OwnerGroup = owner;

			if (season != null) {
				// The season is added with onlyRehearsal set to false.
				production.ProductionSeasons.Add(season, false);
			}

			return production;
		}


		/// <summary>
		/// Adds a season entry to the production's season list. Price, seating plan and capacity
		/// offset are taken over only when copy is set and a source entry exists. The entry is not
		/// saved here; callers save it.
		/// </summary>
		private ts_DataProductionInSeason AddSeasonToProduction(ts_DataSeason season, ts_DataProductionInSeason productionSeason,
			bool copy, ts_DataProduction production, bool onlyRehearsal) {
			ts_DataProductionInSeason newProdSaison = production.ProductionSeasons.Add(season, onlyRehearsal);
			if (copy && productionSeason != null) {
				newProdSaison.Price = productionSeason.Price;
				newProdSaison.SeatingPlan = productionSeason.SeatingPlan;
				newProdSaison.CapacityOffset = productionSeason.CapacityOffset;
			}

			return newProdSaison;
		}

		/// <summary>
		/// Only builds the checks that deleting the season entry needs; the caller applies them.
		/// </summary>
		public IList<ICheckObjects> DeleteProdSeason(ts_DataProductionInSeason prodSeason, ts_DataProduction production) {
			return GetProductionSeasonDeleteCheck(prodSeason);
		}

		/// <summary>
		/// Returns an empty list when the production has no activities in the season's period.
		/// Otherwise it returns one check listing each activity as a warning, whose apply handler
		/// deletes them.
		/// </summary>
		[NotNull]
		private IList<ICheckObjects> GetProductionSeasonDeleteCheck(ts_DataProductionInSeason prodSeason) {
			var checks = new List<ICheckObjects>();

			var activities = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter { Period = prodSeason.Season.Period, Production = prodSeason.Production });
			if (activities.Count > 0) {
				var check = new CheckObject<IList<ts_DataActivity>>(activities, string.Format(Resources.ProductionManager_GetProductionSeasonDeleteCheckActivityCount, activities.Count), false, activities.Select(a => new Message(MessageType.Warning, true, a.ToString())).ToList());
				check.PerformApply += activitiesCheck_PerformApply;
				checks.Add(check);
			}

			return checks;
		}

		/// <summary>
		/// Deletes every activity of the check. The &amp;= operator on bool does not short-circuit,
		/// so later activities are still deleted after a failed one; the result is false if any
		/// delete failed.
		/// </summary>
		private bool activitiesCheck_PerformApply(object sender, PerformActionEventArgs<IList<ts_DataActivity>> e) {
			bool returnValue = true;

			e.Data.ForEach(a => returnValue &= a.Delete());

			return returnValue;
		}


		/// <summary>
		/// A time-flow entry without a ChildProductionId counts as success and is not deleted.
		/// Otherwise the stored procedure removes the child production's casts from the parent
		/// first, and only then is the entry itself deleted.
		/// </summary>
		public bool DeleteProductionPart(ts_DataProductionTimeFlow productionPart) {
			if (! productionPart.ChildProductionId.HasValue) {
				return true;
			}

			ts_evt.aktConnection.PerformExecuteProcedureScalar("DeleteCastFromProductionPart",
				new SqlParameter("@ParentProductionId", productionPart.ProductionId),
				new SqlParameter("@ProductionPartId", productionPart.ChildProductionId));

			return productionPart.Delete();
		}


		/// <summary>
		/// Deletes every time-flow entry of the production, then sets ProductionParts to null.
		/// </summary>
		public bool DeleteProductionParts(ts_DataProduction production) {
			bool ret = DeleteProductionParts(production.ProductionTimeFlows);
			production.ProductionParts = null;
			return ret;
		}

		private bool DeleteProductionParts(IEnumerable<ts_DataProductionTimeFlow> productionParts) {
			// The non-short-circuit & makes every part be processed even after one fails; the
			// result is true only if all succeed.
			return productionParts.Aggregate(true, (current, prodPart) => current & DeleteProductionPart(prodPart));
		}


		/// <summary>
		/// Collects personBefore's casts in the role for the activities in the period, keeps only
		/// those with CastOrderIndex equal to sortNo, and returns the cast service's delete checks
		/// for them.
		/// </summary>
		public IEnumerable<ICheckObjects> DeleteCastData(ts_DataRole role, ts_DataPerson personBefore, DatePeriod updatePeriod, int sortNo) {
			IList<ts_DataActivity> activities = GetActivities(role, updatePeriod);

			IList<ts_DataCast> castsToDelete = new ts_DataCast_C(ts_evt.aktConnection,
				new CastFilter { Activities = activities, Role = role, Person = personBefore }, null);
			castsToDelete = castsToDelete.Where(c => c.CastOrderIndex == sortNo).ToList();

			return m_castService.DeleteCast(castsToDelete, null, true, false);
		}



		/// <summary>
		/// All validation errors are shown in one information dialog, one per line.
		/// </summary>
		public bool ValidateProductionUniqueWithDialog(string title, string prodDescription, int id) {
			ValidationResult validationResult = ValidateProductionUnique(title, prodDescription, id);

			if (validationResult.IsValid) {
				return true;
			}

			m_messageService.ShowInformation(validationResult.ValidationErrors.JoinToString(Environment.NewLine));
			return false;
		}

		/// <summary>
		/// Counts other productions (ProductionId different from id, so a production never
		/// conflicts with itself) with the same title and identifier. The description is trimmed
		/// and null is treated as empty, and ISNULL makes a stored NULL identifier equal to an
		/// empty one. Example: description " A " is compared as "A".
		/// </summary>
		public ValidationResult ValidateProductionUnique(string title, [CanBeNull] string prodDescription, int id) {
			prodDescription = prodDescription?.Trim();
			var anzProds = ts_evt.aktConnection.PerformExecuteScalar<int>($@"
				SELECT COUNT(*) FROM Productions WHERE ProductionId <> {id} AND (
						Title = {TsDBA.MakeSQLString(title)} AND ISNULL(Identifier, '') = {TsDBA.MakeSQLString(prodDescription ?? string.Empty)})");

			if (anzProds != 0) {
				string msg = String.IsNullOrEmpty(prodDescription)
					? Resources.ProductionAllreadyExistsWithNoIdentifier
					: Resources.ProductionAllreadyExists;

				// The conflicting productions are reloaded by exact title and identifier, and
				// their season names, joined by ", ", are formatted into the message together with
				// title and description.
				string seasons = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter { ExactTitle = title, Identifier = prodDescription }).SelectMany(m => m.Seasons).JoinToString(", ", true, s => s.Name);

				var error = string.Format(msg, title, prodDescription, seasons);

				var results = new List<string> { error };
				return ValidationResult.Failed(results);
			}

			return ValidationResult.Succeeded();
		}

		/// <summary>
		/// Only for roles whose role type has IsSoli set: looks in the role-type master data for a
		/// type of the role owner's module whose Name or ShortName matches the role name via
		/// EqualsAnyIC, excluding the current type. Returns null when none matches.
		/// </summary>
		[CanBeNull]
		public ts_DataRoleType CheckRoleTypeByName(ProductionCast prodCast) {
			if (! prodCast.Role.RoleType.IsSoli) {
				return null;
			}

			var newRoleType = ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>()
				.FirstOrDefault(n => n.Module == prodCast.Role.OwnerGroup.Modul
					&& prodCast.RoleName.EqualsAnyIC(n.Name, n.ShortName) && n != prodCast.Role.RoleType);
			if (newRoleType == prodCast.Role.RoleType) {
				return null;
			}

			return newRoleType;
		}

		/// <summary>
		/// True when any of the seven template values of the role type differs from the cast's
		/// value, or when the role type has a qualification that none of the role's qualifications
		/// has.
		/// </summary>
		public bool HasOtherDefaults(ProductionCast prodCast, ts_DataRoleType roleType) {
			if (prodCast.PlacardPosition != roleType.Sort1
				|| prodCast.LepoPosition != roleType.Sort2
				|| prodCast.IsProductionTeam != roleType.IsProductionTeam
				|| prodCast.AutoCast != roleType.TemplateAutoCast
				|| prodCast.Print != roleType.PrintStyle
				|| prodCast.JourneyGroup != roleType.TemplateJourneyGroup
				|| prodCast.CalculationSalaryLevel != roleType.CalculationSalaryLevel) {
				return true;
			}

			// A role type without a qualification never triggers this check.
			if (roleType.Qualification != null && prodCast.Role.Qualifications.All(n => n.Qualification != roleType.Qualification)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Shows a warning and returns false when the title is null or empty.
		/// </summary>
		public bool ValidateProductionTitleFilled(ts_DataProduction production) {
			bool ret = ! string.IsNullOrEmpty(production.Title);

			if (! ret) {
				m_messageService.ShowWarning(Resources.ProductionTitleEmpty);
			}

			return ret;
		}

		/// <summary>
		/// Shows a warning and returns false when the original title is null or empty.
		/// </summary>
		public bool ValidateProductionOriginalTitleFilled(ts_DataProduction production) {
			bool ret = ! string.IsNullOrEmpty(production.OriginalTitle);

			if (! ret) {
				m_messageService.ShowWarning(Resources.ProductionOriginalTitleFilled);
			}

			return ret;
		}

		/// <summary>
		/// Unpacks production and season from the source season entry.
		/// </summary>
		private bool CopyBasicCast(ts_DataProductionInSeason from, ts_DataSeason to, IList<ts_DataOwnerGroup> groups, bool copyCast, bool copyFees, bool onlyWithContractInTargetSeason) {
			return CopyBasicCast(from.Production, from.Season, to, groups, copyCast, copyFees, onlyWithContractInTargetSeason);
		}

		/// <summary>
		/// Returns false without copying when seasonFrom is not among the production's seasons;
		/// otherwise returns true regardless of how the copies turn out. Only roles of this
		/// production on which the user has at least write permission are copied, basic casts
		/// before fees.
		/// </summary>
		public bool CopyBasicCast(ts_DataProduction productionFrom, ts_DataSeason seasonFrom,
			ts_DataSeason to, IList<ts_DataOwnerGroup> groups, bool copyCast, bool copyFees,
			bool onlyWithContractInTargetSeason) {
			if (productionFrom.Seasons.All(s => s != seasonFrom)) {
				return false;
			}

			var roleFilter = new RoleFilter { Production = productionFrom, Owners = groups };
			var roles = new ts_DataRole_C(ts_evt.aktConnection, roleFilter);
			roles.LoadRoleSeasons();
			var rolesToCopy = roles.Where(n => n.ProductionId == productionFrom.ProductionId && n.Permission >= SQLRight.Write).ToList();


			if (copyCast) {
				CopyBasicCast(productionFrom, seasonFrom, to, onlyWithContractInTargetSeason, rolesToCopy);
			}

			if (copyFees) {
				CopyFees(productionFrom, seasonFrom, to, rolesToCopy);
			}
			return true;
		}

		/// <summary>
		/// If the target season already has role-season data, the user is asked, and declining
		/// leaves everything unchanged. Otherwise all target entries are deleted before copying, so
		/// a role whose copy fails or is locked ends up with no target entry.
		/// </summary>
		private void CopyFees(ts_DataProduction productionFrom, ts_DataSeason seasonFrom, ts_DataSeason to, List<ts_DataRole> roles) {
			var seasonFees = new ts_DataRole_Season_C(ts_evt.aktConnection, roles, to);
			if (seasonFees.Count > 0) {
				var res = m_messageService.AskYesNoWarning(string.Format(Resources.ProductionManager_CopyBasicCast_SeaonInformations, to, productionFrom, seasonFrom));
				if (res != MessageServiceResult.Yes) {
					return;
				}
			}

			foreach (ts_DataRole_Season feeData in seasonFees) {
				feeData.Delete();
			}

			string errorString = string.Empty;
			foreach (ts_DataRole role in roles) {
				var fromSeasonFee = role.GetRoleSeason(seasonFrom, false);
				if (fromSeasonFee == null) {
					continue;
				}

				// Locked source entries are not copied; their role short names are collected and
				// shown in the warning at the end.
				if (fromSeasonFee.IsLocked) {
					errorString = errorString.Add(role.ShortName,", ");
					continue;
				}

				var newSeasonFee = CopyRoleSeason(fromSeasonFee, to);
				string saveErrorString;
				if (! newSeasonFee.Save(out saveErrorString)) {
					errorString = errorString.Add(saveErrorString,", ");
				}
			}

			// Locked roles and save errors are reported together in one warning.
			if (errorString != string.Empty) {
				m_messageService.ShowWarning(errorString, Resources.ProductionManager_CopyBasicCast_PermissionDeniedCaption);
			}
		}

		/// <summary>
		/// Loads target-season basic casts for understudy positions 1 to 4. Casts whose period
		/// equals the target period are replaced after confirmation. Roles with a loaded cast in
		/// any other period are taken out of the copy, so their data is kept.
		/// </summary>
		private void CopyBasicCast(ts_DataProduction productionFrom, ts_DataSeason seasonFrom, ts_DataSeason to,
			bool onlyWithContractInTargetSeason, List<ts_DataRole> roles) {
			List<ts_DataRole> rolesToCopyBasicCast = roles.ToList();
			var basicCasts =
				new ts_DataBasicCast_C(ts_evt.aktConnection,
					new BasicCastFilter {
						Roles = rolesToCopyBasicCast,
						Season = to, FromUnderstudyPosition = 1, UpToUnderstudyPosition = 4,
					});

			if (basicCasts.Count(n => n.Period == to.DatePeriod) > 0) {
				// The copy stops if any loaded target cast lacks write permission.
				if (basicCasts.Any(n => n.Permission != SQLRight.Write)) {
					m_messageService.ShowWarning(Resources.ProductionManager_CopyBasicCast_BasicCastWithoutWritePermission);
					return;
				}

				var ret = m_messageService.AskYesNoWarning(
					string.Format(Resources.ProductionManager_CopyBasicCast_AlreadyBasicCastsInSeasonTo, to, productionFrom,
						seasonFrom));
				if (ret != MessageServiceResult.Yes)
					return;
			}

			// Runs only after the confirmation above, or when no cast matched the target period.
			foreach (ts_DataBasicCast cast in basicCasts) {
				if (cast.Period == to.DatePeriod) {
					cast.Delete();
				} else {
					rolesToCopyBasicCast.Remove(cast.Role);
				}
			}

			// Source casts are loaded only for the roles still in the list, with persons, so that
			// contracts can be checked.
			var oldCast = new ts_DataBasicCast_C(ts_evt.aktConnection,
				new BasicCastFilter {
					Roles = rolesToCopyBasicCast,
					Season = seasonFrom, FromUnderstudyPosition = 1, UpToUnderstudyPosition = 4,
				});

			oldCast.LoadPersons(null);
			foreach (var origCast in oldCast) {
				if (onlyWithContractInTargetSeason) {
					// With the flag set, a person without a contract overlapping the target period
					// is skipped.
					if (origCast.Person.Contracts.All(c => ! c.Period.OverlapsWith(to.Period))) {
						continue;
					}
				}

				string err;
				// Each save failure is shown as its own warning, and copying continues with the
				// next cast.
				if (! CopyCast(origCast, to).Save(out err)) {
					m_messageService.ShowWarning(err);
				}
			}
		}

		/// <summary>
		/// Creates and saves a new production in toSeason with copied basic values, details and
		/// non-empty field data, copies roles of the given modules, and optionally copies costs.
		/// Returns an empty list when CreateNewProduction finds no owner group. The returned list
		/// holds the new production and, with costs, the new cost entries.
		/// </summary>
		public IEnumerable<ts_DataClass> CopyProduction(ts_DataProduction fromProduction, ts_DataSeason toSeason,
			string newProduction, string newTitle, IEnumerable<ts_Module> modulesToCopy, bool withCosts) {
			var returnList = new List<ts_DataClass>();

			var toProduction = CreateNewProduction(toSeason);
			if (toProduction == null) {
				return returnList;
			}

			CopyProductionBasicValues(fromProduction, toProduction, newProduction, newTitle);
			CopyProductionDetails(fromProduction.StueckeDetails, toProduction.StueckeDetails);

			// Saved before the field data is created, so the field data refers to a stored
			// production.
			toProduction.Save();

			foreach (ts_DataProductionFieldData productionFieldData in fromProduction.ProductionFields) {
				if (! string.IsNullOrEmpty(productionFieldData.TextValue)) {
					var migratedData = ts_evt.DataCache.GetDataNew<ts_DataProductionFieldData_C, ts_DataProductionFieldData>();
					migratedData.ProductionFieldType = productionFieldData.ProductionFieldType;
					migratedData.Production = toProduction;
					migratedData.TextValue = productionFieldData.TextValue;
					migratedData.Save();
					toProduction.ProductionFields.Add(migratedData);
				}
			}

			// New roles are added to toProduction.Roles; the list returned by CopyRoles is not
			// added here.
			returnList.Add(toProduction);

			CopyRoles(fromProduction, toProduction, modulesToCopy);

			// Cost entries get toSeason.Start as their calculation date.
			if (withCosts) {
				returnList.AddRange(CopyCosts(fromProduction, toProduction, toSeason.Start));
			}

			return returnList;
		}

		/// <summary>
		/// InactiveDate is cleared, so the copy is active, and the source owner group replaces the
		/// default owner set by CreateNewProduction. Identifier takes newProduction and Title takes
		/// newTitle.
		/// </summary>
		private static void CopyProductionBasicValues(ts_DataProduction fromProduction,
			ts_DataProduction toProduction, string newProduction, string newTitle) {
			toProduction.InactiveDate = null;
			toProduction.DefaultPerformanceStartTime = fromProduction.DefaultPerformanceStartTime;
			toProduction.DefaultPerformanceDuration = fromProduction.DefaultPerformanceDuration;
			toProduction.Genre = fromProduction.Genre;
			toProduction.OwnerGroup = fromProduction.OwnerGroup;
			toProduction.Identifier = newProduction;
			toProduction.DailyScheduleRehearsalSectionId = fromProduction.DailyScheduleRehearsalSectionId;
			toProduction.Originaltitle = fromProduction.Originaltitle;
			toProduction.Title = newTitle;
			toProduction.WorkVersion = fromProduction.WorkVersion;
		}

		private static void CopyProductionDetails(ts_DataProductionDetails fromProdDetails,
			ts_DataProductionDetails toProdDetails) {
			toProdDetails.LanguageCode = fromProdDetails.LanguageCode;
			toProdDetails.WebPublishSoli = fromProdDetails.WebPublishSoli;
			toProdDetails.WebPublishTeam = fromProdDetails.WebPublishTeam;
			toProdDetails.PublicEndTime = fromProdDetails.PublicEndTime;
			toProdDetails.PublicStartTime = fromProdDetails.PublicStartTime;
			toProdDetails.TextInsteadOfEndTime = fromProdDetails.TextInsteadOfEndTime;
			toProdDetails.WebPublish = fromProdDetails.WebPublish;
		}

		/// <summary>
		/// Copies only roles whose owner group's module is in modulesToCopy and returns the new
		/// roles.
		/// </summary>
		[NotNull]
		private IEnumerable<ts_DataClass> CopyRoles(ts_DataProduction fromProduction, ts_DataProduction toProduction,
			IEnumerable<ts_Module> modulesToCopy) {
			IEnumerable<ts_DataRole> rolesToCopy =
				fromProduction.Roles.Where(r => modulesToCopy.Contains(r.OwnerGroup.Modul));
			var dataClasses = new List<ts_DataClass>();
			foreach (var role in rolesToCopy) {
				ts_DataRole newRole = CopyRole(role, toProduction);
				toProduction.Roles.Add(newRole);
				dataClasses.Add(newRole);
			}

			return dataClasses;
		}

		/// <summary>
		/// Returns an unsaved basic cast for the same role and person whose period is the whole
		/// target season; callers save it.
		/// </summary>
		public ts_DataBasicCast CopyCast(ts_DataBasicCast originalBasicCast,
			ts_DataSeason season) {
			var basicCast = ts_evt.DataCache.GetDataNew<ts_DataBasicCast_C, ts_DataBasicCast>();
			basicCast.Role = originalBasicCast.Role;
			basicCast.Period = season.DatePeriod;
			basicCast.IsSecret = originalBasicCast.IsSecret;
			basicCast.Note = originalBasicCast.Note;
			basicCast.Person = originalBasicCast.Person;
			basicCast.GroupPosition = originalBasicCast.GroupPosition;
			basicCast.UnderstudyPosition = originalBasicCast.UnderstudyPosition;
			return basicCast;
		}

		/// <summary>
		/// Returns an unsaved copy of the role's fee data for the target season, pointing to the
		/// same role; callers save it.
		/// </summary>
		[NotNull]
		public ts_DataRole_Season CopyRoleSeason(ts_DataRole_Season originalRoleSeason, ts_DataSeason targetSeason) {
			var roleSeason = ts_evt.DataCache.GetDataNew<ts_DataRole_Season_C, ts_DataRole_Season>();
			roleSeason.Season = targetSeason;
			roleSeason.Role = originalRoleSeason.Role;
			roleSeason.IsSecret = originalRoleSeason.IsSecret;
			roleSeason.RoleNotNeeded = originalRoleSeason.RoleNotNeeded;
			roleSeason.EnsembleCount = originalRoleSeason.EnsembleCount;
			roleSeason.Fee = originalRoleSeason.Fee;
			roleSeason.TravelFeeFlat = originalRoleSeason.TravelFeeFlat;
			roleSeason.FeeNote = originalRoleSeason.FeeNote;
			roleSeason.Note = originalRoleSeason.Note;
			roleSeason.OvernightFeeFlat = originalRoleSeason.OvernightFeeFlat;
			roleSeason.RehearsalFeeFlat = originalRoleSeason.RehearsalFeeFlat;
			roleSeason.OvernightFeePerformance = originalRoleSeason.OvernightFeePerformance;
			roleSeason.TravelFeePerformance = originalRoleSeason.TravelFeePerformance;
			return roleSeason;
		}

		/// <summary>
		/// Copies only costs that have an End value; each copy gets the given date as calculation
		/// date. Save is not called here.
		/// </summary>
		private IEnumerable<ts_DataClass> CopyCosts(ts_DataProduction fromProduction, ts_DataProduction toProduction, DateTime date) {
			var dataClasses = new List<ts_DataClass>();
			foreach (var productionCost in fromProduction.Costs.Where(n => n.End.HasValue)) {
				var cost = ts_evt.DataCache.GetDataNew<ts_DataProductionCosts_C, ts_DataProductionCosts>();
				cost.Cost = productionCost.Cost;
				cost.Production = toProduction;
				cost.CalculationDate = date;
				toProduction.Costs.Add(cost);
				dataClasses.Add(cost);
			}

			return dataClasses;
		}

		/// <summary>
		/// Sets person as cast in the role for all activities in the period at order sortNo.
		/// newCasts receives only the new casts without overlap or save problems, and the returned
		/// checks describe the others. personBefore is the person being replaced and may be null.
		/// </summary>
		public IEnumerable<ICheckObjects> UpdateCastData(ts_DataRole role, ts_DataPerson person,
			[CanBeNull] ts_DataPerson personBefore, DatePeriod updatePeriod, out IList<ts_DataCast> newCasts, int sortNo) {
			bool ignoreManualCastSetting = GetManualCastSetting();
			IList<ts_DataActivity> activities = GetActivities(role, updatePeriod);
			newCasts = new List<ts_DataCast>(activities.Count);
			IList<ts_DataCast> castsInPeriod = new ts_DataCast_C(ts_evt.aktConnection,
				new CastFilter { Activities = activities, Role = role }, null);
			// Only casts at the same order position are compared.
			castsInPeriod = castsInPeriod.Where(c => c.CastOrderIndex == sortNo).ToList();

			foreach (ts_DataActivity activity in activities) {
				ts_DataCast existingCast = castsInPeriod.FirstOrDefault(c => c.ActivityId == activity.ActivityId && c.RoleId == role.RoleId);
				if (existingCast != null) {
					// An activity already cast with person is skipped. When the setting is on, an
					// existing cast whose person differs from personBefore is also kept.
					// Activities without an existing cast always get a new cast.
					if (person == existingCast.Person || (ignoreManualCastSetting && existingCast.Person != personBefore)) {
						continue;
					}
				}

				ts_DataCast cast = m_castService.CreateNewCast(activity, role, person, sortNo);
				newCasts.Add(cast);
			}

			// When the setting is off and a previous person is known, personBefore's casts of this
			// role in the period at other activities with the same sortNo also get a new cast for
			// person. All those loaded casts are added to castsInPeriod so the overlap check below
			// sees them.
			if (!ignoreManualCastSetting && personBefore != null) {
				IList<ts_DataCast>  allBeforeCasts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter {
					ExcludeActivityIds =  activities.Select(n => n.ActivityId),
					Role = role,
					Person = personBefore,
					Period = updatePeriod.ToDate_DateTimePeriod()
				});
				foreach (ts_DataCast cast in allBeforeCasts.Where(c => c.CastOrderIndex == sortNo)) {
					var newCast = m_castService.CreateNewCast(cast.Activity, role, person, sortNo);
					newCasts.Add(newCast);
				}
				castsInPeriod.AddRange(allBeforeCasts);
			}


			// Overlap problems are merged with casts the cast service reports as unsavable. A cast
			// with both kinds of problem gets both message lists; one that is only unsavable gets
			// a null alternative cast.
			Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>> dicOverlappingProblems = GetOverlappingProblems(personBefore, newCasts, castsInPeriod);
			foreach (KeyValuePair<ts_DataCast, IList<Message>> unsaveableCast in m_castService.GetUnsavableCasts(newCasts, null, true, true)) {
				Tuple<ts_DataCast, IList<Message>> illegalCast;
				if (!dicOverlappingProblems.TryGetValue(unsaveableCast.Key, out illegalCast)) {
					dicOverlappingProblems.Add(unsaveableCast.Key, new Tuple<ts_DataCast, IList<Message>>(null, unsaveableCast.Value));
				} else {
					illegalCast.Item2.AddRange(unsaveableCast.Value);
				}
			}

			// Every cast with any problem is removed from newCasts.
			newCasts = newCasts.Except(dicOverlappingProblems.Select(uc => uc.Key)).ToList();

			// Each problem cast is labelled with its start in general short format, the activity
			// type short name and the stage short name.
			return m_castService.GetCheckObjects(dicOverlappingProblems, castItem => $"{castItem.Start:g} {castItem.Activity.ActivityType.ShortName} ({castItem.Activity.Stage.ShortName})", personBefore);
		}

		private bool GetManualCastSetting() {
			return DispoTools.IgnoreManualCasts;
		}

		/// <summary>
		/// For each new cast, finds casts of the same role and activity with another person.
		/// Overlaps by personBefore give an information message and become the alternative cast;
		/// other persons give a warning. Example: overlaps by personBefore A and by B keep A as
		/// alternative and only A's information. Overlaps by B and C only give one error, with B
		/// kept as alternative cast.
		/// </summary>
		private static Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>> GetOverlappingProblems(
			ts_DataPerson personBefore, IEnumerable<ts_DataCast> newCasts, IEnumerable<ts_DataCast> casts) {
			var dicOverlappingProblems = new Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>>();
			// ToList enumerates the casts once, not once per new cast.
			var castLookup = casts.ToList();
			foreach (ts_DataCast cast in newCasts) {
				List<ts_DataCast> overlappingCasts = castLookup.Where(c => c.RoleId == cast.RoleId && c.PersonId != cast.PersonId && c.ActivityId == cast.ActivityId).ToList();
				if (overlappingCasts.Count <= 0) {
					continue;
				}

				var containsKey = false;
				IList<Message> messages;
				Tuple<ts_DataCast, IList<Message>> messageTupel;
				if (!dicOverlappingProblems.TryGetValue(cast, out messageTupel)) {
					messages = new List<Message>();
					messageTupel = new Tuple<ts_DataCast, IList<Message>>(null, messages);
				} else {
					containsKey = true;
					messages = messageTupel.Item2;
				}

				var allToDelete = true;
				int alternativeCastCount = 0;
				var alternativeCastSet = false;
				foreach (ts_DataCast overlappingCast in overlappingCasts) {
					if (overlappingCast.Person == personBefore) {
						allToDelete = false;
						// The first overlap by personBefore replaces an alternative taken earlier
						// from another person.
						if (messageTupel.Item1 == null || !alternativeCastSet) {
							messageTupel = new Tuple<ts_DataCast, IList<Message>>(overlappingCast, messageTupel.Item2);
							alternativeCastSet = true;
						}

						messages.Add(new Message(MessageType.Information, true, Resources.ChangeBasicCastChangeOK));
					} else {
						if (messageTupel.Item1 == null) {
							messageTupel = new Tuple<ts_DataCast, IList<Message>>(overlappingCast, messageTupel.Item2);
						}

						messages.Add(new Message(MessageType.Warning, true, string.Format(Resources.ChangeBasicCastAlternateCast, cast.Activity.ActivityType.ShortName, overlappingCast.Person.ToString("T"))));
						alternativeCastCount ++;
					}
				}

				if (!allToDelete) {
					// A new list is assigned, so the tuple built below holds only the information
					// messages.
					messages = messages.Where(m => m.Type == MessageType.Information).ToList();
				} else if (alternativeCastCount > 1) {
					// zu viele alternative Castings
					messages.Clear();
					messages.Add(new Message(MessageType.Error, false, string.Format(Resources.ChangeBasicCastMultiAlternate,cast.Activity.ActivityType.Name)));
				}
				messageTupel = new Tuple<ts_DataCast, IList<Message>>(messageTupel.Item1, messages);
				if (containsKey) {
					dicOverlappingProblems.Remove(cast); // ohne remove gibt es eine runtime exception
				}
				dicOverlappingProblems.Add(cast, messageTupel);
			}

			return dicOverlappingProblems;
		}

		/// <summary>
		/// Reuses the production's entry for seasonTo or adds one, optionally copies basic cast and
		/// fees from copyFrom, optionally repeats this for child productions, and saves the parent
		/// entry last.
		/// </summary>
		public ts_DataProductionInSeason CreateNewProdSeason(
			ts_DataProductionInSeason copyFrom, ts_DataSeason seasonTo,
			bool copyBasicCast, bool copyRuleFee, bool copyBasicCastInChildProductions, bool copySeasonSettings, ts_DataProduction production, IList<ts_DataOwnerGroup> groups,
			bool onlyRehearsal, bool onlyWithContractInTargetSeason) {
			var newProdSeason = production.ProductionSeasons.FirstOrDefault(ps => ps.Season == seasonTo);
			if (newProdSeason == null) {
				newProdSeason = AddSeasonToProduction(seasonTo, copyFrom, copySeasonSettings, production, onlyRehearsal);
			}

			// The non-short-circuit & runs CopyBasicCast whenever copyFrom is given, even with
			// child copying off. Children are handled only when that copy returned true and
			// copyBasicCastInChildProductions is set, which also keeps copyFrom non-null inside
			// the loop.
			if ((copyFrom != null && CopyBasicCast(copyFrom, seasonTo, groups, copyBasicCast, copyRuleFee, onlyWithContractInTargetSeason)) & copyBasicCastInChildProductions) {
				foreach (var childProd in production.ProductionParts.Where(pp => pp.ChildProduction != production).Select(p => p.ChildProduction)) {
					// The child's season list is reloaded from the database before it is checked.
					childProd.ProductionSeasons = new ProductionSeasonList(childProd, new ts_DataProductionInSeason_C(ts_evt.aktConnection, new []{childProd}).ToList());
					if (childProd.ProductionSeasons.All(ps => ps.Season != seasonTo || ps.Production != childProd)) {
						var copyFromChildProduction = childProd.ProductionSeasons.FirstOrDefault(ps => ps.Season == copyFrom.Season && ps.Production == childProd);
						// A child without an entry for the source season is skipped entirely,
						// including its basic cast.
						if (copyFromChildProduction == null) {
							continue;
						}

						AddSeasonToProduction(seasonTo, copyFromChildProduction, copySeasonSettings, childProd, onlyRehearsal).Save();
					}

					CopyBasicCast(childProd, copyFrom.Season, seasonTo, groups, copyBasicCast, copyRuleFee, onlyWithContractInTargetSeason);
				}
			}

			newProdSeason.Save();

			return newProdSeason;
		}

		/// <summary>
		/// Asks only for a production that is new or changed; null or unchanged productions return
		/// Yes without a dialog.
		/// </summary>
		public MessageServiceResult AskToSave([CanBeNull] ts_DataProduction production) {
			if (production != null) {
				if (production.IsNew || production.IsDirty) {
					return m_messageService.AskYesNoQuestion(string.Format(Resources.ProductionManager_AskToSaveChanges, production));
				}
			}

			return MessageServiceResult.Yes;
		}

		/// <summary>
		/// Loads only performance activities of this production; a null period uses
		/// ts_DateTime.BaseDatePeriod, and parent and child productions are not included.
		/// </summary>
		public static IList<ts_DataActivity> GetPerformances(ts_DataProduction production, Zeitraum? period) {
			var performanceFilter = new ActivityFilter {
				                                           Production = production,
				                                           Period = period ?? ts_DateTime.BaseDatePeriod,
				                                           BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Performances,
				                                           IncludeParentChildProductions = false
			                                           };
			return new ts_DataActivity_C(ts_evt.aktConnection, performanceFilter);
		}

		#region TemplateProductions

		/// <summary>
		/// Links each named work role outside the MusicProduction module to exactly one production
		/// role: first by the role's module and the exact name, and only when that finds none, by
		/// production roles whose name contains the work role's name. If either step leaves other
		/// than one role, the work role is skipped; a matched role is saved.
		/// </summary>
		public void AssignCastRolesFromWorks(ts_DataProduction production, ts_DataWorkVersion workVersion) {
			foreach (var role in workVersion.Roles.Where(n => n.RoleType.Module != ts_Module.MusicProduction && ! string.IsNullOrEmpty(n.Name))) {
				var roleInProduction =
					production.Roles.Where(n => n.OwnerGroup.Modul == role.RoleType.Module && n.Name == role.Name).ToList();
				if ((roleInProduction.Count > 1) || (roleInProduction.Count == 0)) {
					if (roleInProduction.Count == 0) {
						roleInProduction = production.Roles.Where(n => n.Name.Contains(role.Name)).ToList();
					}

					if ((roleInProduction.Count == 0) || (roleInProduction.Count > 1)) {
						continue;
					}
				}

				CopyRoleAttributes(role, roleInProduction[0]);
				roleInProduction[0].Save();
			}
		}

		/// <summary>
		/// Unlinks every role tied to the old work version; only the production is saved, not each
		/// role.
		/// </summary>
		public void CancelAssignmentsCastRolesFromWork(ts_DataProduction production, ts_DataWorkVersion oldWorkVersion) {
			foreach (var role in production.Roles) {
				if (role.WorkVersionRole != null && role.WorkVersionRole.WorkVersionId == oldWorkVersion.WorkVersionId) {
					role.WorkVersionRole = null;
				}
			}
			production.Save();
		}

		/// <summary>
		/// Links the role to the work role and adds each work-role qualification the role does not
		/// yet have by QualificationId; existing qualifications are never removed.
		/// </summary>
		private static void CopyRoleAttributes(ts_DataWorkVersionRole sourceRole, ts_DataRole targetRole) {
			targetRole.WorkVersionRole = sourceRole;
			foreach (var quali in sourceRole.Qualifications.Select(n => n.Qualification)) {
				var foundQuali = targetRole.Qualifications.FirstOrDefault(n => n.QualificationId == quali.QualificationId);
				if (foundQuali == null) {
					targetRole.Qualifications.Add(quali);
				}
			}
		}

		private partial class WorkRole {
			public ts_DataWorkVersionRole WorkVersionRole { get; set; }
			public bool Required { get; set; }
			public string Name { get; }
			public int Count { get; set; }
			public int Sort { get; }
			[CanBeNull]
			public ts_DataRole Role { get; }
			[NotNull]
			public ts_DataRoleType RoleCategory { get; }
			[NotNull]
			public IList<ts_DataQualification> Qualifications { get; }
			private string m_qualificationString;

			/// <summary>
			/// Computed once and cached. Ordering by id gives the same string for the same set in
			/// any order; later changes to Qualifications do not update it.
			/// </summary>
			[NotNull]
			public string QualificationString => m_qualificationString
				?? (m_qualificationString = Qualifications.OrderBy(q => q.QualificationId).JoinIdString(n1 => n1.QualificationId));
		}

		/// <summary>
		/// Starts from the production's existing roles in the owner's module, and otherwise from
		/// the work version's or template time flows' work versions. Roles with the same role type
		/// and qualification string are merged into one entry.
		/// </summary>
		private void AddRoles(ts_DataProduction production, ts_DataOwnerGroup owner) {
			var roleResource = new RoleFilter { Production = production, Modul = owner.Modul };
			var roles = new ts_DataRole_C(ts_evt.aktConnection, roleResource);
			var ruleList = roles.Select(n => new WorkRole(n)).ToList();

			IEnumerable<ts_DataWorkVersion> workVersions;
			if (production.WorkVersion != null) {
				workVersions = new[] { production.WorkVersion };
			} else {
				// Templateproduction
				workVersions = production.ProductionTimeFlows.Where(n => n.WorkVersion != null).Select(n => n.WorkVersion);
			}

			foreach (var workVersion in workVersions) {
				// With no roles yet, the first work version's roles of the module seed the list as
				// they are.
				if (ruleList.Count == 0) {
					ruleList = workVersion.Roles.Where(n => n.RoleType.Module == owner.Modul).Select(n => new WorkRole(n)).ToList();
				} else {
					foreach (var role in workVersion.Roles.Where(n => n.RoleType.Module == owner.Modul)) {
						var qs = role.Qualifications
								.OrderBy(q => q.QualificationId)
								.JoinIdString(n => n.QualificationId);
						var foundRole = ruleList.FirstOrDefault(n => n.RoleCategory == role.RoleType && n.QualificationString == qs);
						if (foundRole == null) {
							ruleList.Add(new WorkRole(role));
						} else {
							// A match is marked required and keeps the larger count: an entry with
							// Count 2 matched by a work role with Count 3 becomes 3.
							foundRole.Required = true;
							if (foundRole.Count < role.Count) {
								foundRole.Count = role.Count;
							}
						}
					}
				}
			}

			AddRoles(production, owner, ruleList);
		}

		/// <summary>
		/// Creates and saves a role for each entry without an existing role, sets the PersonCount
		/// of existing roles and saves them, then warns about entries not marked as required.
		/// </summary>
		private void AddRoles([NotNull] ts_DataProduction production, [NotNull] ts_DataOwnerGroup owner, List<WorkRole> ruleList) {
			foreach (var workRole in ruleList) {
				if (workRole.Role == null) {
					var role = ts_evt.DataCache.GetDataNew<ts_DataRole_C, ts_DataRole>();
					role.Production = production;
					role.Pos = workRole.Sort;
					role.RoleType = workRole.RoleCategory;
					role.PersonCount = workRole.Count;
					role.Name = workRole.Name;
					role.OwnerGroup = owner;
					role.WorkVersionRole = workRole.WorkVersionRole;
					foreach (var quali in workRole.Qualifications) {
						role.Qualifications.Add(quali);
					}
					role.Save();
				} else {
					workRole.Role.PersonCount = workRole.Count;
					workRole.Role.Save();
				}
			}

			// The warning lists their names, one per line.
			var unused = ruleList.Where(n => ! n.Required).ToList();
			if (unused.Count > 0) {
				m_messageService.ShowWarning(string.Format(Resources.ProductionManager_UnusedRolesMessage,
					unused.JoinToString("\n", n => n.Name)));
			}
		}

		#endregion
	}

}
