/*
 * Holds the stored settings of a schedule view and round-trips them through XML. Referenced
 * entities are stored as ids or name lists, which serialize. The matching object properties are
 * marked XmlIgnore; they load lazily from the ts_evt caches on first read and then stay cached.
 * Setting an id or name list clears the cached object so the next read reloads it, while setting
 * an object writes its id back. Clone serializes to an XML string and reads it back, so only
 * serializable members carry over and cached objects are reloaded in the copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Layout;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Schedule
{
    [XmlRoot]
    public class ScheduleViewSettings : ICloneable
    {
        /// <summary>
        /// Which filter bar the view shows; IsFilterBarVisible maps true to Filter.
        /// </summary>
        public enum ScheduleFilterBar
        {
            No,
            Filter,
            Extended
        }

        /// <summary>
        /// Each lookup pairs a serialized id or name list with a cached object that is resolved
        /// from it on demand.
        /// </summary>
        private List<string> m_projectTaskNodeNames;
        private bool m_taskNodeNamesIsInit;
        private IList<ts_DataProjectTaskType> m_projectTaskNodes;
        private IList<ts_DataOwnerGroup> m_productionOwnerGroups;
        private bool m_productionOwnerGroupsIsInit;
        private List<string> m_ownerGroupNames;
        private ts_DataDepartment m_department;
        private int m_departmentId;
        private ts_DataProductionSet m_productionSet;
        private int m_productionSetId;
        private ts_DataDispoLayout m_dispoLayout;
        private int m_dispoLayoutId;
        private ts_DataSeason m_season;
        private int m_seasonId;
        private bool m_isFilterBarVisible;
        private ts_DataOwnerGroupSettings m_filter;
        private int m_filterId;

        /// <summary>
        /// These defaults apply to new instances and to deserialization, since XmlSerializer calls
        /// this constructor before it sets any element found in the XML.
        /// </summary>
        public ScheduleViewSettings()
        {
            ActivityColorSource = ActivityColorSource.FromActivityType;
            ForceActivityTypeTitleColorForPerformances = true;
            ZoomFactor = 100;
        }

        public int ZoomFactor { get; set; }

        public bool ShowActivitiesWithoutRights { get; set; }

        public ActivityColorSource ActivityColorSource { get; set; }

        public bool ForceActivityTypeTitleColorForPerformances { get; set; }
        /// <summary>
        /// Resolved once from ProductionOwnerGroupNames. The flag, not a null check, marks it as
        /// loaded, so whatever GetGroupsByNames returns, null included, is cached until the names
        /// are set again.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public IList<ts_DataOwnerGroup> ProductionOwnerGroups
        {
            get
            {
                if (!m_productionOwnerGroupsIsInit)
                {
                    m_productionOwnerGroupsIsInit = true;
                    m_productionOwnerGroups = TreeViewHelper.GetGroupsByNames(ProductionOwnerGroupNames, false);
                }
                return m_productionOwnerGroups;
            }
        }



        /// <summary>
        /// Same one-time resolution as ProductionOwnerGroups, keyed by ProjectTaskNodeNames.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public IList<ts_DataProjectTaskType> ProjectTaskTypes
        {
            get
            {
                if (!m_taskNodeNamesIsInit)
                {
                    m_taskNodeNamesIsInit = true;
                    m_projectTaskNodes = TreeViewHelper.GetProjectTaskTypesByName(ProjectTaskNodeNames);
                }
                return m_projectTaskNodes;
            }
        }

        /// <summary>
        /// Id 0 means no department, and the getter returns null without a lookup. An unknown id
        /// also leaves the cache null, so the lookup repeats on each read.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public ts_DataDepartment Department
        {
            get
            {
                if (m_department == null && DepartmentId != 0)
                {
                    // This uses the OrDefault variant, like the other lookups.
                    m_department = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(DepartmentId);
                }
               return m_department;
            }
            // The setter writes the backing field directly, so the DepartmentId setter does not
            // clear the object just assigned; null stores id 0.
            set
            {
                m_departmentId = value == null ? 0 : value.DepartmentId;
                m_department = value;
            }
        }

        [XmlIgnore]
        [CanBeNull]
        public ts_DataProductionSet ProductionSet
        {
            get
            {
                if (m_productionSet == null && ProductionSetId != 0)
                {
                    m_productionSet = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionSet_C,ts_DataProductionSet>(ProductionSetId);
                }
                return m_productionSet;
            }
            set
            {
                m_productionSetId = value == null ? 0 : value.ProductionSetId;
                m_productionSet = value;
            }
        }

        /// <summary>
        /// Filter selections kept as lists of strings; they serialize as they are and are not
        /// resolved in this class.
        /// </summary>
        public List<string> VariantFilter { get; set; }
        public List<string> ActivityCategoriesFilter { get; set; }
        public List<string> SubscriptionsFilter { get; set; }
        public List<string> CollectivesFilter { get; set; }
        public List<string> StageFilter { get; set; }
        public List<string> StatusFilter { get; set; }
        public List<string> GenreFilter { get; set; }
        public List<string> ProductionsFilter { get; set; }
        public List<string> WeekdayFilter { get; set; }

        public bool IsFilterBarVisible
        {
            get
            {
                return false;
            }
            // Only true changes VisibleFilter, to Filter; false leaves the current bar as it is.
            set
            {
                m_isFilterBarVisible = value;

                if (m_isFilterBarVisible)
                {
                    VisibleFilter = ScheduleFilterBar.Filter;
                }
            }
        }
        public CriteriaOperator FilterCriteria { get; set; }

        public ScheduleFilterBar VisibleFilter { get; set; }
       
        public DateTime? SelectedDate { get; set; }

        /// <summary>
        /// Assigning an id drops the cached Department so the next read loads the matching entity.
        /// For example, changing 3 to 7 makes Department fetch id 7.
        /// </summary>
        public int DepartmentId
        {
            get { return m_departmentId; }
            set
            {
                m_departmentId = value;
                m_department = null;
            }
        }

        public int ProductionSetId
        {
            get { return m_productionSetId; }
            set
            {
                m_productionSetId = value;
                m_productionSet = null;
            }
        }

        public int SeasonId
        {
            get { return m_seasonId; }
            set
            {
                m_seasonId = value;
                m_season = null;
            }
        }

        public int FilterId
        {
            get { return m_filterId; }
            set
            {
                m_filterId = value;
                m_filter = null;
            }
        }

        /// <summary>
        /// Falls back in three steps: the entity for SeasonId if found, else the current user's
        /// season for today, else the first of the user's seasons. The first non-null result is
        /// cached, so a new day does not change it until SeasonId or Season is set.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public ts_DataSeason Season
        {
            get
            {
                if (m_season == null && SeasonId != 0)
                {
                    m_season = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSeason_C, ts_DataSeason>(SeasonId);
                }
                if (m_season == null)
                {
                    m_season = ts_DataSeason_C.GetSeasonOfCurrentUserFromDate(DateTime.Today);
                }

                return m_season ?? (m_season = ts_evt.BasicCache.SeasonsOfCurrentUser.FirstOrDefault());
            }
            set
            {
                m_seasonId = value == null ? 0 : value.SeasonId;
                m_season = value;
            }
        }

        [XmlIgnore]
        [CanBeNull]
        public ts_DataOwnerGroupSettings Filter
        {
            get
            {
                if (m_filter == null && FilterId != 0)
                {
                    m_filter = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroupSettings_C, ts_DataOwnerGroupSettings>(FilterId);
                }
                return m_filter;
            }
            set
            {
                // The object's GroupSettingId is what gets stored as FilterId.
                m_filterId = value == null ? 0 : value.GroupSettingId;
                m_filter = value;
            }
        }


        public int DispoLayoutId
        {
            get { return m_dispoLayoutId; }
            set
            {
                m_dispoLayoutId = value;
                m_dispoLayout = null;
            }
        }

        [XmlIgnore]
        [CanBeNull]
        public ts_DataDispoLayout DispoLayout
        {
            get
            {
                // Unlike the other lookups, this also runs for id 0. If no layout is found, the
                // first entry of the master layout list is taken and cached, but DispoLayoutId
                // keeps its old value.
                if (m_dispoLayout == null )
                {
                    m_dispoLayout = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDispoLayout_C, ts_DataDispoLayout>(DispoLayoutId);
                }

                return m_dispoLayout ?? (m_dispoLayout = ts_evt.DataCache.GetMasterDataList<ts_DataDispoLayout_C, ts_DataDispoLayout>().FirstOrDefault());
            }
            set
            {
                if (value == null)
                {
                    m_dispoLayoutId = 0;
                }
                else
                {
                    m_dispoLayoutId = value.DispoLayoutId;
                }
                m_dispoLayout = value;
            }
        }

        /// <summary>
        /// Replacing the list marks ProductionOwnerGroups for re-resolution; changing items inside
        /// the existing list does not.
        /// </summary>
        public List<string> ProductionOwnerGroupNames
        {
            get { return m_ownerGroupNames; }
            set
            {
                m_ownerGroupNames = value;
                m_productionOwnerGroupsIsInit = false;
            }
        }


        /// <summary>
        /// Same reset, for ProjectTaskTypes.
        /// </summary>
        public List<string> ProjectTaskNodeNames
        {
            get { return m_projectTaskNodeNames; }
            set
            {
                m_projectTaskNodeNames = value;
                m_taskNodeNamesIsInit = false;
            }
        }

        public DayOfWeekFlag DaysOfWeek { get; set; }

        public string ActiveViewId { get; set; }


        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// A deep copy by XML round-trip. XmlIgnore members are not written, so the copy rebuilds
        /// Department, Season and the other objects from the ids and names on first access.
        /// </summary>
        public ScheduleViewSettings Clone()
        {
            return ts_Serialization.DeserializeFromXmlString<ScheduleViewSettings>(ts_Serialization.SerializeToXmlString(this));
        }
    }
}
