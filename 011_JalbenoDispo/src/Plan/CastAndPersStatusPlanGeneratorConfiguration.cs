/*
 * Decides which filter controls a cast and personnel-status plan shows, and turns that plan's
 * saved, name-based filter lists into resolved lookup objects inside a
 * CastAndPersStatusPlanGeneratorSettings instance. GetSettingsControlNames reads the plan's
 * CastAndPersStatusPlanSettings flags to build the control list. CreateNewSettings wraps the same
 * plan in a settings object and fills its settable properties through TreeViewHelper and the data
 * cache. The settings object keeps a reference to that plan and reads most flags and saved lists
 * from it on every access, so later changes to the plan's settings show through. Field mapping,
 * field lookup, condition types and filter summaries are not used here and return empty or null
 * results.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.Plan;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
	[UsedImplicitly]
	public class CastAndPersStatusPlanGeneratorConfiguration : IActivityBasedPlanGeneratorConfiguration
	{
		#region Fields

		/// <summary>
		/// Generator passed in by the constructor; GetBuilder hands back this same instance on
		/// every call.
		/// </summary>
		private readonly CastAndPersStatusPlanGenerator m_builder;

		#endregion

		#region Public Constructors

		public CastAndPersStatusPlanGeneratorConfiguration(CastAndPersStatusPlanGenerator builder)
		{
			m_builder = builder;
		}

		#endregion

		#region Implementation of IPlanGeneratorConfiguration<ts_DataActivityBasedPlanBase>

		public IDocumentBuilder<ts_DataActivityBasedPlanBase> GetBuilder()
		{
			return m_builder;
		}

		public string[] SettingsPages
		{
			get
			{
				// A new array is built on each read, so a caller that changes the returned array
				// does not affect later reads.
				return new string[]
				{
					"CastAndPersStatusPlanGeneralSettingsPage",
					"CastColumnsSettingsPage",
					"PersStatusColumnSettingsPage",
					"CastFilterSettingsPage",
					"PersStatusFilterSettingsPage",
					"GeneralFilterSettingsPage",
					"FontSetupPage",
					"PageSetupPage"
				};
			}
		}

		/// <summary>
		/// Plans of any other type give an empty array rather than an error. Names are added in the
		/// order of the checks below. Example: WithCast false, FilterPersstatusByProductions true,
		/// and ShowStageFilter, ShowProductionAndGenreFilter and ShowRoletypeFilter all true, with
		/// the other flags false, gives ["ActivityBasedProductionGenreSettings",
		/// "RoleTypeSettings"]. The stage control is left out because it needs WithCast.
		/// </summary>
		public string[] GetSettingsControlNames(ts_DataActivityBasedPlanBase plan)
		{
			var p = plan as ts_DataCastAndPersStatusPlan;

			if (p == null)
			{
				return Array.Empty<string>();
			}

			var names = new List<string>();

			// Activity type and stage controls are offered only when the plan includes cast.
			if (p.CastAndPersStatusPlanSettings.WithCast)
			{
				if (p.CastAndPersStatusPlanSettings.ShowActivityTypeFilter)
				{
					names.Add("ActivityTypeSettings");
				}

				if (p.CastAndPersStatusPlanSettings.ShowStageFilter)
				{
					names.Add("StageSettings");
				}
			}

			// Production/genre and role type controls are needed either for cast or when personnel
			// status is filtered by productions.
			if (p.CastAndPersStatusPlanSettings.WithCast || p.CastAndPersStatusPlanSettings.FilterPersstatusByProductions)
			{
				// production / genre
				if (p.CastAndPersStatusPlanSettings.ShowProductionAndGenreFilter)
				{
					names.Add("ActivityBasedProductionGenreSettings");
				}

				if (p.CastAndPersStatusPlanSettings.ShowRoletypeFilter)
				{
					names.Add("RoleTypeSettings");
				}
			}

			// The personnel-status type control needs both the personnel-status part of the plan
			// and its own show flag.
			if (p.CastAndPersStatusPlanSettings.WithPersStatus && p.CastAndPersStatusPlanSettings.ShowPersStatusTypeFilter)
			{
				names.Add("PersStatusTypeSettings");
			}

			if (p.CastAndPersStatusPlanSettings.ShowContactareaFilter)
			{
				names.Add("ContactAreaFilterSettings");
			}

			if (p.CastAndPersStatusPlanSettings.ShowDepartmentFilter)
			{
				names.Add("DepartmentSettings");
			}

			if (p.CastAndPersStatusPlanSettings.ShowPersonFilter)
			{
				names.Add("PersonSettings");
			}

			if (p.CastAndPersStatusPlanSettings.ShowContractTypeFilter)
			{
				names.Add("ContractSettings");
			}

			// The role control depends on OnlyProductionFilter as well as its show flag, so
			// ShowRoleFilter alone adds nothing.
			if (p.CastAndPersStatusPlanSettings.ShowRoleFilter && p.CastAndPersStatusPlanSettings.OnlyProductionFilter)
			{
				names.Add("RoleSettings");
			}

			// The activity control appears only when personnel status is filtered by productions
			// and also broken down by performance.
			if (p.CastAndPersStatusPlanSettings.PersStatusByProductionByPerformance && p.CastAndPersStatusPlanSettings.FilterPersstatusByProductions)
			{
				names.Add("ActivitySettings");
			}

			if (p.CastAndPersStatusPlanSettings.ShowCastStatusFilter)
			{
				names.Add("CastStatusSettings");
			}

			if (p.CastAndPersStatusPlanSettings.ShowRoleCategoryFilter)
			{
				names.Add("RoleCategorySettings");
			}

			return names.ToArray();
		}

		/// <summary>
		/// The plan exposes no named fields. FindField and GetConditionType below return null for
		/// any content path.
		/// </summary>
		public IDictionary<string, string> GetFieldNames()
		{
			return new Dictionary<string, string>(0);
		}

		[CanBeNull]
		public IConverterField FindField(string contentPath)
		{
			return null;
		}

		[CanBeNull]
		public Type GetConditionType(string contentPath)
		{
			return null;
		}

		/// <summary>
		/// Unlike GetSettingsControlNames, this uses a direct cast, so a plan of another type
		/// throws InvalidCastException. Production, ProductionSet, GenreCaption, Person, Role and
		/// Activity are not set here and keep their defaults.
		/// </summary>
		[CanBeNull]
		public object CreateNewSettings(ts_DataActivityBasedPlanBase plan, Zeitraum period)
		{
			var p = (ts_DataCastAndPersStatusPlan) plan;

			var settings = new CastAndPersStatusPlanGeneratorSettings(p)
			{
				Period = period,
				Stages = TreeViewHelper.GetStagesByNames(p.CastAndPersStatusPlanSettings.StageFilter),
				StageCaption = TreeViewHelper.GetStageCaption(p.CastAndPersStatusPlanSettings.StageFilter, true, DataClasses.Properties.Resources.TreeViewHelper_GetAllStageCaption)
			};

			// An empty activity type filter leaves ActivityTypes and StageReheasalTypes null,
			// while the caption is still built from the empty list. ActivityTypeFilter must be
			// non-null because its Count is read.
			settings.ActivityTypes = p.CastAndPersStatusPlanSettings.ActivityTypeFilter.Count == 0 ? null : TreeViewHelper.GetAuffTypesByNames(p.CastAndPersStatusPlanSettings.ActivityTypeFilter);
			settings.ActivityTypesCaption = TreeViewHelper.GetActivityTypesCaptions(p.CastAndPersStatusPlanSettings.ActivityTypeFilter);
			settings.StageReheasalTypes = p.CastAndPersStatusPlanSettings.ActivityTypeFilter.Count == 0 ? null : TreeViewHelper.GetStageRehearsalActivityTypes(p.CastAndPersStatusPlanSettings.ActivityTypeFilter);

			settings.Genres = TreeViewHelper.GetGenresByNames(p.CastAndPersStatusPlanSettings.GenreFilter);

			settings.RoleTypes = TreeViewHelper.GetRoleTypesByNames(p.CastAndPersStatusPlanSettings.RoletypeFilter);

			settings.ContactCategories = TreeViewHelper.GetContactCategoriesByNames(p.CastAndPersStatusPlanSettings.ContactCategoryFilter);
			settings.ContractTypes = TreeViewHelper.GetContractTypesByNames(p.CastAndPersStatusPlanSettings.ContractTypeFilter);
			// The same saved contract type names also decide whether persons without a contract
			// are included.
			settings.PersonsWithoutContract = TreeViewHelper.IncludesWithoutContractContractTypesByNames(p.CastAndPersStatusPlanSettings.ContractTypeFilter);

			// With no DepartmentFilter value, Department stays null and the cache is not queried.
			settings.Department = p.CastAndPersStatusPlanSettings.DepartmentFilter.HasValue ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(p.CastAndPersStatusPlanSettings.DepartmentFilter.Value) : null;

			settings.CastStatus = TreeViewHelper.GetCastStatusByNames(p.CastAndPersStatusPlanSettings.CastStatusFilter);
			settings.RoleCategories = TreeViewHelper.GetRoleCategoriesByNames(p.CastAndPersStatusPlanSettings.RoleCategoryFilter);

			// CastStatusFilter feeds two resolved lists: CastStatus above and CastContractStatus
			// here.
			settings.CastContractStatus = TreeViewHelper.GetCastContractStatusByNames(p.CastAndPersStatusPlanSettings.CastStatusFilter);

			settings.PersAbsenceStatusList = TreeViewHelper.GetPersAbsenceStatusListByNames(p.CastAndPersStatusPlanSettings.PersAbsenceStatusList);

			// One lookup returns both results as a tuple: Item1 holds the status types and Item2
			// holds the available status.
			var tAzAndAvailableStatusTypes = TreeViewHelper.GetPersStatusAndAvailableStatusTypesByNames(p.CastAndPersStatusPlanSettings.PersStatusTypeFilter);
			settings.PersStatusTypes = tAzAndAvailableStatusTypes.Item1;
			settings.AvailableStatus = tAzAndAvailableStatusTypes.Item2;

			return settings;
		}

		/// <summary>
		/// No per-column filter summary is produced; GetFilterSummary() below likewise returns an
		/// empty string.
		/// </summary>
		public string GetFilterSummary(ts_DataPlanColumn column)
		{
			return string.Empty;
		}

		#endregion

		#region Implementation of IPlanGeneratorConfiguration

		public string GetFilterSummary()
		{
			return string.Empty;
		}

		#endregion
	}

	/// <summary>
	/// Filter state for one plan run. Getter-only members read live from the wrapped plan's
	/// settings. Auto-properties hold resolved objects filled by CreateNewSettings or by callers.
	/// </summary>
	public class CastAndPersStatusPlanGeneratorSettings : IProductionGenreFilter, IPlanExcecutionFilter, IStageFilter, IActivityTypeFilter, IContactCategoryFilter, IContractTypeFilter, IPersonFilter, IRoleTypeFilter, IPersStatusTypeFilter, IDepartmentFilter, IRoleFilter, IActivityFilter, ICastAndContractStatusFilter
	{
		#region Fields

		/// <summary>
		/// Not readonly: the Plan setter replaces it. Every read-through member below dereferences
		/// it, so it must be non-null before they are used.
		/// </summary>
		private ts_DataCastAndPersStatusPlan m_castPersStatusPlan;

		#endregion

		#region Constructors

		public CastAndPersStatusPlanGeneratorSettings(ts_DataCastAndPersStatusPlan castPersStatusPlan)
		{
			m_castPersStatusPlan = castPersStatusPlan;
		}

		#endregion

		#region Implementation of IPlanExcecutionFilter

		public ts_DataActivityBasedPlanBase Plan
		{
			get => m_castPersStatusPlan;
			// Because the setter uses "as", assigning a plan of another type stores null, and the
			// read-through getters then throw NullReferenceException.
			set => m_castPersStatusPlan = value as ts_DataCastAndPersStatusPlan;
		}

		public Zeitraum Period { get; set; }

		#endregion

		#region Implementation of IProductionGenreFilter

		public bool UseProductionFilter
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.ShowProductionAndGenreFilter; }
		}

		public bool OnlyProductionFilter
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.OnlyProductionFilter; }
		}

		public bool OnlyGenreFilter
		{
			// Genre filtering is never exclusive for this plan.
			get { return false; }
		}

		public bool PreselectGenreFilter
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.PreselectGenreFilter; }
		}

		public List<string> SavedGenreNames
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.GenreFilter; }
		}

		public IEnumerable<ts_DataGenre> Genres { get; set; }

		public ts_DataProduction Production { get; set; }

		public ts_DataProductionSet ProductionSet { get; set; }

		public string GenreCaption { get; set; }

		#endregion

		#region Implementation of IStageFilter

		public List<string> SavedStageName
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.StageFilter; }
		}

		public IEnumerable<ts_DataLocation> Stages { get; set; }

		public string StageCaption { get; set; }

		#endregion

		#region Implementation of IActivityTypeFilter

		public List<string> SavedActivityTypes
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.ActivityTypeFilter; }
		}

		public IEnumerable<ts_DataActivityType> ActivityTypes { get; set; }

		public string ActivityTypesCaption { get; set; }

		/// <summary>
		/// Stays null when CreateNewSettings saw an empty activity type filter.
		/// </summary>
		public IList<ts_DataActivityType> StageReheasalTypes { get; set; }

		#endregion

		#region Implementation of IContactCategoryFilter

		public List<string> SavedContactCategories
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.ContactCategoryFilter; }
		}

		public IEnumerable<ts_DataContactCategory> ContactCategories { get; set; }

		#endregion

		#region Implementation of IContractTypeFilter

		public List<string> SavedContractTypes
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.ContractTypeFilter; }
		}

		public IEnumerable<ts_DataContractType> ContractTypes { get; set; }

		public bool PersonsWithoutContract { get; set; }

		#endregion

		#region Implementation of IPersonFilter

		public ts_DataPerson Person { get; set; }

		#endregion

		#region Implementation of IRoleTypeFilter

		public List<string> SavedRoleTypes
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.RoletypeFilter; }
		}

		public IEnumerable<ts_DataRoleType> RoleTypes { get; set; }

		#endregion

		#region Implementation of IPersStatusTypeFilter

		public List<string> SavedPersStatusTypes
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.PersStatusTypeFilter; }
		}

		public IEnumerable<ts_DataAZTypen> PersStatusTypes { get; set; }

		/// <summary>
		/// Set from Item2 of the combined status lookup in CreateNewSettings. It stays null if that
		/// lookup gives no value.
		/// </summary>
		public AvailableStatus? AvailableStatus { get; set; }

		public bool WithCanceledCast
		{
			get
			{
				return m_castPersStatusPlan.CastAndPersStatusPlanSettings.WithCanceledCast;
			}
		}

		public bool WithCoverCast
		{
			get
			{
				return m_castPersStatusPlan.CastAndPersStatusPlanSettings.WithCoverCast;
			}
		}

		[CanBeNull]
		public IEnumerable<eStatusStatus> PersAbsenceStatusList { get; set; }

		public bool WithCast
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.WithCast; }
		}

		public bool WithPersStatus
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.WithPersStatus; }
		}

		#endregion

		#region Implementation of IRoleFilter

		public IEnumerable<ts_DataOwnerGroup> RoleOwnerGroups 
		{ 
			get
			{
				// Resolved again from the saved owner names on every read rather than cached.
				return ts_DataOwnerGroup_C.GetGroupsByNames(m_castPersStatusPlan.CastAndPersStatusPlanSettings.RoleOwnerFilter);
			}
		}

		#endregion

		#region Implementation of IActivityFilter

		/// <summary>
		/// Same instance as Plan, exposed with the concrete plan type.
		/// </summary>
		public ts_DataCastAndPersStatusPlan CastAndPersStatusPlan
		{
			get
			{
				return m_castPersStatusPlan;
			}
		}

		public bool UseActivityTimeFilter
		{
			get
			{
				return m_castPersStatusPlan.CastAndPersStatusPlanSettings.UseActivityTimeFilter;
			}
		}

		public TimeSpan? ActivityTimeFilter
		{
			get
			{
				return m_castPersStatusPlan.CastAndPersStatusPlanSettings.ActivityTimeFilter;
			}
		}

		public bool OnlyCastWithTravel
		{
			get
			{
				return m_castPersStatusPlan.CastAndPersStatusPlanSettings.OnlyCastWithTravel;
			}
		}
		#endregion

		#region Implementation of IDepartmentFilter

		public int? SavedDepartmentId
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.DepartmentFilter; }
		}

		public IEnumerable<ts_DataOwnerGroup> PersonOwnerGroups
		{
			// Like RoleOwnerGroups, this is rebuilt from the saved names on each access.
			get { return ts_DataOwnerGroup_C.GetGroupsByNames(m_castPersStatusPlan.CastAndPersStatusPlanSettings.PersonOwnerFilter); }
		}

		public ts_DataDepartment Department { get; set; }

		public ts_DataRole Role { get; set; }

		public ts_DataActivity Activity { get; set; }

		#endregion

		#region Implementation of ICastAndContractStatusFilter

		public List<string> SavedStatus
		{
			// This saved list is the source of both CastStatus and CastContractStatus in
			// CreateNewSettings.
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.CastStatusFilter; }
		}

		public List<string> SavedRoleCategories
		{
			get { return m_castPersStatusPlan.CastAndPersStatusPlanSettings.RoleCategoryFilter; }
		}

		public IList<ts_DataCastStatus> CastStatus { get; set; }

		public IList<ts_DataRoleCategory> RoleCategories { get; set; }

		/// <summary>
		/// Filled from CastStatusFilter, the same saved names that also fill CastStatus.
		/// </summary>
		public IList<ts_DataPersContractDateStatus> CastContractStatus { get; set; }


		#endregion
	}
}
