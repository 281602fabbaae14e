using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// How a department's duty roster is laid out on screen: which formulas show as sum columns (desktop and web),
    /// whether the duty job always shows, and which activities count for the qualifications shown.
    /// Stored as XML per department (<see cref="ts_DataDepartment.DutyRosterLayoutSettings"/>).
    /// </summary>
    public class DutyRosterLayoutSettings
    {
        /// <summary>The ids of the formulas shown as sum columns, comma separated.</summary>
        public string FormulaIds { get; set; }
        /// <summary>The ids of the formulas the web roster shows, comma separated.</summary>
        public string WebFormulaIds { get; set; }
        public bool ShowAlwaysDutyJob { get; set; }
        /// <summary>Whether each shift of a day has its own note (else the notes live on the first shift).</summary>
        public bool SeparateShiftNotes { get; set; }
        /// <summary>Whether tasks are planned on a day by themselves when its shift times change.</summary>
        public bool AutoScheduleTasks { get; set; }
        /// <summary>Whether a task lasts as long as the roster's shift it is planned in (else its own times).</summary>
        public bool TaskDurationByDutyRosterPeriod { get; set; }
        /// <summary>What tooltips and prints show besides the shifts; activities by default.</summary>
        public Security.DienstplanArtenPermission PrintPermission { get; set; } = Security.DienstplanArtenPermission.Activity;
        /// <summary>The names of the activity types whose activities count for qualifications; null for all.</summary>
        public List<string> QualificationActivityCategories { get; set; }
        /// <summary>The names of the stages whose activities count for qualifications; null for all.</summary>
        public List<string> QualificationActivityStages { get; set; }
        public bool ShowQualificationsForOverlappingDutiesOnly { get; set; }
        /// <summary>Where the shifts take their colour from; the shift type by default.</summary>
        public DutyRosterWorkShiftActivityColorSource WorkShiftActivityColorSource { get; set; }
        /// <summary>The back colour of every other staff row (ARGB); none when not set.</summary>
        public int? OddRowColorArgb { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public System.Drawing.Color? OddRowColor => OddRowColorArgb is int argb ? System.Drawing.Color.FromArgb(argb) : null;
    }
}
