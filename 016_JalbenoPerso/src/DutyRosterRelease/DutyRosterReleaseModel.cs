using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
    /// <summary>
    /// Holds the data of one roster release step; the field converter reads from it to fill
    /// templates.
    /// </summary>
    public class DutyRosterReleaseModel
    {
        public DutyRosterReleaseModel()
        {
        }

        /// <summary>
        /// The description of a duty roster release process 
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Source status of duty roster document version
        /// </summary>
        public ts_DataDutyRosterPeriodStatus SourceState { get; set; }

        /// <summary>
        /// Target status of duty roster document version
        /// </summary>
        public ts_DataDutyRosterPeriodStatus TargetState { get; set; }

        /// <summary>
        /// Duty roster period
        /// </summary>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// Corresponding duty roster
        /// </summary>
        public ts_DataDepartment Department { get; set; }

        /// <summary>
        /// Indicates the duty roster release process (DateTime)
        /// </summary>
        public DateTime ChangeDateTime => DateTime.Now;

        /// <summary>
        /// User how is responsible for the duty roster release process
        /// </summary>
        public ts_DataUser ChangeUser { get; set; }
    }
}
