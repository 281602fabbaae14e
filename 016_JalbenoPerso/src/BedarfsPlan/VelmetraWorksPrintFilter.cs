/*
 * Holds the options for printing a works plan: period, department, sort order, task filter, row
 * and print switches, header, and selected activity types and workgroups. Activity types and
 * workgroups are serialized as names and ids, and the object form is resolved again on every read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.BedarfsPlan
{
	/// <summary>
	/// Chooses whether assigned tasks, unassigned tasks or both are printed.
	/// </summary>
	public enum TaskAssignment
	{
		Both,
		Assigned,
		Unassigned
	}

	/// <summary>
	/// How report data should be sorted.
	/// </summary>
	[TypeConverter(typeof(Localization.LocalizedEnumConverter))]
	public enum VelmetraWorksReportSort
	{
		/// <summary>
		/// Sort by person.
		/// </summary>
		Person,

		/// <summary>
		/// Sort by date and then person.
		/// </summary>
		Date
	}

	/// <summary>
	/// Contains data how the print of a theater works plan should be organised.
	/// </summary>
	public class VelmetraWorksPrintFilter
    {
        /// <summary>
        /// The lists start out empty, so the ActivityTypes getter and serialization never see null.
        /// </summary>
        public VelmetraWorksPrintFilter()
        {
            ActivityTypeNames = new List<string>();
            WorkgroupIds = new List<int>();
        }

		/// <summary>
		/// Period and Department are not serialized and must be set by code after loading.
		/// </summary>
		[XmlIgnore]
		public Zeitraum Period { get; set; }

		[XmlIgnore]
		public ts_DataDepartment Department { get; set; }

		public VelmetraWorksReportSort Sort { get; set; }

		public TaskAssignment TaskAssignmentFilter { get; set; }

		public int EmptyRowCountPerDay { get; set; }

		public bool GroupCountdowns { get; set; }

		public bool PrintActivityTasks { get; set; }

		public bool PrintDailyTasks { get; set; }

        public List<string> ActivityTypeNames { get; set; }

        [XmlIgnore]
        public List<ts_DataActivityType> ActivityTypes 
        {
            get
            {
                // Resolves each stored name to its activity types. Distinct removes duplicates
                // when two names resolve to the same type.
                var activityTypes = Enumerable.Empty<ts_DataActivityType>();
                foreach (var actTypeName in ActivityTypeNames)
                {
                    activityTypes = activityTypes.Concat(TreeViewHelper.GetAuffTypByName(actTypeName, false));
                }

                return activityTypes.Distinct().ToList();
            }
        }

        public bool PrintShifts { get; set; }
        
        public bool PrintWithoutEmptyRows { get; set; }

		public bool PrintNotes { get; set; }

        public string Header { get; set; }

        public List<int> WorkgroupIds { get; set; }

        [XmlIgnore]
        public IEnumerable<ts_DataRoleType> Workgroups
        {
            // Only the ids are kept. The getter loads the role types again from the data cache on
            // each call.
            set => WorkgroupIds = value.Select(a => a.RoleTypeId).ToList();
            get
            {
                var ids = WorkgroupIds;
                return ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataRoleType_C, ts_DataRoleType>(ids);
            }
        }

        public string HeaderFormat { get; set; }
    }

	
}
