/*
 * Serves the orchestra duty roster: it adds, edits, deletes and lists casts, which link a
 * contract's person to a role on an activity, and builds the department schedule grid. Write
 * rights come from OrchesterDepartmentPermissionHelper. Most methods resolve the caller from the
 * current HTTP context at call time. GetScheduleData takes the work areas from
 * GetFilteredWorkAreas, which reads GetWorkareaFilter. It then builds one
 * DepartmentTimePlanManager and flattens its day columns, per-contract cells, formula results and
 * work-area needs into a DepartmentScheduleData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Jalbeno.Chor;
using Jalbeno.Collective;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.Interfaces;
using Jalbeno.Data;
using Jalbeno.Data.CommandLogging;
using Jalbeno.Data.Exceptions;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.Data.Users;
using Jalbeno.Data.WCF;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.WCF.MasterDataService.Implementations;
using TimePlanDayColumn = Jalbeno.ApiServer.Orchestra.DayColumnSet;
using TimePlanCell = Jalbeno.ApiServer.Orchestra.CellData;
using UserDataServices = Jalbeno.WCF.MasterDataService.Implementations.UserDataServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using LazyCache;

namespace Jalbeno.ApiServer.Orchestra
{
    public class OrchestraPlanningService
    {
        /// <summary>
        /// Read only by GetDepartmentsUserCanReadOrWrite; every other lookup goes through TsDb, the
        /// collection classes or the data cache.
        /// </summary>
        private readonly JalbenoContext _context;

        /// <summary>
        /// Supplies the caller's CanProduce group ids and permission types for the department list
        /// and the work-area filter.
        /// </summary>
        private readonly UserPermissions _permissions;

        /// <summary>
        /// Chooses the cast status for new casts in AddCast and is handed to
        /// DepartmentTimePlanManager for the schedule.
        /// </summary>
        private readonly ICastService _castService;

        private readonly IHttpContextAccessor _httpContextAccessor;

        private readonly IColorService _colorService;

        private readonly IActivityDepartmentInformationService _activityDepartmentInformationService;

        /// <summary>
        /// The duplicate check runs before the permission check, so a duplicate yields
        /// BadRequestException even for a caller without write rights. Nothing is stored until the
        /// final Save.
        /// </summary>
        public void AddCast(int activityId, int contractId, EditableCastProperties properties)
		{
			ts_DataUser userFromHttpRequest = GetUserFromHttpRequest();
			ts_DataActivity activity = TsDb.GetActivity(activityId);
			ts_DataContract contract = TsDb.GetContract(contractId);
			ts_DataRole role = TsDb.GetRole(properties.RoleId);
			// Duplicates are matched by person, not by contract. If the activity already casts
			// PersonId 12 in RoleId 5, any contract of person 12 asking for role 5 is rejected,
			// while role 6 passes.
			if (activity.Cast.Any((ts_DataCast c) => c.RoleId == properties.RoleId && c.PersonId == contract.PersonId))
			{
				throw new BadRequestException("Person already casted in that role");
			}
			// Item1 allows writing at all. Item2 selects the cast status: without it the cast gets
			// the restricted scheduler status. Item1 is required to pass this check.
			var writePermission = OrchesterDepartmentPermissionHelper.HasDutyRosterWritePermission(userFromHttpRequest, contract, activity.Date2);
			if (!writePermission.Item1)
			{
				throw new ForbiddenException("Not allowed");
			}
			// The new cast starts from the activity and the loaded role. UpdateCastProperties
			// later sets RoleId again from the same request value.
			ts_DataCast cast = new ts_DataCast_C(ts_evt.aktConnection).GetNew(activity, role);
			if (!writePermission.Item2)
			{
				cast.CastStatus = _castService.GetOrchestraCastStatusForRestrictedScheduler();
			}
			else
			{
				cast.CastStatus = _castService.GetOrchestraCastStatusForScheduler();
			}
			cast.Person = contract.Person;
			cast.Contract = contract;
			UpdateCastProperties(cast, userFromHttpRequest, properties);
			cast.Save();
		}

		/// <summary>
		/// Mirrors the checks in AddCast but returns false instead of throwing. As in AddCast,
		/// only Item1 counts.
		/// </summary>
		public bool CanAddCast(int activityId, int contractId, int roleId)
		{
			ts_DataUser userFromHttpRequest = GetUserFromHttpRequest();
			ts_DataActivity activity = TsDb.GetActivity(activityId);
			ts_DataContract contract = TsDb.GetContract(contractId);
			TsDb.GetRole(roleId);
			if (activity.Cast.Any((ts_DataCast c) => c.RoleId == roleId && c.PersonId == contract.PersonId))
			{
				return false;
			}
			if (!OrchesterDepartmentPermissionHelper.HasDutyRosterWritePermission(userFromHttpRequest, contract, activity.Date2).Item1)
			{
				return false;
			}
			return true;
		}

        public void DeleteCast(int castId, ts_DataUser context)
		{
			// The check happens before the cast is loaded for deletion, so a refused id throws
			// ForbiddenException naming that id and nothing is deleted.
			if (!CanDeleteCast(castId, context))
			{
				throw new ForbiddenException($"You are not allowed to delete this cast {castId}");
			}
			ts_DataCast cast = TsDb.GetCast(castId);
			cast.Delete();
		}

		/// <summary>
		/// Uses the same UserCanDeleteCast test, against the cast's own contract, that GetCastById
		/// and GetCast use to grant write access.
		/// </summary>
		public bool CanDeleteCast(int castId, ts_DataUser context)
		{
			ts_DataCast cast = TsDb.GetCast(castId);
			if (!OrchesterDepartmentPermissionHelper.UserCanDeleteCast(GetUserFromHttpRequest(), cast.Contract, cast))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies every editable field unconditionally, so a null Note or CreditableValue in the
		/// request overwrites the stored value. It does not save; AddCast and EditCast call Save
		/// afterwards.
		/// </summary>
		private void UpdateCastProperties(ts_DataCast cast, ts_DataUser user, EditableCastProperties request)
		{
			cast.UserContext = user;
			cast.RoleId = request.RoleId;
			cast.Note = request.Note;
			cast.CastOrderIndex = request.CastOrderIndex;
			cast.IsReplacement = request.IsReplacement;
			cast.IsCover = request.IsCover;
			cast.IsCanceled = request.IsCanceled;
			cast.CreditableValue = request.CreditableValue;
		}

        /// <summary>
        /// Only the Item1 write right is required. The cast status is left unchanged.
        /// ContractId.Value throws InvalidOperationException for a cast without a contract.
        /// </summary>
        public void EditCast(EditCastRequest request)
		{
			ts_DataUser userFromHttpRequest = GetUserFromHttpRequest();
			ts_DataCast cast = TsDb.GetCast(request.CastId);
			ts_DataActivity activity = TsDb.GetActivity(cast.ActivityId);
			ts_DataContract contract = TsDb.GetContract(cast.ContractId.Value);
			if (!OrchesterDepartmentPermissionHelper.HasDutyRosterWritePermission(userFromHttpRequest, contract, activity.Date2).Item1)
			{
				throw new ForbiddenException("Not allowed");
			}
			UpdateCastProperties(cast, userFromHttpRequest, request.Properties);
			cast.Save();
		}

        public WithPermissions<ts_DataCast> GetCastById(int castId)
        {
            var ctx = GetUserFromHttpRequest();
            var cast = TsDb.GetCast(castId);

            // Write access is granted exactly when the caller may delete the cast; otherwise the
            // cast comes back read-only.
            return new WithPermissions<ts_DataCast>(
                OrchesterDepartmentPermissionHelper.UserCanDeleteCast(ctx, cast.Contract, cast)
                    ? ReadWritePermission.Write
                    : ReadWritePermission.Read,
                cast
            );
        }


		/// <summary>
		/// The contract department is resolved eagerly and throws NotFoundException first. The
		/// query itself is deferred, so filtering and permission checks run each time the result is
		/// enumerated.
		/// </summary>
		public IEnumerable<WithPermissions<ts_DataCast>> GetCast(int activityId, int contractId)
		{
			ts_DataUser user = GetUserFromHttpRequest();
			ts_DataActivity activity = TsDb.GetActivity(activityId);
			ts_DataContract contract = TsDb.GetContract(contractId);
			ts_DataContractDepartment contractDepartment = GetContractDepartment(contract, activity);
			ts_DataDepartment department = contractDepartment.WorkArea.Department;
			// The filter brings in covers and canceled casts for the contract's person. Casts with
			// no contract or with this contract are kept. A canceled cast is dropped when its
			// creditable value is 0 or less; a null CreditableValue falls back to the department's
			// shift count. Example: canceled with null value and shift count 2 is kept; canceled
			// with value 0 is dropped.
			return from c in new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(activity)
			{
				WithCover = true,
				WithCanceledCast = true,
				PersonIds = contract.PersonId.ToString()
			})
				where (!c.ContractId.HasValue || c.ContractId.Value == contractId)
				let creditableValue = ((c.CreditableValue.HasValue) ? c.CreditableValue.Value : _activityDepartmentInformationService.GetShiftCount(c.Activity, department))
				where !(c.IsCanceled && creditableValue <= 0.0)
				select c into v
				let writablePermission = OrchesterDepartmentPermissionHelper.UserCanDeleteCast(user, contract, v)
				select new WithPermissions<ts_DataCast>(readable: true, writablePermission, v);
		}

		/// <summary>
		/// Turns a missing contract department at the activity's Date2 into NotFoundException, so
		/// callers never receive null.
		/// </summary>
		private static ts_DataContractDepartment GetContractDepartment(ts_DataContract contract, ts_DataActivity activity)
		{
			ts_DataContractDepartment contractDepartment = contract.GetContractDepartment(activity.Date2);
			if (contractDepartment == null)
			{
				throw new NotFoundException("ContractDepartment not found or access denied");
			}
			return contractDepartment;
		}

		/// <summary>
		/// Same guard as the activity overload, but the department is resolved for a Zeitraum
		/// instead of a single date.
		/// </summary>
		private static ts_DataContractDepartment GetContractDepartment(ts_DataContract contract, Zeitraum zeitraum)
		{
			ts_DataContractDepartment contractDepartment = contract.GetContractDepartment(zeitraum);
			if (contractDepartment == null)
			{
				throw new NotFoundException("ContractDepartment not found or access denied");
			}
			return contractDepartment;
		}

        /// <summary>
        /// The caller is loaded by user id here, not through GetV4User. The contract-department
        /// check only guards existence; its result is discarded.
        /// </summary>
        public CastableRole[] GetCastableRoles(int contractId, int activityId)
		{
			var user = TsDb.GetUser(GetUserIdFromHttpRequest());
			ts_DataActivity activity = TsDb.GetActivity(activityId);
			ts_DataContract contract = TsDb.GetContract(contractId);
			if (contract.GetContractDepartment(activity.Date2) == null)
			{
				throw new NotFoundException("ContractDepartment not found or access denied");
			}
			// Candidate roles are narrowed by the person's qualifications. isQualified below
			// compares against contract.PersonQualifications, which is a separate source.
			IEnumerable<ts_DataQualification> quals = from q in contract.Person.Qualifications
				select q.Qualification;
			ts_DataRole_C roles = new ts_DataRole_C(ts_evt.aktConnection, new RoleFilter
			{
				Production = activity.Production,
				Season = activity.Season,
				Modul = ts_Module.OrchesterMitHrTimePlan,
				Qualifications = quals
			});
			IEnumerable<ts_DataQualification> contractQualifications = from q in contract.PersonQualifications
				select q.Qualification;

			// Depends only on caller, contract and date, so every returned role carries the same
			// flag.
			bool creationProhibited = !OrchesterDepartmentPermissionHelper.HasDutyRosterWritePermission(user, contract, activity.Date2).Item1;

			// A role with an empty QualificationSet counts as qualified. In a multi-part
			// production the name gets the part's title, e.g. "Cello / Part Two".
			return roles.Select((ts_DataRole r) => new CastableRole(roleId: r.RoleId, roleName: activity.Production.IsMultiPart ? (r.Name + " / " + r.Production.Title) : r.Name, isQualified: r.QualificationSet.Count == 0 || r.QualificationSet.Overlaps(contractQualifications), contractId: contractId, creationProhibited: creationProhibited)).ToArray();
		}

		public OrchestraPlanningService(JalbenoContext ctx, UserPermissions permissions, ICastService castService, IHttpContextAccessor httpContextAccessor, IColorService colorService, IActivityDepartmentInformationService activityDepartmentInformationService, IDocumentOutputService documentOutputService)
		{
			_context = ctx;
			_permissions = permissions;
			_castService = castService;
			_httpContextAccessor = httpContextAccessor;
			_colorService = colorService;
			_activityDepartmentInformationService = activityDepartmentInformationService;
		}

		/// <summary>
		/// A per-user global setting keyed by the user id as a string. The default is "0" and only
		/// the exact string "1" enables it.
		/// </summary>
		public bool GetProductionContractFilterEnabled()
		{
			int userIdFromHttpRequest = GetUserIdFromHttpRequest();
			return "1" == ts_DataSetting_C.GetGlobalSetting<string>("DepartmentSchedule", "ProductionContractFilterEnabled", userIdFromHttpRequest.ToString(), "0");
		}

        public DepartmentScheduleData GetScheduleData(
		DateOnlyPeriod dateOnlyPeriod,
		int departmentId,
		List<int> workareaIds)
		{
			// The end date is widened to TimeOnly.MaxValue so activities on the last day fall
			// inside the period.
			Period paramPeriod = new Period(dateOnlyPeriod.Start.ToDateTime(TimeOnly.MinValue), dateOnlyPeriod.End.ToDateTime(TimeOnly.MaxValue));
			ts_DataUser dom = GetUserFromHttpRequest();
			ts_DataDepartment department = TsDb.GetDepartment(departmentId);
			List<ts_DataWorkArea> filteredWorkAreas = GetFilteredWorkAreas(departmentId).ToList();
			// A null workareaIds means every work area in the caller's filter. Otherwise the
			// request is intersected with the filter: filter {3,4} and request {4,9} give {4}.
			IEnumerable<ts_DataWorkArea> paramWaList = workareaIds != null ? (from v in filteredWorkAreas
				where workareaIds.Contains(v.WorkAreaId)
				select v) : filteredWorkAreas;
			bool productionContractFilterEnabled = GetProductionContractFilterEnabled();
			CollectivDispositionSettings cds = new CollectivDispositionSettings
			{
				EnsembleCastDisplayStyle = EnsembleCastDisplayStyle.FullText
			};
			
			// Every later section reads this one manager, so columns, cells, formulas and needs
			// share the same period and work-area selection.
			DepartmentTimePlanManager UnusedDepartmentManager = new DepartmentTimePlanManager(
				department, _castService, new Zeitraum(paramPeriod.Start, paramPeriod.End),
				null, cds, paramWaList,
				productionContractFilterEnabled, false,
				false, true, 
				false, null, null, _colorService, activityDepartmentInformationService: _activityDepartmentInformationService);
			var (paramDepartment, allWorkareas) = OrchesterDepartmentPermissionHelper.GetDepartmentWithPermissions(dom, department);
			DepartmentScheduleData departmentScheduleData = new DepartmentScheduleData
            {
				Period = paramPeriod,
				Department = WithPermission.Map(paramDepartment, Mappings.ToSimpleDepartment),
				Workareas = allWorkareas.Select((WithPermissions<ts_DataWorkArea> v) => WithPermission.Map(v, Mappings.ToSimpleWorkarea)),
				WorkareasAndContracts = UnusedDepartmentManager.CastPerAuffManager.Contracts.Select(Mappings.ToDepartmentContractDto).GroupBy((DepartmentContractDto v) => v.WorkArea).Select(delegate (IGrouping<SimpleWorkArea, DepartmentContractDto> v)
				{
					// Single throws InvalidOperationException unless exactly one
					// permission-wrapped work area matches the group's id.
					WithPermissions<SimpleWorkArea> item = WithPermission.Map(allWorkareas.Single((WithPermissions<ts_DataWorkArea> wa) => wa.Value.WorkAreaId == v.Key.WorkAreaId), Mappings.ToSimpleWorkarea);
					return (Item1: item, Item2: v.ToList());
				}),
				DayColumns = UnusedDepartmentManager.DayCols.Select((DayColSet v) => new TimePlanDayColumn(v.Day, v.BackColor, v.Cols.Select((ActivityOrPeriodCol x, int i) => new ActivityOrPeriodColumn(x.FontStyleAndColor, x.Caption, (x.Activity == null) ? null : Mappings.ToDto(x.Activity, null), null, i == 0)).ToList())).ToList()
			};
			CastCountingFormulaModel data = new CastCountingFormulaModel
			{
				Period = UnusedDepartmentManager.Period,
				ContractsWithCasts = UnusedDepartmentManager.GetCastByContract(),
				Department = UnusedDepartmentManager.Department
			};
			IList<IFormulaConfiguration> formulaConfigurations = UnusedDepartmentManager.Department.FormulaConfigurations;
			List<(ContractDataDto, Formula, FormulaResult)> formulaResults = new List<(ContractDataDto, Formula, FormulaResult)>();
			foreach (IFormulaConfiguration configuration in formulaConfigurations)
			{
				// Each formula is reset and then calculated over all contracts at once, before its
				// values are read per contract.
				configuration.Formula.Reset();
				configuration.Formula.Calculate(data, configuration.FormulaParameter);
				Formula formula = new Formula(configuration.Name, configuration.Key, configuration.Code);
				foreach (var contractCasts in data.ContractsWithCasts)
				{
					double value = Convert.ToDouble(configuration.Formula.GetValue(contractCasts.Key));
					BackAndForeColor format = configuration.Formula.GetFormat(contractCasts.Key, configuration.FormulaParameter);
					// Zero results are omitted. "#.##" drops a leading zero and trailing zeros:
					// 2.5 gives "2.5", 1.0 gives "1", 0.456 gives ".46".
					if (value != 0.0)
					{
						ContractDataDto contractDto = Mappings.ToContractDto(contractCasts.Key);
						FormulaResult formulaResult = new FormulaResult(value.ToString("#.##"), format);
						formulaResults.Add((contractDto, formula, formulaResult));
					}
				}
			}
			departmentScheduleData.FormulaResults = formulaResults;
			departmentScheduleData.Formulas = formulaConfigurations.Select((IFormulaConfiguration v) => new Formula(v.Name, v.Key, v.Code)).ToList();
			List<(int, int, CellData)> scheduledData = new List<(int, int, CellData)>();
			foreach (DayColSet dayCol in UnusedDepartmentManager.DayCols)
			{
				foreach (ActivityOrPeriodCol col in dayCol.Cols)
				{
					// Built only to reach the activity DTO that keys the cell below.
					ActivityOrPeriodColumn columnHead = new ActivityOrPeriodColumn(col.FontStyleAndColor, null, (col.Activity != null) ? Mappings.ToDto(col.Activity, null) : null, null, false);

					foreach (ts_DataContractDepartment auff in UnusedDepartmentManager.CastPerAuffManager.Contracts)
					{
						DepartmentContractDto contract = Mappings.ToDepartmentContractDto(auff);
						TsCellSettings tsCellSettings = UnusedDepartmentManager.CastTextFunction(col, auff, true);
						// Period columns with no activity get an empty cast list.
						var durch = (col.Activity == null)
							? new List<ts_DataCast>()
							: UnusedDepartmentManager.CastPerAuffManager.GetCastWithCanceled(col.Activity, auff.Contract.Person);
						var castList = durch?.Select(Mappings.ToCastDto) ?? Array.Empty<CastDto>();
						foreach (var cast in castList)
						{
							departmentScheduleData.AddCast(castList);
						}

						FontStyle fontStyle = tsCellSettings.CellStyle.FontStyle;
						Color backColor = tsCellSettings.CellStyle.BackColor;
						Color foreColor = tsCellSettings.CellStyle.ForeColor;
						// A null cell text becomes an empty list, so the client always receives a
						// list.
						CellData cellData = new CellData(tsCellSettings.Text?.ToList() ?? new List<FormattedText>(), backColor, foreColor, fontStyle, tsCellSettings.HasAbsenceInfo, tsCellSettings.HasNoContract);
						// Cells of columns without an activity are computed but not added, so only
						// activity columns appear in ScheduledData.
						if (columnHead.ActivityDto != null)
						{
							scheduledData.Add((columnHead.ActivityDto.ActivityId, contract.ContractId, cellData));
						}
					}
				}
			}
			departmentScheduleData.ScheduledData = scheduledData;
			// Each entry pairs the key's two ids with the target count and text from the
			// dictionary value. It also carries the current cast sum that GetActivityWorkAreaSum
			// returns for the same pair.
			departmentScheduleData.WorkAreaNeeds = UnusedDepartmentManager.WorkAreaNeedsDict.Select(delegate (KeyValuePair<(int, int), (int, string)> pair)
			{
				int activtityWorkAreaCastSum = UnusedDepartmentManager.CastPerAuffManager.GetActivityWorkAreaSum(pair.Key.Item1, pair.Key.Item2);
				var result = new WorkAreaTargetAndCurrentAssignedRolesSums(pair.Key.Item1, pair.Key.Item2, pair.Value.Item1, activtityWorkAreaCastSum, pair.Value.Item2);
				return (Item1: pair.Key.Item1, Item2: pair.Key.Item2, 
					result
					);
			}).ToList();
			return departmentScheduleData;
		}

		public async Task<List<SimpleDepartment>> GetDepartmentsUserCanReadOrWrite()
        {
            // Keeps departments whose owner group belongs to the OrchesterMitHrTimePlan module and
            // is among the caller's CanProduce groups. The enums are compared as ints.
            return await _context.Departments
                .Where(n => (int)n.OwnerGroup.Modul == (int)ts_Module.OrchesterMitHrTimePlan
                    && _permissions.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.CanProduce).Contains(n.OwnerGroupId))
                .Select(n => new SimpleDepartment(n.DepartmentId, n.Name))
                .ToListAsync();
		}

        /// <summary>
        /// Gives only the id; GetUserFromHttpRequest returns the user object through a different
        /// extension.
        /// </summary>
        private int GetUserIdFromHttpRequest()
        {
            return _httpContextAccessor.HttpContext.GetUserId();
        }

        private ts_DataUser GetUserFromHttpRequest()
        {
            return _httpContextAccessor.HttpContext.GetV4User();
        }

        private IEnumerable<ts_DataWorkArea> GetFilteredWorkAreas(int departmentId)
        {
            // GetWorkareaFilter marks every item selected, so this keeps all of them. A caller
            // without CanProduce permission gets an empty filter and therefore no work areas.
            var strings = GetWorkareaFilter(departmentId).Where(f => f.IsSelected).Select(f => f.WorkAreaId).ToArray();
            return ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataWorkArea_C, ts_DataWorkArea>(strings);
        }


        public WorkAreaFilterItem[] GetWorkareaFilter(int departmentId)
        {
            ts_DataUser user = TsDb.GetUser(GetUserIdFromHttpRequest());
            ts_DataDepartment department = TsDb.GetDepartment(departmentId);
            // An Undefined permission type on the owner group means the caller sees no instrument
            // groups at all.
            if (_permissions.GetPermissionType(ts_DataPermission.ts_PermissionArea.CanProduce, department.OwnerGroupId) == UserPermissions.PermissionType.Undefined)
            {
                return Array.Empty<WorkAreaFilterItem>();
            }

            // Manageable instrument groups are ordered by Sort, then by Name, and are all
            // preselected.
            return OrchesterDepartmentPermissionHelper.GetManageableInstrumentGroups(user, department)
                .OrderBy(i => i.Sort)
                .ThenBy(i => i.Name)
                .Select(i => new WorkAreaFilterItem
                {
                    WorkAreaId = i.WorkAreaId, 
                    WorkAreaName = i.Name,
                    IsSelected = true
                })
                .ToArray();
        }

    }
}
