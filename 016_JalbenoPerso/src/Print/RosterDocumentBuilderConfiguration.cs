using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Perso.Print
{
    /// <summary>What a printed duty roster shows: the departments from the start day, for a number of the layout's periods (up to a last date), with the roster type, layout and activity filter.</summary>
    public class RosterDocumentBuilderConfiguration
    {
        public RosterDocumentBuilderConfiguration(DateTime startDay)
        {
            StartDay = startDay;
        }

        public DateTime StartDay { get; set; }
        public IList<ts_DataDepartment> Departments { get; set; }
        /// <summary>The roster type printed; the work plan when none is set.</summary>
        public ts_DataRosterType EintragArt { get; set; }
        /// <summary>The layout; the department's when none is set.</summary>
        public ts_DataDutyRosterPrintLayout Layout { get; set; }
        /// <summary>A filter on the activities of the schedule rows; none when null.</summary>
        public CriteriaOperator LayerFilter { get; set; }
        public int NumberOfPeriodsToIssue { get; set; } = 1;
        /// <summary>The last day printed; the periods' ends when null.</summary>
        public DateTime? MaxDate { get; set; }
        public bool UseDepartmentHeader { get; set; }
        public bool PrintFullHeaderOnEachPage { get; set; }
        public bool PrintMultipleDepartmentsAsOne { get; set; }
        public bool ShowOnlyTeamLeader { get; set; }
        /// <summary>The user whose rights decide what is shown; the current user when null.</summary>
        public ts_DataUser UserContext { get; set; }
    }
}
